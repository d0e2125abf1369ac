// The MainMenu_garnodex scene: the head (UICamera with SelectManager) looks along +z at the
// menu, 500 units away; windows have a background collider, their buttons stand 10 units in
// front, and the unlock and popup panels 23 units in front (hidden far away until shown).
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// A shared parking spot, in local coordinates, for the chapter and shop panels. Panel
        /// moves them here without deactivating them, so they stay active while out of view; the
        /// boost panel uses its own, farther spot.
        /// </summary>
        static readonly Vector3 Away = new Vector3(9999, 9999, 9999);

        /// <summary>A gaze target: a box collider, with children such as an inactive "Active" highlight.</summary>
        static GameObject Button(string name, Transform parent, float x, float y, float z = -10, params string[] children)
        {
            // The default z of -10 puts a button in front of its window's background, which
            // Background leaves at its parent's origin; the 200 by 100 collider is what the gaze
            // hits.
            var go = Obj(name, parent, x, y, z);
            go.AddComponent<BoxCollider>().size = new Vector3(200, 100, 1);
            foreach (var child in children)
                Obj(child, go.transform).SetActive(child != "Active");
            return go;
        }

        static GameObject Background(string name, Transform parent)
        {
            var go = Obj(name, parent);
            // A 3000 by 3000 collider spans the whole window behind its 200 by 100 buttons, at the
            // window's own depth.
            go.AddComponent<BoxCollider>().size = new Vector3(3000, 3000, 1);
            return go;
        }

        static AudioObject Sound(string name)
        {
            // Each entry pairs the name with a silent 0.3 second clip of the same name.
            return new AudioObject { m_Name = name, m_Clip = Clip(name, 0.3f) };
        }

        /// <summary>An item with "BG/Deactived", "BG/Actived" (hidden) and a "Content" child.</summary>
        static GameObject Item(string name, Transform parent, float x, float y)
        {
            // Built with no children, so an item has no Active highlight; its parts are added
            // below instead.
            var go = Button(name, parent, x, y);
            var bg = Obj("BG", go.transform).transform;
            Obj("Deactived", bg);
            // Deactived starts shown and Actived hidden.
            Obj("Actived", bg).SetActive(false);
            Obj("Content", go.transform);
            return go;
        }

        /// <summary>A panel hidden far away: its background collider, buttons and text.</summary>
        static Transform Panel(string name, Transform parent, string background, out Text text, params string[] buttons)
        {
            var panel = Obj(name, parent).transform;
            // This position is local to the parent, so the panel sits 9999 units off along each
            // axis from the window that holds it.
            panel.localPosition = Away;
            Background(background, panel);
            text = Label(name + "Text", panel);
            // Buttons step 300 apart from x -150, 5 units ahead of the panel's background: two
            // buttons land at -150 and 150, a single one at -150, and each has an Active child.
            for (int i = 0; i < buttons.Length; i++) Button(buttons[i], panel, -150 + 300 * i, -100, -5, "Active");
            return panel;
        }

        static void MainMenu()
        {
            var audio = new GameObject("AudioManager").AddComponent<xmAudioManager>();
            // This audio controller is handed to SelectManager as m_audioCtrl below.
            var uiAudio = new GameObject("UIAudio").AddComponent<xmAudioCtrl>();
            uiAudio.audioClips = new[] { Sound("back"), Sound("select"), Sound("error") };
            new GameObject("csIAP").AddComponent<csIAP>();

            var head = Obj("UICamera");
            head.AddComponent<Camera>();
            Host.Head = head.transform;
            // GazeTarget sits 1 unit and FadeAway half a unit ahead of the head, both far nearer
            // than the menu at 500.
            var target = Add<Image>("GazeTarget", head.transform, 0, 0, 1);
            var fade = Add<Image>("FadeAway", head.transform, 0, 0, 0.5f);

            var mainPanel = Obj("MainPanel", null, 0, 0, 500).transform;
            var selector = head.AddComponent<SelectManager>();
            selector.m_target = target.gameObject;
            selector.m_TargetImgNode = target;
            selector.fadeAway = fade;
            selector.m_audioCtrl = uiAudio;
            selector.m_mainPanel = mainPanel.gameObject;
            // The same MainPanel object fills both m_mainPanel and m_mainObj.
            selector.m_mainObj = mainPanel.gameObject;

            // Main window
            var main = Obj("MainWindowRoot", mainPanel).AddComponent<MainWindow>();
            Background("MainWindow", main.transform);
            main.m_selector = selector;
            // Play and Weapon sit 400 apart, each with an inactive Active highlight; Weapon
            // becomes the main window's shop button.
            main.m_playBtn = Button("Play", main.transform, -200, 0, -10, "Active").transform;
            main.m_shopBtn = Button("Weapon", main.transform, 200, 0, -10, "Active").transform;

            // Chapter window: six items, two pages of three
            var chapter = Obj("ChapterWindowRoot", mainPanel).AddComponent<ChapterWindow>();
            // Of the windows, only the main one starts active; the chapter, shop and sublevel
            // windows are switched off as they are made.
            chapter.gameObject.SetActive(false);
            Background("ChapterWindow", chapter.transform);
            chapter.m_selector = selector;
            chapter.m_mainWindow = main;
            chapter.m_itemTrans = Obj("ChapterItems", chapter.transform, 0, 0, -10).transform;
            chapter.m_items = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                // Column i % 3 gives x -300, 0 or 300, and i < 3 picks the row, so CItem_4 lands
                // at (0, -600), below CItem_1 at (0, 0).
                var item = Item("CItem_" + i, chapter.m_itemTrans, -300 + 300 * (i % 3), i < 3 ? 0 : -600);
                // The ChapterItemInfo ID equals the item's index in m_items, 0 to 5.
                item.AddComponent<ChapterItemInfo>().ID = i;
                // Find searches only direct children, which is where Item put Content.
                var content = item.transform.Find("Content");
                Obj("Lock", content);
                // The Star label hangs under Score_Star, not directly under Content.
                Label("Star", Obj("Score_Star", content).transform);
                chapter.m_items[i] = item;
            }
            chapter.m_backBtn = Button("ChapterBack", chapter.transform, -700, -300, -10, "Active");
            // The page buttons get no children at all.
            chapter.m_lastBtn = Button("LastPage", chapter.transform, -700, 0);
            chapter.m_nextBtn = Button("NextPage", chapter.transform, 700, 0);
            chapter.m_unlockAll = Button("UnlockAll", chapter.transform, 0, -300, -10, "Active", "flash");
            chapter.m_unlockAll.AddComponent<Mask>();
            chapter.m_shopBtn = Button("Shop", chapter.transform, 700, -300, -10, "Active", "flash");
            chapter.m_shopBtn.AddComponent<Mask>();
            chapter.m_gold = Label("Gold", chapter.transform);
            chapter.page = Label("Page", chapter.transform);
            // Panel hands back its label through out, so this call fills chapter.unlockText; the
            // Yes and No buttons are then found as the panel's direct children.
            chapter.unlockPanel = Panel("UnlockPanel", chapter.transform, "UnlockBG", out chapter.unlockText, "UnlockYes", "UnlockNo");
            chapter.m_unlockYesBtn = chapter.unlockPanel.Find("UnlockYes").gameObject;
            chapter.m_unlockNoBtn = chapter.unlockPanel.Find("UnlockNo").gameObject;
            chapter.popupPanel = Panel("PopupPanel", chapter.transform, "PopUp", out chapter.popupText, "popupOk");
            chapter.m_popupOkBtn = chapter.popupPanel.Find("popupOk").gameObject;
            main.m_chapterWindow = chapter;

            // Shop window; ShopPayment shows its purchase panels
            var shop = Obj("ShopWindowRoot", mainPanel).AddComponent<ShopWindow>();
            shop.gameObject.SetActive(false);
            Background("ShopWindow", shop.transform);
            shop.m_selector = selector;
            shop.m_chapterWindow = chapter;
            shop.m_itemTrans = Obj("ShopItems", shop.transform, 0, 0, -10).transform;
            shop.m_items = new GameObject[3];
            // Shop items are plain buttons with no children, at x -300, 0 and 300.
            for (int i = 0; i < 3; i++) shop.m_items[i] = Button("SItem_" + i, shop.m_itemTrans, -300 + 300 * i, 0);
            shop.m_backBtn = Button("ShopBack", shop.transform, -700, -300);
            shop.g_stars = Label("Stars", shop.transform);
            // The purchase panels serve the shop and the boost panel alike (ShopPayment passes
            // their buttons on to the boost panel), so they stand in front of every window.
            Text shopUnlockText;
            shop.unlockPanel = Panel("ShopUnlockPanel", mainPanel, "ShopUnlockBG", out shopUnlockText, "ShopYes", "ShopNo");
            shop.popupPanel = Panel("ShopPopupPanel", mainPanel, "ShopPopUp", out shop.popupText, "ShopOk");
            shop.buyYes = shop.unlockPanel.Find("ShopYes").gameObject;
            shop.buyNo = shop.unlockPanel.Find("ShopNo").gameObject;
            shop.popUp = shop.popupPanel.Find("ShopOk").gameObject;
            main.m_shopWindow = shop;
            chapter.m_shopWindow = shop;

            // Six sublevel windows of three levels each
            chapter.m_sublevelWindow = new SublevelWindow[6];
            for (int w = 0; w < 6; w++)
            {
                var sub = Obj("SublevelWindowRoot_" + (w + 1), mainPanel).AddComponent<SublevelWindow>();
                sub.gameObject.SetActive(false);
                Background("SublevelWindow_" + (w + 1), sub.transform);
                sub.m_selector = selector;
                sub.m_chapterWindow = chapter;
                sub.m_itemTrans = Obj("Levels", sub.transform, 0, 0, -10).transform;
                sub.m_items = new GameObject[3];
                for (int l = 0; l < 3; l++)
                {
                    // Ids run 0 to 17 across all windows: w = 1, l = 2 gives SLItem_5, one less
                    // than the 6 that Register passes to Level for Level_2_3.
                    int id = w * 3 + l;
                    var item = Item("SLItem_" + id, sub.m_itemTrans, -300 + 300 * l, 0);
                    item.AddComponent<SubLevel>().ID = id;
                    var content = item.transform.Find("Content");
                    Add<Image>("Lock", content);
                    // Six star images, two per star, are added straight under Content.
                    foreach (var star in new[] { "star_1_0", "star_1_1", "star_2_0", "star_2_1", "star_3_0", "star_3_1" }) Add<Image>(star, content);
                    Label("Name", content);
                    sub.m_items[l] = item;
                }
                sub.m_backBtn = Button("SLBack_" + (w + 1), sub.transform, -700, -300, -10, "Active");
                // Unlike the chapter window's, the sublevel page buttons are bare objects without
                // a collider.
                sub.m_lastBtn = Obj("SLLast_" + (w + 1), sub.transform);
                sub.m_nextBtn = Obj("SLNext_" + (w + 1), sub.transform);
                chapter.m_sublevelWindow[w] = sub;
            }
            var subs = chapter.m_sublevelWindow;
            // Each sublevel window is set both by number here and as part of m_windows below.
            selector.m_sublevelWindow_1 = subs[0];
            selector.m_sublevelWindow_2 = subs[1];
            selector.m_sublevelWindow_3 = subs[2];
            selector.m_sublevelWindow_4 = subs[3];
            selector.m_sublevelWindow_5 = subs[4];
            selector.m_sublevelWindow_6 = subs[5];
            selector.m_mainWindow = main;
            selector.m_chapterWindow = chapter;
            selector.m_shopWindow = shop;
            // m_windows lists main, chapter and shop first, then sublevel windows 1 to 6 in order.
            selector.m_windows = new BaseWindow[] { main, chapter, shop, subs[0], subs[1], subs[2], subs[3], subs[4], subs[5] };

            // Boost panel, out of sight until a level is chosen
            var boost = Obj("BoostPanel", mainPanel).AddComponent<BoostPanel>();
            // thisT holds the boost panel's own transform.
            boost.thisT = boost.transform;
            // Parked at 99999 on each axis rather than at Away, and still active.
            boost.transform.localPosition = new Vector3(99999, 99999, 99999);
            Background("BoostWindow", boost.transform);
            boost.items = new BoostItem[3];
            for (int i = 0; i < 3; i++)
            {
                var item = Button("boost_" + (i + 1), boost.transform, -300 + 300 * i, 0).AddComponent<BoostItem>();
                // Item ids are 1-based, matching the names boost_1 to boost_3, while the array is
                // 0-based.
                item.id = i + 1;
                item.quantityText = Label("Quantity", item.transform);
                item.btn_Text = Label("Label", item.transform);
                boost.items[i] = item;
            }
            boost.boost_1Btn = boost.items[0].gameObject;
            boost.boost_2Btn = boost.items[1].gameObject;
            boost.boost_3Btn = boost.items[2].gameObject;
            boost.m_backBtn = Button("BoostBack", boost.transform, -700, -300, -10, "Active");
            boost.m_playBtn = Button("BoostPlay", boost.transform, 700, -300, -10, "Active");
            // These are the very objects the shop created, so a panel shown for the boost panel is
            // the shop's panel.
            boost.unlockPanel = shop.unlockPanel;
            boost.popupPanel = shop.popupPanel;
            boost.popupText = shop.popupText;
            boost.m_yesBtn = shop.buyYes;
            boost.m_noBtn = shop.buyNo;
            boost.m_okBtn = shop.popUp;
            selector.m_boostPanel = boost;

            // Store bridges
            var payment = new GameObject("Payment").AddComponent<Payment>();
            // Payment works with the chapter window's panels and ShopPayment with the shop's; the
            // two do not share panels.
            payment.unlockPanel = chapter.unlockPanel;
            payment.popupPanel = chapter.popupPanel;
            payment.popupText = chapter.popupText;
            // Each wait object is an empty object at the main panel's origin.
            payment.wait = Obj("PaymentWait", mainPanel);
            var shopPayment = new GameObject("ShopPayment").AddComponent<ShopPayment>();
            shopPayment.unlockPanel = shop.unlockPanel;
            shopPayment.popupPanel = shop.popupPanel;
            shopPayment.popupText = shop.popupText;
            shopPayment.unlockText = shopUnlockText;
            shopPayment.wait = Obj("ShopWait", mainPanel);

            // Controller gets the same SelectManager that sits on the head.
            new GameObject("Controller").AddComponent<Controller>().m_selectManager = selector;
        }
    }
}
