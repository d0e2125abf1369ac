/*
 * Runs the splash and loading scenes through Play.Run and checks their traces and PlayerPrefs. One
 * test checks the logo fade and the request for the menu. Another seeds paid purchases before the
 * splash loads and checks what gets restored. The last checks that loading counts to 100 and then
 * loads the chosen level.
 */
using Assets.Scripts;
using Oculus.Platform;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SplashTests
    {
        [Fact]
        public void LogoFadesInAndOutThenTheMenuIsAskedFor()
        {
            // Five waits totalling 6.1 s catch the logo at alpha 0, 1 and 0.5, that is, as it
            // fades in, holds and fades out.
            string trace = Play.Run("Splash", "wait 1\nwait 1\nwait 1\nwait 2\nwait 1.1");
            Assert.Contains("Canvas/Logo: alpha=0.00", trace);
            Assert.Contains("Canvas/Logo: alpha=1.00", trace);
            Assert.Contains("Canvas/Logo: alpha=0.50", trace);
            Assert.Contains("MainMenu_garnodex", trace);
            // With nothing paid, no level unlock and no item quantity is written.
            Assert.False(PlayerPrefs.HasKey("levelUnlocked_2"));
            Assert.Equal(0, PlayerPrefs.GetInt("itemQuantity_1"));
        }

        [Fact]
        public void OwnedPurchasesAreRestoredAndTheMenuOpensOnTheChapters()
        {
            // The SKUs are read from the menu scene's own fields. Play.Skus loads that scene
            // itself, so the call has to come before the splash Play is built.
            string chapter = Play.Skus<Payment>()[0], boost = Play.Skus<ShopPayment>()[0];
            string trace = Play.Run("Splash", "wait 6.2", () =>
            {
                IAPStandIn.MarkPaid(chapter, false);
                IAPStandIn.MarkPaid(boost, true);
            });
            // The restored chapter purchase unlocks level 2, and the restored boost purchase sets
            // item 1 to 3.
            Assert.Equal(1, PlayerPrefs.GetInt("levelUnlocked_2"));
            Assert.Equal(3, PlayerPrefs.GetInt("itemQuantity_1"));
            Assert.Contains("[scene loaded] MainMenu_garnodex", trace);
            Assert.Same(SelectManager.instance.m_chapterWindow, SelectManager.instance.m_currentWindow);
            Assert.Contains("CItem_1/Content/Lock: active=off", trace);
        }

        [Fact]
        public void LoadingCountsToAHundredThenLoadsTheLevel()
        {
            // LevelLoaded names the level. The loading counter reaches 100, then court2 loads and
            // Level_1_1 is added on top of it.
            string trace = Play.Run("Loading", "wait 2\nshow Loading\nwait 0.2", () => PlayerPrefs.SetString("LevelLoaded", "Level_1_1"));
            Assert.Contains("Loading._nowprocess=100", trace);
            Assert.Contains("Football: rot=", trace);
            Assert.Contains("[scene loaded] court2", trace);
            Assert.Contains("[scene loaded] Level_1_1 (additive)", trace);
        }
    }
}
