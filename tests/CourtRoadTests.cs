/*
 * Plays the court2 and Road scenes through Play scripts of taps, puts, looks, axis moves, back
 * presses and waits, and checks both the trace text each Play.Do returns and the live objects
 * found afterwards. Kick numbers each new football from the running balls count, and KickUntil
 * repeats it until a marker shows up. Shown reads the last value a board printed, so scores,
 * chances and HP are compared once they settle. Some tests read or set GameManager.Instance fields
 * directly between scripts.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class CourtRoadTests
    {
        // A free kick on the start screen, put on the Play target, starts the game; the first
        // level is set up 3 s later.
        const string Start = "tap\nput Football(Clone) Play\nwait 6";

        static GameManager Manager { get { return GameManager.Instance; } }

        /// <summary>The balls kicked so far; the first is the one put on Play.</summary>
        int balls = 1;

        /// <summary>Kicks the next ball and puts it on the named target, then waits out the kick lock.</summary>
        string Kick(Play play, string target, string wait = "2.6")
        {
            // Counts up first, so the first Kick after Start addresses Football(Clone)#2; xUnit
            // builds a new test-class instance per test, so every test starts again from 1.
            balls++;
            return play.Do("tap\nput Football(Clone)#" + balls + " " + target + "\nwait " + wait);
        }

        /// <summary>Kicks ball after ball onto the target until the trace shows the text.</summary>
        string KickUntil(Play play, string target, string text)
        {
            string trace = "";
            // Gives up after 40 kicks and returns everything gathered, so a marker that never
            // shows fails at the caller's check instead of looping on; each kick here waits 4.1 s
            // instead of the default 2.6.
            for (int i = 0; i < 40 && !trace.Contains(text); i++) trace += Kick(play, target, "4.1");
            return trace;
        }

        static int Shown(string trace, string board)
        {
            // Board goes into the pattern as is, and the last match wins: a trace printing
            // ScoreBoard values 30 then 110 gives 110. Last throws when the board printed no
            // number at all.
            return int.Parse(Regex.Matches(trace, board + "/Text: text=\"(\\d+)\"").Last().Groups[1].Value);
        }

        [Fact]
        public void PlayTargetStartsTheCourtGameAndABallKnocksABoard()
        {
            var play = new Play("court2");
            string start = play.Do(Start);
            Assert.Contains("UIManager/LevelText/Text: text=\"Level:1\"", start);
            Assert.Contains("UIManager/AimPanel/AimBoard/Text: text=\"00200\"", start);
            Assert.Contains("Board(Clone)/Text: text=", start);
            Assert.Contains("Player: pos=(0, 5, 260)", start);
            string kick = Kick(play, "Board(Clone)");
            // One kick spends one ball, and the game-over test relies on 29 more kicks using up
            // the rest.
            Assert.Contains("UIManager/ChancePanel/ChanceBoard/Text: text=\"29\"", kick);
            Assert.Contains("[sound] GetHit", kick);
            Assert.True(Shown(kick, "ScoreBoard") > 0);
        }

        [Fact]
        public void BoardsStandInTheLevelsCellsWithScoresByDistance()
        {
            new Play("court2").Do(Start);
            var boards = Object.FindObjectsOfType<ShootTarget>();
            Assert.Equal(3, boards.Length);
            Assert.Equal(2, boards.Count(b => b.transform.position.y == 27));
            foreach (var board in boards)
            {
                Vector3 p = board.transform.position;
                Assert.Equal(323f, p.z);
                // Each board must lie within 7 units right of its 25-wide cell's left edge: x -44
                // gives column 0 and the range -44..-37, and x -19 gives column 1 and -19..-12.
                int column = (int)((p.x + 44) / 25);
                Assert.InRange(p.x, -44 + 25 * column, -37 + 25 * column);
                int weight = p.y > 20 ? 80 : 30;
                // Upper-row boards weigh 80 and the others 30, scored on distance from x -4 and y
                // 17.5; a board at (-44, 27) scores 40/40*80 + 9.5/9.5*80 = 160, truncated to int.
                int score = (int)(Mathf.Abs(p.x + 4) / 40f * weight + Mathf.Abs(p.y - 17.5f) / 9.5f * weight);
                Assert.Equal(score.ToString(), board.GetComponentInChildren<Text>().text);
            }
        }

        [Fact]
        public void AimScoresTakeTheLevelsUpAndTheFourthBringsABucketOfFiveBalls()
        {
            var play = new Play("court2");
            play.Do(Start);
            // The Yeah sound marks the second level, but its texts change only after the following
            // 4 s wait.
            string second = KickUntil(play, "Board(Clone)", "[sound] Yeah");
            Assert.Contains("[particle] LevelUpParticle", second);
            second += play.Do("wait 4");
            Assert.Contains("LevelBoard/Text: text=\"2\"", second);
            Assert.Contains("AimBoard/Text: text=\"00450\"", second);
            Assert.True(Shown(second, "ScoreBoard") >= 200);
            Assert.False(GameObject.Find("ScareBack").GetComponent<Animator>().GetBool("IsStatic"));
            string fourth = KickUntil(play, "Board(Clone)", "AimBoard/Text: text=\"01000\"");
            Assert.DoesNotContain("Bucket(Clone)", fourth);
            string wave = Kick(play, "Board(Clone)", "4.1");
            Assert.Contains("Bucket(Clone)", wave);
            int chances = Shown(wave, "ChanceBoard");
            // A bucket brings five balls and the kick onto it spends one, so the chance board ends
            // four higher: 10 becomes 14.
            Assert.Equal(chances + 4, Shown(Kick(play, "Bucket(Clone)"), "ChanceBoard"));
        }

        [Theory]
        [InlineData(1, true)]
        [InlineData(5000, false)]
        public void NoBallLeftEndsTheGameAndAHigherScoreIsTheBest(int best, bool beaten)
        {
            var play = new Play("court2", () => PlayerPrefs.SetInt("Best", best));
            play.Do(Start);
            int score = Shown(Kick(play, "Board(Clone)"), "ScoreBoard");
            string trace = "";
            // The check below relies on kicks onto Player adding no score, so the score read after
            // the first kick is still the final one once these 29 balls are spent.
            for (int i = 0; i < 29; i++) trace += Kick(play, "Player");
            trace += play.Do("wait 10");
            Assert.Contains("LevelText/Text: text=\"Game Over\\n Score: " + score + "\"", trace);
            // A Best of 1 is beaten and replaced by the score, while a Best of 5000 stays.
            Assert.Equal(beaten ? score : best, PlayerPrefs.GetInt("Best"));
            Assert.Contains("[scene loaded] court2", trace);
        }

        [Fact]
        public void TheLastAimsScoreIsAHighScore()
        {
            var play = new Play("court2");
            play.Do(Start);
            // 2000 points take longer than a short run: the score and the last ball are set.
            Manager.BallNum = 1;
            Manager.PlayerScore = 2000;
            // A tap with nothing put spends the last ball, and the end text then names 2000 as a
            // high score.
            Assert.Contains("LevelText/Text: text=\"High Score!\\n Score: 2000\"", play.Do("tap\nwait 10"));
        }

        [Fact]
        public void GazePausesThenContinues()
        {
            var play = new Play("court2");
            play.Do(Start);
            string pause = play.Do("look BtnPause\nwait 2");
            Assert.Contains("UIManager/InteractablePanel/Fill: fill=0.82", pause);
            Assert.Contains("[sound] Pause", pause);
            // Pausing stops time with timeScale 0; Continue restores 1.25, the game's running
            // speed, not 1.
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("Player/BtnBack: active=on", pause);
            play.Do("look BtnContinue\nwait 5");
            Assert.Equal(1.25f, Time.timeScale);
        }

        [Fact]
        public void GazePausesThenGoesBack()
        {
            var play = new Play("court2");
            play.Do(Start + "\nlook BtnPause\nwait 2");
            Assert.Contains("[scene loaded] court2", play.Do("look BtnBack\nwait 5"));
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void BackPressOpensTheCourtGamesOwnPauseOnly()
        {
            var play = new Play("court2");
            play.Do("wait 1\n" + Start + "\nwait 3");
            string trace = play.Do("back 0.1\nwait 1");
            Assert.Contains("Player/BtnContinue: active=on", trace);
            Assert.DoesNotContain("PausePanel", trace);
        }

        [Fact]
        public void BackKeyDoubleTapIsIgnoredShortAsksToQuitThenPausesLongOpensTheMenu()
        {
            var play = new Play("court2");
            // Two 0.04 s presses count as a double tap and reach nothing. A single 0.1 s press
            // asks to quit before the game, and toggles pause and resume during it. A 1 s press
            // asks for the global menu.
            Assert.DoesNotContain("OVRManager", play.Do("back 0.04\nback 0.04\nwait 0.3"));
            Assert.Contains("confirm-quit dialog asked for", play.Do("back 0.1\nwait 0.3"));
            play.Do(Start);
            play.Do("back 0.1\nwait 0.3");
            Assert.Equal(0f, Time.timeScale);
            play.Do("back 0.1\nwait 0.3");
            Assert.Equal(1.25f, Time.timeScale);
            Assert.Contains("global menu asked for", play.Do("back 1"));
        }

        [Fact]
        public void BestScoreBoardTalksBackThenLeaves()
        {
            var play = new Play("court2", () => PlayerPrefs.SetInt("Best", 321));
            Assert.Contains("BestScoreText: text=\"Best:321\"", play.Do("wait 0.1"));
            Assert.Contains("BestScoreText: text=\"Hello World!\"", play.Do("tap\nput Football(Clone) BestScore\nwait 2.6"));
            string trace = "";
            for (int i = 0; i < 19 && !trace.Contains("one more time"); i++) trace += Kick(play, "BestScore");
            Assert.Contains("If you hit me\\n one more time", trace);
            Assert.Contains("[scene loaded] Splash", Kick(play, "BestScore"));
        }

        [Fact]
        public void RoadGameCarComesWithBombsThatABallExplodes()
        {
            var play = new Play("Road");
            string start = play.Do(Start + "\nwait 2");
            Assert.Contains("[sound] CarStart", start);
            Assert.Contains("[sound] CarEngine (loop)", start);
            Assert.Contains("Road: pos=", start);
            Assert.Contains("AimBoard/Text: text=\"02000\"", start);
            Assert.NotEqual(0f, Manager.CarEnemy.m_CarWheel.m_Speed);
            var bombs = Object.FindObjectsOfType<ShootTarget>();
            Assert.Equal(3, bombs.Length);
            // Bombs hang from the car's Mount_ objects instead of standing in cells.
            Assert.All(bombs, b => Assert.StartsWith("Mount_", b.transform.parent.name));
            string hit = Kick(play, "Exploder(Clone)");
            Assert.Contains("[sound] GetHit", hit);
            // The car starts at 2000 HP, the aim shown as 02000, and loses one HP per point
            // scored: a 160-point hit leaves 1840.
            Assert.Equal(2000 - Shown(hit, "ScoreBoard"), Manager.CarEnemy.HP);
            // A hit that takes HP to exactly zero blows the car up.
            Manager.CarEnemy.ReduceHealth((int)Manager.CarEnemy.HP);
            Assert.Contains("[sound] Explode", play.Do("wait 3"));
        }

        [Fact]
        public void BombsComeUntilTheCarShedsItsPartsAndExplodesThenTheNextComes()
        {
            var play = new Play("Road");
            play.Do(Start + "\nwait 2");
            var car = Manager.CarEnemy;
            string trace = "";
            // Under 1000 HP the car has shed CarPartBox but keeps CarPartFrame, which goes at
            // zero; both loops are capped at 20 kicks.
            for (int i = 0; i < 20 && car.HP >= 1000; i++) trace += Kick(play, "Exploder(Clone)");
            Assert.Null(car.transform.Find("CarPartBox"));
            Assert.NotNull(car.transform.Find("CarPartFrame"));
            for (int i = 0; i < 20 && car.HP > 0; i++) trace += Kick(play, "Exploder(Clone)");
            Assert.Null(car.transform.Find("CarPartFrame"));
            trace += play.Do("wait 8");
            Assert.Contains("[sound] Explode", trace);
            NextCarComesWithBombs(car);
            // The second car adds the last bonus, 10 balls, and the third comes with its bombs too.
            car = Manager.CarEnemy;
            int left = 0;
            for (int i = 0; i < 40 && car.HP > 0; i++)
            {
                // Balls held before the final kick: the kick spends one and the car's bonus adds
                // 10, so 12 held ends as 21.
                left = Manager.BallNum;
                trace = Kick(play, "Exploder(Clone)");
            }
            Assert.Equal(left - 1 + 10, Shown(trace + play.Do("wait 8"), "ChanceBoard"));
            NextCarComesWithBombs(car);
        }

        static void NextCarComesWithBombs(jwCarManager gone)
        {
            Assert.NotSame(gone, Manager.CarEnemy);
            // Unity's bool conversion of Object gives false once the object is destroyed, so the
            // gone car must be destroyed.
            Assert.False(gone);
            Assert.All(Object.FindObjectsOfType<ShootTarget>(), b => Assert.Same(Manager.CarEnemy.transform, b.transform.parent.parent.parent));
            Assert.Equal(3, Object.FindObjectsOfType<ShootTarget>().Length);
        }

        [Fact]
        public void HorizontalAxisMovesThePlayerSideways()
        {
            var play = new Play("Road");
            play.Do("axis Horizontal 1\nwait 1\naxis Horizontal 0.4\nwait 1");
            // Precision 0 compares after rounding to whole units, while z must stay exactly 0.
            Assert.Equal(10f, Manager.PlayerT.position.x, 0);
            Assert.Equal(0f, Manager.PlayerT.position.z);
        }
    }
}
