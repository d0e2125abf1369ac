/*
 * Plays the main menu, levels and Splash through look, tap, back and wait scripts. It checks
 * window activation, panel positions and texts in the trace, and PlayerPrefs keys for stars,
 * unlocked chapters, item quantities and equipped boosts. Purchases go through when the setup
 * action has marked the SKU with IAPStandIn.MarkPaid, taken by index from Play.Skus of Payment for
 * chapters or ShopPayment for boosts; otherwise the store answers that the purchase failed. Some
 * tests read GameData_mc or SelectManager.instance directly after a run.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Scripts;
using Oculus.Platform;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        const string Menu = "MainMenu_garnodex";
        const string ToChapters = "wait 1\nlook Play\ntap\n";
        /// <summary>
        /// Opens the first chapter's first level, whose boost panel these tests use.
        /// </summary>
        const string ToBoosts = ToChapters + "look CItem_0\ntap\nlook SLItem_0\ntap\nwait 0.6\n";

        static void NoChapterUnlocked()
        {
            // Any key starting with levelUnlocked_ counts as an unlocked chapter.
            Assert.DoesNotContain(PlayerPrefs.All.Keys, k => k.StartsWith("levelUnlocked_"));
        }

        [Fact]
        public void NavigateChaptersPagesLevelsAndShop()
        {
            string stars = Play.Key("levelstar");
            var play = new Play(Menu, () => PlayerPrefs.SetInt(stars, 2));
            string chapters = play.Do(ToChapters);
            Assert.Contains("ChapterWindowRoot: active=on", chapters);
            Assert.Contains("Gold: text=\"0\"", chapters);
            Assert.Contains("CItem_0/Content/Score_Star/Star: text=\"2/9\"", chapters);
            Assert.Contains("Page: text=\"2\"", play.Do("look NextPage\ntap\nwait 0.6"));
            Assert.Contains("Page: text=\"1\"", play.Do("look LastPage\ntap\nwait 0.6"));
            string level = play.Do("look CItem_0\ntap");
            Assert.Contains("SublevelWindowRoot_1: active=on", level);
            Assert.Contains("SLItem_2/Content/Name: text=\"level 3\"", level);
            Assert.Contains("SLItem_0/Content/star_2_1: alpha=1.00", level);
            Assert.Contains("SLItem_1/Content/Lock: alpha=1.00", level);
            // A short back press in a level list returns to the chapter list.
            Assert.Contains("ChapterWindowRoot: active=on", play.Do("back 0.1\nwait 0.3"));
            Assert.Contains("MainWindowRoot: active=on", play.Do("look ChapterBack\ntap"));
            Assert.Contains("ShopWindowRoot: active=on", play.Do("look Weapon\ntap"));
        }

        [Fact]
        public void BackAfterALevelKeepsALockedChapterLocked()
        {
            var play = new Play("Level_1_1");
            play.Do(Play.PassedLevel);
            string trace = play.Do("back 0.1\nwait 0.3\nlook CItem_1\ntap");
            // Passing a level and pressing back to the menu still leaves the second chapter asking
            // to be paid for.
            Assert.Contains("Pay $0.99 to unlock this chapter", trace);
            Assert.DoesNotContain("SublevelWindowRoot_2: active=on", trace);
        }

        [Fact]
        public void OneTapActsOnceAfterReturnsToTheMenu()
        {
            // Loading the menu twice over must still leave one tap giving one back sound, not one
            // per load.
            string trace = Play.Run(Menu, "scene " + Menu + "\nscene " + Menu + "\n" + ToChapters);
            Assert.Single(Regex.Matches(trace, @"\[sound\] back"));
        }

        [Fact]
        public void LockedChapterAsksToPayAndTheStoreAnswersUnpaid()
        {
            var play = new Play(Menu);
            play.Do(ToChapters);
            Assert.Contains("Pay $0.99 to unlock this chapter", play.Do("look CItem_1\ntap"));
            // With no MarkPaid the store answers unpaid, and with the network off it reports it
            // unavailable instead.
            Assert.Contains("Purchase failed.", play.Do("look UnlockYes\ntap\nwait 0.1"));
            NoChapterUnlocked();
            play.Do("look popupOk\ntap\nlook ChapterWindow\nlook CItem_1\ntap\noffline on");
            Assert.Contains("Network is unavailable", play.Do("look UnlockYes\ntap"));
            Assert.Contains("Pay $2.99 to unlock all chapters", play.Do("look popupOk\ntap\nlook UnlockAll\ntap"));
            Assert.Contains("UnlockPanel: pos=(9999, 9999, 9999)", play.Do("look UnlockNo\ntap"));
        }

        [Fact]
        public void PaidChapterUnlocksOnlyItselfAndOpens()
        {
            string sku = Play.Skus<Payment>()[1];
            // Chapter SKUs are marked with false and boost SKUs with true in every test here.
            var play = new Play(Menu, () => IAPStandIn.MarkPaid(sku, false));
            play.Do(ToChapters + "look CItem_2\ntap");
            string trace = play.Do("look UnlockYes\ntap\nwait 0.1");
            Assert.Contains("Chapter Balloon unlocked", trace);
            Assert.Contains("CItem_2/Content/Lock: active=off", trace);
            Assert.DoesNotContain("ShopPopupPanel", trace + play.Do("wait 0.5"));
            // CItem_ counts chapters from 0 and levelUnlocked_ from 1, so CItem_2 maps to
            // levelUnlocked_3; no boost quantity changes.
            Assert.Equal(new[] { "levelUnlocked_3" }, PlayerPrefs.All.Keys.Where(k => k.StartsWith("levelUnlocked_")));
            Assert.Equal(0, PlayerPrefs.GetInt("itemQuantity_2"));
        }

        [Fact]
        public void PaidUnlockAllOpensEveryChapterThenSaysSo()
        {
            string sku = Play.Skus<Payment>()[4];
            var play = new Play(Menu, () => IAPStandIn.MarkPaid(sku, false));
            play.Do(ToChapters + "look UnlockAll\ntap");
            Assert.Contains("All chapters unlocked", play.Do("look UnlockYes\ntap\nwait 0.1"));
            // Keys 2 to 5 are the chapters after the first.
            for (int chapter = 2; chapter <= 5; chapter++) Assert.Equal(1, PlayerPrefs.GetInt("levelUnlocked_" + chapter));
            Assert.Contains("All chapters have been unlocked", play.Do("look popupOk\ntap\nlook ChapterWindow\nlook UnlockAll\ntap"));
        }

        [Fact]
        public void ShopAsksToPayFailsUnpaidAndGoesBack()
        {
            var play = new Play(Menu);
            play.Do("wait 1\nlook Weapon\ntap");
            Assert.Contains("Pay $0.99 to buy 3 extra base balls(x3)?", play.Do("look SItem_1\ntap"));
            Assert.Contains("ShopPopupPanel/ShopPopupPanelText: text=\"Purchase failed.", play.Do("look ShopYes\ntap\nwait 0.1"));
            Assert.Contains("ShopPopupPanel: pos=(9999, 9999, 9999)", play.Do("look ShopOk\ntap"));
            Assert.Contains("ChapterWindowRoot: active=on", play.Do("look ShopBack\ntap"));
        }

        [Fact]
        public void PaidBoostAddsThreeToItselfOnly()
        {
            string sku = Play.Skus<ShopPayment>()[1];
            var play = new Play(Menu, () => IAPStandIn.MarkPaid(sku, true));
            play.Do("wait 1\nlook Weapon\ntap\nlook SItem_1\ntap");
            Assert.Contains("3 extra base balls(x3) bought", play.Do("look ShopYes\ntap\nwait 0.1"));
            // SItem_ counts from 0 and itemQuantity_ from 1: SItem_1 buys into itemQuantity_2,
            // leaving keys 1 and 3 at 0.
            Assert.Equal(new[] { 0, 3, 0 }, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("itemQuantity_" + i)));
            NoChapterUnlocked();
        }

        [Fact]
        public void EmptyBoostAsksToPayInSightAndFailsUnpaid()
        {
            var play = new Play(Menu);
            play.Do(ToBoosts);
            string prompt = play.Do("look boost_2\ntap");
            Assert.Contains("ShopUnlockPanel: pos=(0, 47, -23)", prompt);
            Assert.Contains("Pay $0.99 to buy 3 extra base balls(x3)?", prompt);
            string failed = play.Do("look ShopYes\ntap\nwait 0.1");
            Assert.Contains("ShopPopupPanel: pos=(0, 47, -23)", failed);
            Assert.Contains("ShopPopupPanelText: text=\"Purchase failed.", failed);
            Assert.Contains("ShopPopupPanel: pos=(9999, 9999, 9999)", play.Do("look ShopOk\ntap"));
        }

        [Fact]
        public void PaidEmptyBoostAddsThreeAndTheBoostPanelShowsThem()
        {
            string sku = Play.Skus<ShopPayment>()[2];
            var play = new Play(Menu, () => IAPStandIn.MarkPaid(sku, true));
            play.Do(ToBoosts + "look boost_3\ntap");
            string bought = play.Do("look ShopYes\ntap\nwait 0.1");
            Assert.Contains("3 extra bomb balls(x3) bought", bought);
            // boost_N shows itemQuantity_N, here boost_3 showing x3.
            Assert.Contains("boost_3/Quantity: text=\"x3\"", bought);
            Assert.Equal(3, PlayerPrefs.GetInt("itemQuantity_3"));
            NoChapterUnlocked();
        }

        [Fact]
        public void BoostsAreEquippedThenTheLevelStarts()
        {
            var play = new Play(Menu, () => PlayerPrefs.SetInt("itemQuantity_1", 2));
            string panel = play.Do(ToChapters + "look CItem_0\ntap\nlook SLItem_0\ntap");
            Assert.Contains("BoostPanel: pos=(0, 0, 0)", panel);
            // A boost with a quantity shows PICK and an empty one shows BUY.
            Assert.Contains("boost_1/Label: text=\"PICK\"", panel);
            Assert.Contains("boost_2/Label: text=\"BUY\"", panel);
            Assert.Contains("boost_1/Label: text=\"EQUIPPED\"", play.Do("wait 0.6\nlook boost_1\ntap"));
            // Equipping boost_1 stores 50 in extraScore, and un-equipping sets it back to 0.
            Assert.Equal(50, PlayerPrefs.GetInt("extraScore"));
            // A tap 0.2 s after equipping changes nothing, while one after a further 0.5 s
            // un-equips.
            Assert.DoesNotContain("PICK", play.Do("wait 0.2\ntap"));
            Assert.Contains("boost_1/Label: text=\"PICK\"", play.Do("wait 0.5\ntap"));
            Assert.Equal(0, PlayerPrefs.GetInt("extraScore"));
            Assert.Contains("Pay $0.99 to buy 3 extra bomb balls(x3)?", play.Do("look boost_3\ntap"));
            Assert.Contains("ShopUnlockPanel: pos=(9999, 9999, 9999)", play.Do("look ShopNo\ntap"));
            string start = play.Do("look BoostPlay\ntap\nwait 1");
            Assert.Contains("[scene loaded] Loading", start);
            // Starting goes through the Loading scene, with the chosen level kept in LevelLoaded.
            Assert.Equal("Level_1_1", PlayerPrefs.GetString("LevelLoaded"));
        }

        [Fact]
        public void BoostBackTakesThePanelOut()
        {
            var play = new Play(Menu);
            play.Do(ToBoosts);
            Assert.Contains("BoostPanel: pos=(99999, 99999, 99999)", play.Do("look BoostBack\ntap"));
        }

        [Fact]
        public void AFailedThirdLevelReopensItsChapter()
        {
            // With nothing put, the third level fails within 19 s and the menu opens on chapter
            // 1's level list.
            Play.Run("Level_1_3", "wait 19");
            Assert.Same(SelectManager.instance.m_sublevelWindow_1, SelectManager.instance.m_currentWindow);
        }

        [Fact]
        public void APassedThirdLevelOpensTheChapterList()
        {
            var play = new Play("Level_1_3");
            // A ball put onto GroundTarget at 7 s passes the level, and the menu opens on the
            // chapter list.
            play.Do("wait 7\nput Football(Clone) GroundTarget\nwait 12");
            Assert.Same(SelectManager.instance.m_chapterWindow, SelectManager.instance.m_currentWindow);
        }

        [Fact]
        public void LongBackPressAsksForTheGlobalMenu()
        {
            Assert.Contains("global menu asked for", Play.Run(Menu, "wait 0.1\nback 1"));
        }

        [Theory]
        [InlineData(7, null, false)]
        [InlineData(8, null, true)]
        [InlineData(0, "levelUnlocked_2", true)]
        public void SecondChapterOpensAtEightStarsOrWhenBought(int stars, string flag, bool open)
        {
            string starsGot = Play.Key("starsGot");
            // The scene is only built here; the keys are set afterwards and GetAllData reads them,
            // so no setup action is needed.
            new Play("Splash");
            PlayerPrefs.SetInt(starsGot, stars);
            if (flag != null) PlayerPrefs.SetInt(flag, 1);
            GameData_mc.GetAllData();
            // g_chapters counts from 0: index 1 is the second chapter, locked at 7 stars and open
            // at 8 or with its levelUnlocked_2 flag.
            Assert.Equal(!open, GameData_mc.g_chapters[1].isLocked);
            Assert.False(GameData_mc.g_chapters[0].isLocked);
        }

        [Fact]
        public void LevelOpensWithItsStatusKeyAndTheFirstOfEachChapterIsOpen()
        {
            new Play("Splash");
            // A status key opens its level even with value 0: levelStatus_5 opens g_levels[4] and
            // leaves g_levels[5] locked, while g_levels[3] is open as its chapter's first.
            PlayerPrefs.SetInt("levelStatus_5", 0);
            GameData_mc.GetAllData();
            Assert.False(GameData_mc.g_levels[3].isLocked);
            Assert.False(GameData_mc.g_levels[4].isLocked);
            Assert.True(GameData_mc.g_levels[5].isLocked);
        }
    }
}
