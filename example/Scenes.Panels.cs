// The Login scene (a keyboard of pointer-driven keys) and the Dock scene (a gaze menu in a space
// dock, 10 units ahead of the head).
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>A keyboard key or field: a UI object (RectTransform) with its type and managers.</summary>
        static csUtileInteractive Key(string name, Transform parent, InteractiveType type, csUtilsPanelLogin login, csUtilsPanelInput input)
        {
            // The key is created with a RectTransform, and SetParent with false keeps its local
            // values under the keyboard.
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            var key = go.AddComponent<csUtileInteractive>();
            key.m_Type = type;
            key.m_LoginManager = login;
            // Every key, whatever its type, is given both the login panel and the keyboard.
            key.m_InputManager = input;
            return key;
        }

        static void Login()
        {
            var login = new GameObject("LoginPanel").AddComponent<csUtilsPanelLogin>();
            login.m_UserNameSelectedImg = Add<Image>("UserNameSelected", login.transform);
            login.m_PasswordSelectedImg = Add<Image>("PasswordSelected", login.transform);
            login.m_UserNameText = Label("UserName", login.transform);
            login.m_PasswordText = Label("Password", login.transform);
            login.m_TempFiledText = Label("TempField", login.transform);
            login.m_TipsGroup = Add<CanvasGroup>("Tips", login.transform);
            // Alpha 0 leaves the tips group active but invisible.
            login.m_TipsGroup.alpha = 0;
            login.m_TipsText = Label("TipsText", login.m_TipsGroup.transform);
            login.m_RemeberPWD = Add<Toggle>("RememberPassword", login.transform);

            var keyboard = new GameObject("Keyboard").AddComponent<csUtilsPanelInput>();
            // The keyboard and the login panel share the one TempField label.
            keyboard.m_TempInputText = login.m_TempFiledText;
            foreach (char c in "abcdefghijklmnopqrstuvwxyz")
                Label("Text", Key("Key_" + c, keyboard.transform, InteractiveType.KeyboardCharBtn, login, keyboard).transform, c.ToString());
            Key("Key_Space", keyboard.transform, InteractiveType.KeyboardSpaceBtn, login, keyboard);
            Key("Key_Delete", keyboard.transform, InteractiveType.KeyboardDelBtn, login, keyboard);
            Key("Key_Done", keyboard.transform, InteractiveType.KeyboardDoneBtn, login, keyboard);
            Key("Key_Case", keyboard.transform, InteractiveType.KeyboardULBtn, login, keyboard);
            var userName = Key("UserNameField", keyboard.transform, InteractiveType.UserNameInputField, login, keyboard);
            // Only the user-name field and the exit button get a Hover image.
            userName.m_SelectImg = Add<Image>("Hover", userName.transform);
            Key("PasswordField", keyboard.transform, InteractiveType.PasswardInputField, login, keyboard);
            Key("LoginButton", keyboard.transform, InteractiveType.LoginBtn, login, keyboard);
            var exit = Key("ExitButton", keyboard.transform, InteractiveType.ExitBtn, login, keyboard);
            exit.m_SelectImg = Add<Image>("Hover", exit.transform);

            var watermark = new GameObject("Watermark").AddComponent<csUtilsWatermark>();
            // The watermark's TextMesh sits on the watermark object itself, not on a child.
            watermark.m_Text = watermark.gameObject.AddComponent<TextMesh>();
        }

        static Camera Eye(string name, Transform parent, bool enabled)
        {
            var cam = Add<Camera>(name, parent);
            // A camera built disabled stays in place but renders nothing until it is enabled.
            cam.enabled = enabled;
            return cam;
        }

        static void Dock()
        {
            // The dock camera sits at the SpaceDock object's origin and starts enabled.
            Eye("SpaceDockCamera", Obj("SpaceDock").transform, true);

            var menu = new GameObject("MainMenuUIManager").AddComponent<MainMenuUIManager>();
            menu.m_HeroName = Label("HeroName", menu.transform);
            // The in-game UI camera starts disabled.
            menu.InGameUICams = new[] { Eye("InGameUICamera", menu.transform, false) };
            // Both pages sit 10 units ahead of the menu manager, which stays at the origin.
            var menuPage = Obj("MenuPage", menu.transform, 0, 0, 10).AddComponent<csPanelMenu>();
            menuPage.m_PanelType = MenuType.Menu;
            // Every button stands at eye height: once mouse look is on, it holds the head's pitch.
            // Each page has a background behind its buttons: the gaze on it releases a fired button.
            Box<Transform>("MenuBackground", menuPage.transform, 3, 0, 1, 1).GetComponent<BoxCollider>().size = new Vector3(60, 30, 1);
            Box<Transform>("Button_Start", menuPage.transform, 0, 0, 0, 2);
            Box<Transform>("NoShowCusor", menuPage.transform, -6, 0, 0, 2);
            var prepare = Obj("PreparePage", menu.transform, 0, 0, 10).AddComponent<csPanelMenu>();
            prepare.m_PanelType = MenuType.Prepare;
            // This is the same 60 by 30 background collider as the menu page's.
            Box<Transform>("PrepareBackground", prepare.transform, 3, 0, 1, 1).GetComponent<BoxCollider>().size = new Vector3(60, 30, 1);
            Box<Transform>("Button_StartGame", prepare.transform, 0, 0, 0, 2);
            Box<Transform>("Btn_Prepareback", prepare.transform, -6, 0, 0, 2);
            Box<Transform>("Btn_EndBack", prepare.transform, 6, 0, 0, 2);
            for (int i = 1; i <= 5; i++)
            {
                // Each row steps by 3: i = 1 gives -22 and 10, and i = 5 gives -10 and 22.
                Box<Transform>("Btn_Character" + i, prepare.transform, -25 + 3 * i, 0, 0, 2);
                Box<Transform>("Btn_Item" + i, prepare.transform, 7 + 3 * i, 0, 0, 2);
            }

            var head = Obj("Head");
            // Host.Head now points at this scene's Head object.
            Host.Head = head.transform;
            var ray = head.AddComponent<csUICamRay>();
            // The Cursor image has no parent, while CursorFill rides 1 unit ahead of the head and
            // starts with its fill at 0.
            ray.m_TargetImg = Add<Image>("Cursor", null);
            ray.m_TargetImgNode = Add<Image>("CursorFill", head.transform, 0, 0, 1);
            ray.m_TargetImgNode.fillAmount = 0;
            ray.m_CamLeft = Eye("LeftEye", head.transform, true);
            ray.m_CamRight = Eye("RightEye", head.transform, true);
            // Each camera set has its left and right eyes enabled and its normal camera disabled.
            ray.m_NormalCam = Eye("NormalEye", head.transform, false);
            // The ray's target is a Ship object 5 units along z from the origin, outside the head.
            ray.m_Target = Obj("Ship", null, 0, 0, 5).transform;
            // Mouse look starts off on both the head and the game camera rig.
            head.AddComponent<MouseLook>().enabled = false;

            var gameCams = Obj("GameCamRig");
            gameCams.AddComponent<MouseLook>().enabled = false;
            // csCamCtrl and MouseLook share the game rig object.
            var camCtrl = gameCams.AddComponent<csCamCtrl>();
            camCtrl.LeftCam = Eye("LeftEye", gameCams.transform, true);
            camCtrl.RightCam = Eye("RightEye", gameCams.transform, true);
            camCtrl.NormalCam = Eye("NormalEye", gameCams.transform, false);
            // The UI rig carries no MouseLook.
            var uiCams = new GameObject("UICamRig").AddComponent<csUICamCtrl>();
            uiCams.LeftCam = Eye("LeftEye", uiCams.transform, true);
            uiCams.RightCam = Eye("RightEye", uiCams.transform, true);
            uiCams.NormalCam = Eye("NormalEye", uiCams.transform, false);
        }
    }
}
