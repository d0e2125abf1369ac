/*
 * Runs the Endless scene on waits and one football put onto GroundTarget. It checks stage objects
 * and screen texts in the trace, the objective and ball totals on EndlessGameManager.m_Instance,
 * and the bestScore_Endless record once the run fails.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EndlessTests
    {
        // The first ball of the endless run is in the air about 4 s in.
        const string FirstBall = "wait 4\nput Football(Clone) GroundTarget";

        [Fact]
        public void FirstStageKicksItsBallsAndHitsScore()
        {
            var play = new Play("Endless");
            string trace = play.Do("wait 1.5");
            Assert.Contains("[sound] start", trace);
            Assert.Contains("EndlessGameManager/Stage_2: active=off", trace);
            Assert.Equal(10, EndlessGameManager.m_Instance.objective);
            Assert.Equal(3, EndlessGameManager.m_Instance.totalSoccer);
            string hit = play.Do(FirstBall);
            // The stage's 3 balls less the one put leaves 2 on screen.
            Assert.Contains("screenCanvas/ball: text=\"2\"", hit);
            Assert.Contains("screenCanvas/L4: text=\"10\"", hit);
        }

        [Fact]
        public void ObjectiveReachedMovesToTheNextStage()
        {
            var play = new Play("Endless");
            play.Do(FirstBall);
            string next = play.Do("wait 9");
            Assert.Contains("EndlessGameManager/Stage_2: active=on", next);
            // Stage 2 brings the ball total to 6.
            Assert.Equal(6, EndlessGameManager.m_Instance.totalSoccer);
            string fail = play.Do("wait 15");
            Assert.Contains("rating: text=\"FAIL\"", fail);
            Assert.Contains("L3: text=\"NEW RECORD\"", fail);
            Assert.Contains("[scene loaded] MainMenu_garnodex", fail);
            // The run fails in stage 2, yet with no record seeded its 10 points are stored as the
            // best.
            Assert.Equal(10, PlayerPrefs.GetInt("bestScore_Endless"));
        }

        [Fact]
        public void ObjectiveMissedEndsTheRun()
        {
            // A seeded record of 40 stays, with no NEW RECORD shown, when the run ends in stage 1
            // with no ball put.
            string trace = Play.Run("Endless", "wait 16", () => PlayerPrefs.SetInt("bestScore_Endless", 40));
            Assert.Contains("rating: text=\"FAIL\"", trace);
            Assert.DoesNotContain("Stage_2: active=on", trace);
            Assert.DoesNotContain("NEW RECORD", trace);
            Assert.Contains("[scene loaded] MainMenu_garnodex", trace);
            Assert.Equal(40, PlayerPrefs.GetInt("bestScore_Endless"));
        }
    }
}
