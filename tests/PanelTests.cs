/*
 * Drives the sign-in and dock panels through Play, which loads a scene and returns only the trace
 * printed since its previous Do call. Tests also read live scene objects and static flags. The
 * sign-in tests type on the on-screen keys and submit to a service that answers on another thread.
 * They then check tips, field length, the watermark and quitting. The dock tests aim the gaze at
 * buttons and let time pass, then check the cursor fill, page switches, cameras and head turns.
 * Each test builds its own Play, so each starts with a fresh prefs file.
 */
using System.Threading;
using Oculus.Platform;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PanelTests
    {
        /// <summary>The sign-in answer comes back on another thread, as from a server: frames run until it shows.</summary>
        static string UntilShown(Play play, string text)
        {
            string trace = "";
            // Each turn sleeps 5 ms of real time and then runs 0.02 s of game time, and the loop
            // stops once the text appears. At most 100 turns run, about 0.5 s of sleep and 2 s of
            // game time. The whole trace gathered so far is returned even on a miss, so the
            // caller's Assert reports what did show.
            for (int i = 0; i < 100 && !trace.Contains(text); i++)
            {
                // The sleep gives the other thread time to post its answer, which running game
                // time alone would not do.
                Thread.Sleep(5);
                trace += play.Do("wait 0.02");
            }
            return trace;
        }

        [Fact]
        public void TypingThenTheSignInServiceRefuses()
        {
            var play = new Play("Login");
            Assert.Contains("UserName: text=\"ab\"", play.Do("press Key_a\npress Key_b"));
            // The case key switches letters to upper case, which shows as the c key's label
            // turning into "C".
            Assert.Contains("Keyboard/Key_c/Text: text=\"C\"", play.Do("press Key_Case"));
            // Space appends a character, so delete then removes only that trailing space: "abC "
            // becomes "abC".
            Assert.Contains("UserName: text=\"abC \"", play.Do("press Key_c\npress Key_Space"));
            Assert.Contains("UserName: text=\"abC\"", play.Do("press Key_Delete"));
            // Done on the user name moves the selection to the password field.
            Assert.Contains("PasswordSelected: image=on", play.Do("press Key_Done"));
            Assert.Contains("Password: text=\"X\"", play.Do("press Key_x"));
            play.Do("press Key_Done");
            // The second Done submits, and the refusal arrives off the main thread, so frames are
            // polled until the tip shows.
            Assert.Contains("TipsText: text=\"提示：请填写正确用户名和密码\"", UntilShown(play, "TipsText"));
            // The tip is still fully shown 1.5 s after it appears. Two seconds later its group
            // alpha is 0, so it fades out between 1.5 s and 3.5 s.
            Assert.DoesNotContain("Tips: group alpha", play.Do("wait 1.5"));
            Assert.Contains("Tips: group alpha=0.00", play.Do("wait 2"));
        }

        [Fact]
        public void EmptyUserNameOrPasswordShowsItsTip()
        {
            var play = new Play("Login");
            // With both fields empty the user-name tip shows. Once a name is typed and the
            // password field is picked, the password tip shows instead.
            Assert.Contains("提示：用户名不正确", play.Do("press LoginButton"));
            Assert.Contains("提示：密码不正确", play.Do("press Key_a\npress PasswordField\npress LoginButton"));
        }

        [Fact]
        public void FieldsHoldTwelveAndDeleteOnEmptyDoesNothing()
        {
            var play = new Play("Login");
            var name = GameObject.Find("UserName").GetComponent<UnityEngine.UI.Text>();
            // Delete on an empty field prints no "[host]" line and leaves the text empty.
            Assert.DoesNotContain("[host]", play.Do("press Key_Delete"));
            Assert.Equal("", name.text);
            // Thirteen presses leave twelve characters, because the thirteenth is dropped.
            for (int i = 0; i < 13; i++) play.Do("press Key_z");
            Assert.Equal("zzzzzzzzzzzz", name.text);
        }

        [Fact]
        public void ExitQuitsAndAnEmptyWatermarkHides()
        {
            var play = new Play("Login");
            // With no watermark text, the watermark object is switched off within the first 0.1 s.
            Assert.Contains("Watermark: active=off", play.Do("wait 0.1"));
            Assert.Contains("[quit]", play.Do("press ExitButton"));
            // A quit sets Engine.QuitRequested as well as printing "[quit]".
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void DockGazeOpensPrepareAndGoesBack()
        {
            var play = new Play("Dock");
            Assert.Contains("MainMenuUIManager/PreparePage: active=off", play.Do("wait 0.1"));
            // Dwelling 1.5 s on the start button passes through half fill before the prepare page
            // opens.
            string open = play.Do("look Button_Start\nwait 1.5");
            Assert.Contains("Head/CursorFill: fill=0.5", open);
            Assert.Contains("MainMenuUIManager/PreparePage: active=on", open);
            // The same dwell on the end-back button returns to the menu page.
            Assert.Contains("MainMenuUIManager/MenuPage: active=on", play.Do("look Btn_EndBack\nwait 1.5"));
        }

        [Fact]
        public void HeroButtonFiresOnceUntilTheGazeLeaves()
        {
            var play = new Play("Dock");
            play.Do("look Button_Start\nwait 1.5\nlook Btn_Character2\nwait 1.5");
            // Moving straight from one fired hero button to another starts no fill. Only after the
            // gaze rests on the background does an item button fill again, reaching 0.4 after 0.5
            // s.
            Assert.DoesNotContain("fill=", play.Do("wait 1\nlook Btn_Character3\nwait 0.5"));
            Assert.Contains("Head/CursorFill: fill=0.4", play.Do("look PrepareBackground\nlook Btn_Item1\nwait 0.5"));
            // A gaze moved straight on to the next button starts its fill from zero.
            Assert.Contains("Head/CursorFill: fill=0.02", play.Do("wait 0.6\nlook Btn_Item2"));
            // A fired button is released by a gaze into empty space too.
            play.Do("wait 1.5\naxis Mouse Y 7.5\nwait 0.02\naxis Mouse Y 0\nwait 0.1\naxis Mouse Y -7.5\nwait 0.02\naxis Mouse Y 0");
            // The mouse moved the head up for one 0.02 s frame and then back down by the same
            // amount. That took the gaze into empty space and back to Btn_Item2, which then fills
            // from the start again.
            Assert.Contains("Head/CursorFill: fill=0.4", play.Do("wait 0.5"));
        }

        [Fact]
        public void NoShowCusorHidesThePointer()
        {
            var play = new Play("Dock");
            Assert.Contains("Cursor: image=off", play.Do("look NoShowCusor"));
        }

        [Fact]
        public void StartGameOpensTheInGameCameras()
        {
            var play = new Play("Dock");
            string trace = play.Do("look Button_Start\nwait 1.5\nlook PrepareBackground\nlook Button_StartGame\nwait 1.5");
            Assert.Contains("MainMenuUIManager/InGameUICamera: Camera=on", trace);
            Assert.True(csUICamRay.m_Instance.m_IsInGame);
            // Only the start of the head position is matched: an x of 0 and a y that prints as 0
            // point something.
            Assert.Contains("Head: pos=(0, 0.", trace);
        }

        [Fact]
        public void CamerasSwitchAndMouseTurnsTheHead()
        {
            // The before action runs ahead of the scene load, so both camera controllers read the
            // single-camera switch when they start.
            var play = new Play("Dock", () => csCamCtrl.UseSingleCam = csUICamCtrl.UseSingleCam = true);
            play.Do("wait 0.5");
            Assert.True(GameObject.Find("GameCamRig/NormalEye").GetComponent<Camera>().enabled);
            Assert.False(GameObject.Find("GameCamRig/LeftEye").GetComponent<Camera>().enabled);
            Assert.True(GameObject.Find("UICamRig/NormalEye").GetComponent<Camera>().enabled);
            Assert.True(GameObject.Find("GameCamRig").GetComponent<MouseLook>().enabled);
            // About 1.6 s later the head's own eyes follow the same switch.
            string later = play.Do("wait 1.6");
            Assert.Contains("Head/NormalEye: Camera=on", later);
            Assert.Contains("Head/LeftEye: Camera=off", later);
            play.Do("axis Mouse X 2\naxis Mouse Y 20\nwait 0.2");
            var head = GameObject.Find("Head").transform.localEulerAngles;
            // A pitch of 300 is how Unity's Euler angles, which lie between 0 and 360, show -60
            // degrees.
            Assert.Equal(300f, head.x, 0);
            Assert.Equal(160f, head.y, 0);
        }

        [Fact]
        public void PlatformCallsNeedTheCoreAndAToken()
        {
            new Play("Login");
            // A leaderboard write returns null before Core.Initialize and a request after it.
            Assert.Null(Leaderboards.WriteEntry("best", 10));
            Core.Initialize();
            Assert.NotNull(Leaderboards.WriteEntry("best", 10));
            Assert.NotNull(Leaderboards.GetNextEntries(new Oculus.Platform.Models.LeaderboardEntryList { NextUrl = "next" }));
            // Initializing the standalone platform in the editor throws a UnityException under
            // this host.
            Assert.Throws<UnityException>(() => new StandalonePlatform().InitializeInEditor());
        }
    }
}
