using System.Linq;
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

        [Fact]
        public void PlayTargetStartsTheCourtGameAndABallKnocksABoard()
        {
            var play = new Play("court2");
            string start = play.Do(Start);
            Assert.Contains("UIManager/LevelText/Text: text=\"Level:1\"", start);
            Assert.Contains("UIManager/AimPanel/AimBoard/Text: text=\"00200\"", start);
            Assert.Contains("Board(Clone)/Text: text=", start);
            Assert.Contains("Player: pos=(0, 5, 260)", start);
            string kick = play.Do("tap\nput Football(Clone)#2 Board(Clone)");
            Assert.Contains("UIManager/ChancePanel/ChanceBoard/Text: text=\"29\"", kick);
            Assert.Contains("[sound] GetHit", kick);
            Assert.Equal(Manager.PlayerScore.ToString("00000"), Object.FindObjectOfType<ScoreSetter>().GetComponentInChildren<Text>().text);
            Assert.True(Manager.PlayerScore > 0);
        }

        [Fact]
        public void BoardsStandInTheLevelsCellsWithScoresByDistance()
        {
            var play = new Play("court2");
            play.Do(Start);
            Manager.GameLevel = 0;
            Manager.BoardInit();
            play.Do("wait 0.1");
            var boards = Object.FindObjectsOfType<ShootTarget>();
            Assert.Equal(3, boards.Length);
            Assert.Equal(2, boards.Count(b => b.transform.position.y == 27));
            foreach (var board in boards)
            {
                Vector3 p = board.transform.position;
                Assert.Equal(323f, p.z);
                int column = (int)((p.x + 44) / 25);
                Assert.InRange(p.x, -44 + 25 * column, -37 + 25 * column);
                int weight = p.y > 20 ? 80 : 30;
                int score = (int)(Mathf.Abs(p.x + 4) / 40f * weight + Mathf.Abs(p.y - 17.5f) / 9.5f * weight);
                Assert.Equal(score.ToString(), board.GetComponentInChildren<Text>().text);
            }
        }

        [Fact]
        public void BucketComesOnTheSecondWaveAndGivesFiveBalls()
        {
            var play = new Play("court2");
            play.Do(Start);
            // The level's first wave was set up at the start; the second brings the bucket.
            Manager.GameLevel = 3;
            Manager.BoardInit();
            play.Do("wait 0.1");
            Assert.Single(Object.FindObjectsOfType<ShootTarget>(), t => t.m_TargetType == ShootTarget.TargetType.Bucket);
            string trace = play.Do("tap\nput Football(Clone)#2 Bucket(Clone)");
            Assert.Contains("ChanceBoard/Text: text=\"34\"", trace);
            Manager.BoardInit();
            play.Do("wait 0.1");
            Assert.DoesNotContain(Object.FindObjectsOfType<ShootTarget>(), t => t.m_TargetType == ShootTarget.TargetType.Bucket && !t.Scored);
        }

        [Fact]
        public void AimScoreTakesTheLevelUp()
        {
            var play = new Play("court2");
            play.Do(Start);
            Manager.AddScore(199);
            Assert.DoesNotContain("[sound] Yeah", play.Do("wait 0.1"));
            Manager.AddScore(1);
            string trace = play.Do("wait 4");
            Assert.Contains("[particle] LevelUpParticle", trace);
            Assert.Contains("[sound] Yeah", trace);
            Assert.Contains("ChanceBoard/Text: text=\"35\"", trace);
            Assert.Contains("LevelBoard/Text: text=\"2\"", trace);
            Assert.Contains("AimBoard/Text: text=\"00450\"", trace);
            Assert.False(GameObject.Find("ScareBack").GetComponent<Animator>().GetBool("IsStatic"));
        }

        [Theory]
        [InlineData(120, "Game Over\\n Score: 120", 120)]
        [InlineData(2000, "High Score!\\n Score: 2000", 2000)]
        [InlineData(50, "Game Over\\n Score: 50", 100)]
        public void NoBallLeftEndsTheGame(int score, string text, int best)
        {
            var play = new Play("court2", () => PlayerPrefs.SetInt("Best", 100));
            play.Do(Start);
            Manager.BallNum = 1;
            Manager.PlayerScore = score;
            string trace = play.Do("tap\nwait 10");
            Assert.Contains("LevelText/Text: text=\"" + text + "\"", trace);
            Assert.Equal(best, PlayerPrefs.GetInt("Best"));
            Assert.Contains("[scene loaded] court2", trace);
        }

        [Fact]
        public void GazePausesThenContinues()
        {
            var play = new Play("court2");
            play.Do(Start);
            string pause = play.Do("look BtnPause\nwait 2");
            Assert.Contains("UIManager/InteractablePanel/Fill: fill=0.82", pause);
            Assert.Contains("[sound] Pause", pause);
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
        public void BackKeyDoubleTapIsIgnoredShortAsksToQuitThenPausesLongOpensTheMenu()
        {
            var play = new Play("court2");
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
            Assert.Contains("BestScoreText: text=\"Hello World!\"", play.Do("tap\nput Football(Clone) BestScore"));
            for (int i = 1; i < 19; i++) UIManager.Instance.HitBestScore();
            Assert.Contains("If you hit me\\n one more time", play.Do("wait 0.1"));
            UIManager.Instance.HitBestScore();
            Assert.Contains("[scene loaded] Splash", play.Do("wait 1.5"));
        }

        [Fact]
        public void RoadGameCarComesWithBombsThatABallExplodes()
        {
            var play = new Play("Road");
            string start = play.Do(Start + "\nwait 2");
            Assert.Contains("[sound] CarStart", start);
            Assert.Contains("[sound] CarEngine (loop)", start);
            Assert.Contains("Road: pos=", start);
            Assert.NotEqual(0f, Manager.CarEnemy.m_CarWheel.m_Speed);
            var bombs = Object.FindObjectsOfType<ShootTarget>();
            Assert.Equal(3, bombs.Length);
            Assert.All(bombs, b => Assert.StartsWith("Mount_", b.transform.parent.name));
            string hit = play.Do("tap\nput Football(Clone)#2 Exploder(Clone)");
            Assert.Contains("[sound] GetHit", hit);
            Assert.Equal(2000 - Manager.PlayerScore, Manager.CarEnemy.HP);
        }

        [Fact]
        public void CarShedsPartsByHpThenExplodesAndTheNextComes()
        {
            var play = new Play("Road");
            play.Do(Start);
            var car = Manager.CarEnemy;
            car.ReduceHealth(1001);
            Assert.Null(car.transform.Find("CarPartBox"));
            Assert.NotNull(car.transform.Find("CarPartFrame"));
            car.ReduceHealth(500);
            Assert.Null(car.transform.Find("CarPartFrame"));
            car.ReduceHealth(500);
            string trace = play.Do("wait 5");
            Assert.Contains("[sound] Explode", trace);
            Assert.NotSame(car, Manager.CarEnemy);
            Assert.False(car);
        }

        [Fact]
        public void HorizontalAxisMovesThePlayerSideways()
        {
            var play = new Play("Road");
            play.Do("axis Horizontal 1\nwait 1\naxis Horizontal 0.4\nwait 1");
            Assert.Equal(10f, Manager.PlayerT.position.x, 0);
            Assert.Equal(0f, Manager.PlayerT.position.z);
        }
    }
}
