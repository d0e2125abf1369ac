/*
 * Plays the first chapter's levels through Play, using "put" to move a ball clone onto a named
 * collider and "#n" to pick the nth clone. The tests check the ball schedule, target scores,
 * ratings, stars and unlocks saved in PlayerPrefs, boosts, the pause menu and ball physics.
 * GameData_mc.GetAllData is called before reading g_levels or starsGot, so those values reflect
 * what the level saved. FirstBallInTheAir is the wait to use before putting the first ball on a
 * target.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StageTests
    {
        const string Level = "Level_1_1";
        // The first ball is kicked about 6.5 s in and is in the air until it reaches the head.
        const string FirstBallInTheAir = "wait 7";

        static FootBallMove Ball()
        {
            // Takes the first ball found, so callers use it while only one ball is in play.
            return Object.FindObjectsOfType<FootBallMove>().First();
        }

        [Fact]
        public void IntroThenBallsAreKickedAndHeaded()
        {
            // Twelve seconds cover the intro screen and the first balls being headed.
            string trace = Play.Run(Level, "wait 12");
            Assert.Contains("screenCanvas/L1: text=\"BASIC TRAINING\"", trace);
            Assert.Contains("screenCanvas/L2: text=\"LEVEL 1\"", trace);
            Assert.Contains("screenCanvas/L3: text=\"BEST\"", trace);
            Assert.Contains("screenCanvas/R1: text=\"OBJECTIVES\"", trace);
            Assert.Contains("screenCanvas/R2: text=\"100\"", trace);
            Assert.Contains("screenCanvas/R4: text=\"10\"", trace);
            // The ball counter reads as balls left plus extra balls, and it falls from 3 to 1
            // within these 12 s.
            Assert.Contains("screenCanvas/ball: text=\"3 + 0\"", trace);
            Assert.Contains("screenCanvas/ball: text=\"1 + 0\"", trace);
            Assert.Contains("[sound] ballHead_", trace);
            Assert.Equal(3, GameManger_garnodex.m_Instance.totalSoccer);
            // The three regular balls are scheduled at 3, 6 and 9 s.
            Assert.Equal(new[] { 3, 6, 9 }, GameManger_garnodex.m_Instance.soccers.Take(3).Select(s => s.spawnTime));
        }

        [Fact]
        public void ATapKicksNoBallOfItsOwnAndEveryScheduledBallIsKicked()
        {
            var play = new Play(Level);
            play.Do("wait 5");
            // A tap at 5 s spawns no ball clone.
            Assert.DoesNotContain("Football(Clone)", play.Do("tap"));
            string trace = play.Do("wait 8");
            // By 13 s all three scheduled balls are kicked and the counter shows none left.
            Assert.Equal(3, Regex.Matches(trace, @"\[sound\] Kick").Count);
            Assert.Contains("screenCanvas/ball: text=\"0 + 0\"", trace);
        }

        [Fact]
        public void NoHitFailsAndGoesBackToTheMenu()
        {
            // Nineteen seconds without a hit end in FAIL and a return to the menu, and no status
            // is written for level 2.
            string trace = Play.Run(Level, "wait 19");
            Assert.Contains("rating: text=\"FAIL\"", trace);
            Assert.Contains("[sound] fail", trace);
            Assert.Contains("[scene loaded] MainMenu_garnodex", trace);
            Assert.False(PlayerPrefs.HasKey("levelStatus_2"));
        }

        [Fact]
        public void AGroundHitScoresGoesDownComesBackAndPasses()
        {
            var play = new Play(Level);
            play.Do(FirstBallInTheAir);
            // One ground-target hit scores 10, lights the first star and shows the +10 popup. The
            // target drops and is back up 2.5 s later.
            string hit = play.Do("put Football(Clone) GroundTarget");
            Assert.Contains("screenCanvas/L4: text=\"10\"", hit);
            Assert.Contains("screenCanvas/star_1_1: active=on", hit);
            Assert.Contains("add_10(Clone)", hit);
            Assert.Contains("GroundTargetRoot: anim=GroundTargetDown", hit);
            Assert.Contains("GroundTargetRoot: anim=GroundTargetUp", play.Do("wait 2.5"));
            // Ten points is enough to pass and is a new best. It saves one star for level 1 and
            // unlocks the second level, index 1.
            string result = play.Do("wait 9");
            Assert.Contains("rating: text=\"PASS\"", result);
            Assert.Contains("L3: text=\"NEW RECORD\"", result);
            GameData_mc.GetAllData();
            Assert.Equal(1, GameData_mc.g_levels[0].star);
            Assert.Equal(1, GameData_mc.starsGot);
            Assert.False(GameData_mc.g_levels[1].isLocked);
            // When the level is replayed, the intro's L4 shows the saved 10.
            Assert.Contains("screenCanvas/L4: text=\"10\"", play.Do("scene " + Level + "\nwait 3"));
        }

        [Fact]
        public void EveryTargetScoresAndAllStarsArePerfect()
        {
            var play = new Play(Level);
            play.Do(FirstBallInTheAir);
            // A balloon and a bottle hit by the same ball total 70, and the balloon is destroyed.
            string first = play.Do("put Football(Clone) Balloon\nput Football(Clone) Bottle");
            Assert.Contains("[sound] balloon", first);
            Assert.Contains("Targets/Balloon: destroyed", first);
            Assert.Contains("screenCanvas/L4: text=\"70\"", first);
            play.Do("wait 2.5");
            // The obstacle hit with the second ball adds 5, taking the score to 75.
            Assert.Contains("screenCanvas/L4: text=\"75\"", play.Do("put Football(Clone)#2 Obstacle"));
            play.Do("wait 2.5");
            string last = play.Do("put Football(Clone)#3 StaticTarget");
            // The static target adds 100. Every target is then hit, which gives the PERFECT rating
            // and three stars.
            Assert.Contains("add_100(Clone)", last);
            string result = play.Do("wait 5");
            Assert.Contains("rating: text=\"PERFECT\"", result);
            Assert.Contains("fireWork_3: active=on", result);
            GameData_mc.GetAllData();
            Assert.Equal(3, GameData_mc.starsGot);
        }

        [Fact]
        public void KeeperHitIsWellDoneAndAThirdLevelUnlocksNothing()
        {
            var play = new Play("Level_1_3");
            // Level_1_3 is first passed with a ground hit and then replayed with a keeper hit,
            // which scores 50. The saved star count for level 3, index 2, rises to 2, so the
            // better result replaces the first. No status is written for a fourth level.
            play.Do(FirstBallInTheAir + "\nput Football(Clone) GroundTarget\nwait 12");
            play.Do("scene Level_1_3\n" + FirstBallInTheAir);
            Assert.Contains("screenCanvas/L4: text=\"50\"", play.Do("put Football(Clone) GoalKeeper"));
            Assert.Contains("rating: text=\"WELL DONE\"", play.Do("wait 10"));
            GameData_mc.GetAllData();
            Assert.Equal(2, GameData_mc.g_levels[2].star);
            Assert.Equal(2, GameData_mc.starsGot);
            Assert.False(PlayerPrefs.HasKey("levelStatus_4"));
        }

        [Fact]
        public void BombBlastBreaksTheKeeper()
        {
            var play = new Play("Level_1_2");
            play.Do("wait 12");
            // Level_1_2's bomb ball blows up the keeper. The fragments show, the board hides, the
            // score reaches 50 and the keeper plays its down animation.
            string trace = play.Do("put BombBall(Clone) GoalKeeper\nwait 1");
            Assert.Contains("[sound] explosion_", trace);
            Assert.Contains("Explosion(Clone)", trace);
            Assert.Contains("GKFragment_2: active=on", trace);
            Assert.Contains("GoalKeeper/Board: active=off", trace);
            Assert.Contains("screenCanvas/L4: text=\"50\"", trace);
            Assert.Contains("GoalKeeperRoot: anim=GKDown", trace);
        }

        [Fact]
        public void ShelfScoresOnlyFrontThenBack()
        {
            var play = new Play(Level);
            play.Do(FirstBallInTheAir);
            // Passing the back trigger alone and then reaching the player scores nothing. Front
            // and then back scores 30.
            string backOnly = play.Do("put Football(Clone) ShelfTriggerBack\nput Football(Clone) Player");
            Assert.DoesNotContain("L4: text=", backOnly);
            string inOrder = play.Do("put Football(Clone) ShelfTriggerFront\nput Football(Clone) ShelfTriggerBack\nput Football(Clone) Player");
            Assert.Contains("screenCanvas/L4: text=\"30\"", inOrder);
        }

        [Fact]
        public void ThroughTheTyreInOrderAHitScoresExtra()
        {
            var play = new Play(Level);
            play.Do(FirstBallInTheAir);
            // Going through the tyre back to front leaves a ground hit at its plain 10.
            string wrongWay = play.Do("put Football(Clone) TyreTriggerBack\nput Football(Clone) TyreTriggerFront\nput Football(Clone) GroundTarget");
            Assert.Contains("screenCanvas/L4: text=\"10\"", wrongWay);
            play.Do("wait 2.5");
            // Going through the tyre front to back with the second ball, then hitting the floating
            // target, lifts the score from 10 to 80 and shows a +50 popup.
            string inOrder = play.Do("put Football(Clone)#2 TyreTriggerFront\nput Football(Clone)#2 TyreTriggerBack\nput Football(Clone)#2 FloatingTarget");
            Assert.Contains("screenCanvas/L4: text=\"80\"", inOrder);
            Assert.Contains("add_50(Clone)", inOrder);
        }

        [Fact]
        public void BoostsAreSpent()
        {
            var play = new Play(Level, () =>
            {
                PlayerPrefs.SetInt("extraScore", 50);
                PlayerPrefs.SetInt("extraBall_1", 1);
                PlayerPrefs.SetInt("itemQuantity_1", 2);
                PlayerPrefs.SetInt("itemQuantity_2", 1);
            });
            string trace = play.Do("wait 5");
            // extraBall_1 shows as 3 extra balls, and extraScore starts the score at 50. Each item
            // quantity drops by one.
            Assert.Contains("screenCanvas/ball: text=\"3 + 3\"", trace);
            Assert.Contains("screenCanvas/L4: text=\"50\"", trace);
            Assert.Equal(1, PlayerPrefs.GetInt("itemQuantity_1"));
            Assert.Equal(0, PlayerPrefs.GetInt("itemQuantity_2"));
            var schedule = GameManger_garnodex.m_Instance.soccers;
            // The extra balls follow the regular ones at 4 s steps, at 13, 17 and 21 s.
            // totalSoccer still counts only the three regular balls.
            Assert.Equal(new[] { 3, 6, 9, 13, 17, 21 }, schedule.Take(6).Select(s => s.spawnTime));
            Assert.Equal(3, GameManger_garnodex.m_Instance.totalSoccer);
        }

        [Fact]
        public void PauseThenResume()
        {
            var play = new Play(Level);
            // Holding back for 0.1 s opens the pause panel and stops time. Resuming restores the
            // level's speed of 1.25, not 1.
            string paused = play.Do("wait 5\nback 0.1\nwait 0.3");
            Assert.Contains("PausePanel: active=on", paused);
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("PausePanel/Resume/active: alpha=1.00", play.Do("look Resume"));
            Assert.Contains("PausePanel: active=off", play.Do("tap"));
            Assert.Equal(1.25f, Time.timeScale);
        }

        [Fact]
        public void PauseThenRestart()
        {
            var play = new Play(Level, () => PlayerPrefs.SetInt("extraScore", 50));
            string trace = play.Do("wait 5\nback 0.1\nwait 0.3\nlook Restart\ntap\nwait 0.5");
            // Restart clears the extra score, fades the Cover and loads the Loading scene.
            Assert.Equal(0, PlayerPrefs.GetInt("extraScore"));
            Assert.Contains("Cover: alpha=", trace);
            Assert.Contains("[scene loaded] Loading", trace);
        }

        [Fact]
        public void PauseThenMainMenu()
        {
            var play = new Play(Level);
            string trace = play.Do("wait 5\nback 0.1\nwait 0.3\nlook MainMenu\ntap\nwait 1.5");
            Assert.Contains("[scene loaded] MainMenu_garnodex", trace);
            // Going to the main menu from the pause panel opens it on the first sublevel window.
            Assert.Same(SelectManager.instance.m_sublevelWindow_1, SelectManager.instance.m_currentWindow);
        }

        [Fact]
        public void AHeaderCountsOnceAndTheNetSlowsTheBall()
        {
            var play = new Play(Level);
            // By 9 s the first ball has already been headed.
            play.Do("wait 9");
            var ball = Ball();
            Assert.True(ball.IsHitten);
            var body = ball.GetComponent<Rigidbody>();
            float speed = body.velocity.z;
            play.Do("put Football(Clone) HeadCollider");
            // A second touch of the head collider leaves the ball's z speed unchanged, so a header
            // counts only once.
            Assert.Equal(speed, body.velocity.z, 3);
            play.Do("put Football(Clone) Net");
            // The net cuts the z speed to a fifth, for example 10 to 2.
            Assert.Equal(speed * 0.2f, body.velocity.z, 3);
        }

        [Fact]
        public void ABallAndItsShadowGoAfterEightSeconds()
        {
            var play = new Play(Level);
            play.Do(FirstBallInTheAir);
            // By 13.5 s into the level, the first ball and its shadow are both destroyed.
            string trace = play.Do("wait 6.5");
            Assert.Contains("Football(Clone): destroyed", trace);
            Assert.Contains("Shadow: destroyed", trace);
        }
    }
}
