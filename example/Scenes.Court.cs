// The court2 scene and the stage levels added over it. The player's head (VRCamera) stands at
// the origin looking along +z; balls are kicked from five spawn points 30 units ahead and come
// down at the head, where the CameraPos and HeadCollider triggers sit; targets stand 40 to 60
// units ahead.
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>Every sound name the in-game scripts play.</summary>
        static readonly string[] GameSounds =
        {
            "Kick1", "Kick2", "Kick3", "ballHead_1", "ballHead_2", "ballHead_3", "Yeah", "GameOver", "HighScore",
            "BGM", "Beep", "Pause", "GetHit", "HitMetal_1", "HitMetal_2", "HitWood_1", "HitWood_2", "HitWood_3",
            "balloon", "explosion_1", "explosion_2", "UIclick", "start", "star", "fail", "pass", "welldone", "perfect",
            "firework_1", "firework_2", "firework_3", "firework_4", "firework_5", "crack_1", "crack_2", "crack_3",
            "CarStart", "CarEngine", "Explode"
        };

        /// <summary>
        /// An audio controller is added with one clip per GameSounds name, built by Sound, in the
        /// same order.
        /// </summary>
        static xmAudioCtrl Sounds(GameObject go)
        {
            var ctrl = go.AddComponent<xmAudioCtrl>();
            ctrl.audioClips = System.Array.ConvertAll(GameSounds, Sound);
            return ctrl;
        }

        /// <summary>
        /// The object from Obj gets the given tag and a cube BoxCollider with edge length size. The
        /// component T is reused if the object already has one and added otherwise, so T can be
        /// Image, a script, or any other component.
        /// </summary>
        static T Box<T>(string name, Transform parent, float x, float y, float z, float size, string tag = "Untagged", bool trigger = false) where T : Component
        {
            var go = Obj(name, parent, x, y, z);
            go.tag = tag;
            var box = go.AddComponent<BoxCollider>();
            box.size = Vector3.one * size;
            box.isTrigger = trigger;
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>A board whose child "Text" shows a number (ScoreSetter, AimSetter and the like).</summary>
        static T Board<T>(string name, Transform parent) where T : Component
        {
            var board = Add<T>(name, parent);
            Label("Text", board.transform);
            return board;
        }

        static GameObject Ball(string name, Transform prefabs, FootBallMove.BallType type, GameObject explosion)
        {
            // Each ball kind is a prefab under prefabs. All three kinds share the "Football" tag
            // and the same explosion prefab.
            var ball = Obj(name, prefabs);
            ball.tag = "Football";
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<SphereCollider>();
            var move = ball.AddComponent<FootBallMove>();
            move.m_BallType = type;
            move.explosionPrefab = explosion;
            Obj("prop_football_c", ball.transform);
            // The Shadow child follows this ball, and move.shadow points back at it.
            var shadow = Obj("Shadow", ball.transform).AddComponent<SoccerShadow>();
            shadow.ball = ball.transform;
            move.shadow = shadow.gameObject;
            return ball;
        }

        /// <summary>What the court and road games share: the player, the balls, GameManager, the UI and sound.</summary>
        static GameManager Pitch(GameManager.GameType type, Transform prefabs)
        {
            new GameObject("AudioManager").AddComponent<xmAudioManager>();

            // The player and the head
            var player = Obj("Player");
            var head = Obj("VRCamera", player.transform);
            head.AddComponent<Camera>();
            // Setting Host.Head here is what lets the "look" command turn this camera.
            Host.Head = head.transform;
            head.AddComponent<CameraPositionFollow>().m_targetT = player.transform;
            head.AddComponent<CamerUICheck>();
            // Two trigger boxes are centred on the head: an 8-unit CameraPos box and a 3-unit
            // HeadCollider box inside it.
            Box<CameraPos>("CameraPos", head.transform, 0, 0, 0, 8, "Untagged", true);
            Box<HeadCollider>("HeadCollider", head.transform, 0, 0, 0, 3, "Untagged", true);
            // Spawn points, 30 units ahead and 1.4 below the head, so a kick comes down at the head
            var spawn = Obj("Spawn");
            // For i = 1 to 5 this gives x = -20, -10, 0, 10, 20, all at y -1.4 and z 30.
            for (int i = 1; i <= 5; i++) Obj("BallSpawnPoint_" + i, spawn.transform, -20 + 10 * (i - 1), -1.4f, 30);

            // Balls
            var explosion = Obj("Explosion", prefabs);
            // The explosion is a kinematic trigger sphere of radius 8, so it overlaps nearby
            // objects without being pushed by them.
            explosion.AddComponent<Rigidbody>().isKinematic = true;
            var blast = explosion.AddComponent<SphereCollider>();
            blast.radius = 8;
            blast.isTrigger = true;
            explosion.AddComponent<BallExplosion>();

            var manager = new GameObject("GameManager").AddComponent<GameManager>();
            manager.m_GameType = type;
            Sounds(manager.gameObject);
            manager.m_FootBall = Ball("Football", prefabs, FootBallMove.BallType.FootBall, explosion);
            manager.m_BombBall = Ball("BombBall", prefabs, FootBallMove.BallType.BombBall, explosion);
            manager.m_ColorBall = Ball("ColorBall", prefabs, FootBallMove.BallType.ColorBall, explosion);
            manager.VRGameCam = head;
            manager.PlayerT = player.transform;
            manager.SpawnT = spawn.transform;
            // Both arrays have eight slots. Court fills them, and Road leaves them at zero
            // vectors.
            manager.ManPos = new Vector3[8];
            manager.SpawnPos = new Vector3[8];
            manager.thisCamFollow = head.GetComponent<CameraPositionFollow>();
            manager.m_LevelUpParticle = Add<ParticleSystem>("LevelUpParticle");
            manager.scareMenu = Obj("ScareMenu");
            manager.scareFront = Add<Animator>("ScareFront").gameObject;
            manager.scareBack = Add<Animator>("ScareBack").gameObject;
            // Both scare animators start inactive.
            manager.scareFront.SetActive(false);
            manager.scareBack.SetActive(false);


            // In-game UI
            var ui = new GameObject("UIManager").AddComponent<UIManager>();
            ui.scoreP = Add<ScorePanel>("ScorePanel", ui.transform);
            ui.scoreP.ScoreBoard = Board<ScoreSetter>("ScoreBoard", ui.scoreP.transform);
            ui.startP = Add<StartPanel>("StartPanel", ui.transform);
            Board<LevelTextPanel>("LevelText", ui.transform);
            var interact = Add<InteractablePanel>("InteractablePanel", ui.transform);
            Add<Image>("Fill", interact.transform);
            Add<Image>("Cricle", interact.transform);
            Sounds(interact.gameObject);
            var chancePanel = Add<ChancePanel>("ChancePanel", ui.transform);
            chancePanel.ChanceBoard = Board<ChancesSetter>("ChanceBoard", chancePanel.transform);
            var levelPanel = Add<LevelPanel>("LevelPanel", ui.transform);
            levelPanel.LevelBoard = Board<LevelSetter>("LevelBoard", levelPanel.transform);
            var aimPanel = Add<AimPanel>("AimPanel", ui.transform);
            aimPanel.AimBoard = Board<AimSetter>("AimBoard", aimPanel.transform);
            // BlackBack starts fully transparent, with alpha 0.
            Add<Image>("BlackBack", ui.transform).color = new Color(0, 0, 0, 0);
            ui.TutorialObj = Add<CanvasGroup>("Tutorial", ui.transform);
            // The start target, hit with a ball, and the gaze buttons that ride with the player on the "UI" layer
            ui.Btn_Play = Box<ObjectUI>("Play", null, -25, 15, 60, 12).gameObject;
            ui.Btn_GameName = Obj("GameName", null, 0, 40, 60);
            ui.Board_BestScore = Obj("Board_BestScore");
            ui.Btn_Level = Obj("Btn_Level", ui.transform);
            // Pause and Continue share the spot (-8, -6, 34), and Back sits at x 8. Because they
            // are parented to the player, they move with it.
            ui.Btn_Pause = Box<Image>("BtnPause", player.transform, -8, -6, 34, 4).gameObject;
            ui.Btn_Continue = Box<Image>("BtnContinue", player.transform, -8, -6, 34, 4).gameObject;
            ui.Btn_GoBack = Box<Image>("BtnBack", player.transform, 8, -6, 34, 4).gameObject;
            // RayUI is a flat 80 by 60 collider at z 35, one unit behind the buttons.
            var rayUI = Box<Image>("RayUI", player.transform, 0, 0, 35, 1, "RayUI").gameObject;
            rayUI.GetComponent<BoxCollider>().size = new Vector3(80, 60, 1);
            foreach (var onUI in new[] { ui.Btn_Pause, ui.Btn_Continue, ui.Btn_GoBack, rayUI }) onUI.layer = LayerMask.NameToLayer("UI");
            // These four start inactive. Btn_Level is hidden but is not put on the UI layer.
            foreach (var hidden in new[] { ui.Btn_Pause, ui.Btn_Level, ui.Btn_Continue, ui.Btn_GoBack }) hidden.SetActive(false);

            var tracker = new GameObject("BoardPosTracker").AddComponent<BoardPosTracker>();
            tracker.ScoreTrans = Obj("ScoreTrans", tracker.transform).transform;
            tracker.AimTrans = Obj("AimTrans", tracker.transform).transform;
            // The right-side score and aim positions mirror each other at x 30 and x -30, both at
            // z 60.
            tracker.RightScorePos = Obj("RightScorePos", tracker.transform, 30, 0, 60).transform;
            tracker.RightAimPos = Obj("RightAimPos", tracker.transform, -30, 0, 60).transform;
            tracker.ScoreScaler = Obj("ScoreScaler", tracker.transform).transform;
            tracker.AimScaler = Obj("AimScaler", tracker.transform).transform;

            Sounds(new GameObject("BGMPlayer")).gameObject.AddComponent<BGMPlayer>();
            var cover = new GameObject("Cover");
            // The Cover script's cover field is set to the SpriteRenderer on its own object.
            cover.AddComponent<Cover>().cover = cover.AddComponent<SpriteRenderer>();

            var scores = new GameObject("AddScoreManager").AddComponent<AddScoreManager>();
            // Each popup is a prefab "add_n" under prefabs, carrying AddScore and a "+n" text.
            // This is done for n = 5, 10, 20, 30, 40, 50 and 100.
            GameObject Popup(int n)
            {
                var popup = Obj("add_" + n, prefabs);
                popup.AddComponent<AddScore>();
                Label("Text", popup.transform, "+" + n);
                return popup;
            }
            scores.add_5 = Popup(5);
            scores.add_10 = Popup(10);
            scores.add_20 = Popup(20);
            scores.add_30 = Popup(30);
            scores.add_40 = Popup(40);
            scores.add_50 = Popup(50);
            scores.add_100 = Popup(100);
            return manager;
        }

        /// <summary>A target that a ball knocks: a score text and a particle that shows when it explodes.</summary>
        static ShootTarget Target(string name, Transform prefabs, ShootTarget.TargetType type, string tag, bool trigger)
        {
            // The target is a 6-unit box. Its kinematic rigidbody keeps it in place while it still
            // takes part in collisions.
            var target = Box<ShootTarget>(name, prefabs, 0, 0, 0, 6, tag, trigger);
            target.m_TargetType = type;
            target.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            Sounds(target.gameObject);
            Label("Text", target.transform);
            // The particle child starts inactive.
            Add<ParticleSystem>("Particle", target.transform).gameObject.SetActive(false);
            return target;
        }

        /// <summary>court2: the stage levels' base and the court game's start screen and boards.</summary>
        static void Court()
        {
            var prefabs = Holder("Prefabs");
            // Pitch has to run first, since the code below reads the UIManager it creates.
            var manager = Pitch(GameManager.GameType.CourtGame, prefabs);
            // The scene's GameLevel: the first level the game starts is shown as Level:1.
            manager.GameLevel = -1;
            // All eight ManPos and SpawnPos entries get the same point, (0, 5, 260).
            for (int i = 0; i < 8; i++) manager.ManPos[i] = manager.SpawnPos[i] = new Vector3(0, 5, 260);
            // Board and Bucket are both tagged "Board" and use solid, non-trigger colliders.
            manager.m_Borad = Target("Board", prefabs, ShootTarget.TargetType.Target, "Board", false).gameObject;
            manager.m_Bucket = Target("Bucket", prefabs, ShootTarget.TargetType.Bucket, "Board", false).gameObject;
            // The net is a wall 80 wide and 30 high at z 80.
            Box<NetCollider>("Net", null, 0, 5, 80, 1).GetComponent<BoxCollider>().size = new Vector3(80, 30, 4);

            // The menu boxes stand in a row at y 15, z 60: CourtGame at x -45, Play at -25,
            // BestScore at 25 and RoadWar at 45.
            Box<ObjectUI>("BestScore", null, 25, 15, 60, 12).m_UIType = ObjectUI.UIType.BestScore;
            Box<ObjectUI>("CourtGame", null, -45, 15, 60, 12).m_UIType = ObjectUI.UIType.CourtGame;
            Box<ObjectUI>("RoadWar", null, 45, 15, 60, 12).m_UIType = ObjectUI.UIType.RoadWar;
            // This finds the UIManager that Pitch created above.
            var ui = Object.FindObjectOfType<UIManager>();
            // BestScoreWords sits under Board_BestScore at (20, 40, 60).
            ui.m_BestScoreWords = Add<BestScoreWords>("BestScoreWords", ui.Board_BestScore.transform, 20, 40, 60);
            Label("BestScoreText", ui.m_BestScoreWords.transform);
        }

        /// <summary>The stage levels' pause (UICamera with PausePanel), on court2's head.</summary>
        static void StagePause()
        {
            // The head is found by name, so court2's Pitch must already have built VRCamera. That
            // holds for a level loaded over court2 and for Endless, which calls Court first.
            var head = GameObject.Find("VRCamera").transform;
            Obj("GameEndPanel", head);
            var uiCam = Obj("UICamera", head).AddComponent<UICameraManager>();
            Add<Image>("fadeAway", uiCam.transform);
            uiCam.screen = Obj("Screen", uiCam.transform).transform;
            uiCam.target = Add<Image>("Target", uiCam.transform, 0, 0, 1).gameObject;
            var pause = Obj("PausePanel", null, 0, 0, 30);
            uiCam.pausePanel = pause;
            // The panel's collider is 40 by 30, tagged UIPanel, and sits at z 30 in front of the
            // head.
            Box<Image>("UIPanel", pause.transform, 0, 0, 0, 1, "UIPanel").GetComponent<BoxCollider>().size = new Vector3(40, 30, 1);
            string[] buttons = { "Resume", "Restart", "MainMenu" };
            for (int i = 0; i < 3; i++)
            {
                // The buttons go at x -10, 0 and 10, and z -1 places them one unit nearer the
                // player than the panel.
                var button = Box<Image>(buttons[i], pause.transform, -10 + 10 * i, -8, -1, 4, "UIButton");
                Add<Image>("active", button.transform);
                // Resume, Restart and MainMenu map to the UIButtonType values 1, 2 and 3.
                button.gameObject.AddComponent<UIButton>().buttonType = (UIButton.UIButtonType)(i + 1);
            }
        }

        /// <summary>A stage level, added over court2: one of each target; level 0 keeps the endless mode's score.</summary>
        static GameManger_garnodex Level(int level)
        {
            StagePause();
            var manager = new GameObject("GameManger_garnodex").AddComponent<GameManger_garnodex>();
            Sounds(manager.gameObject);
            // The manager's level is the number passed in. Endless passes 0.
            manager.level = level;

            // The canvas at (0, 20, 70) holds ten text labels and six star objects.
            var canvas = Obj("screenCanvas", null, 0, 20, 70);
            foreach (var text in new[] { "L1", "L2", "L3", "L4", "R1", "R2", "R3", "R4", "ball", "rating" }) Label(text, canvas.transform);
            foreach (var star in new[] { "star_3_0", "star_3_1", "star_2_0", "star_2_1", "star_1_0", "star_1_1" }) Obj(star, canvas.transform);
            manager.fireWork_1 = Obj("fireWork_1");
            manager.fireWork_2 = Obj("fireWork_2");
            manager.fireWork_3 = Obj("fireWork_3");

            var targets = Obj("Targets").transform;
            // The target is a 6-unit box inside an Animator root at (-15, 0, 50), and its root
            // field points at that parent animator.
            var ground = Box<GroundTarget>("GroundTarget", Add<Animator>("GroundTargetRoot", targets, -15, 0, 50).transform, 0, 0, 0, 6, "Target");
            ground.root = ground.transform.parent.GetComponent<Animator>();
            ground.score = 10;
            ground.gap = 3;
            // The floating target repeats this setup with its own root at (-5, 8, 50) and a score
            // of 20.
            var floating = Box<FloatingTarget>("FloatingTarget", Add<Animator>("FloatingTargetRoot", targets, -5, 8, 50).transform, 0, 0, 0, 6, "Target");
            floating.root = floating.transform.parent.GetComponent<Animator>();
            floating.score = 20;
            floating.gap = 3;
            // The balloon is a 4-unit box tagged "balloon" at (5, 5, 45). Its burst object is
            // placed under its own holder.
            var balloon = Box<Balloon>("Balloon", targets, 5, 5, 45, 4, "balloon");
            balloon.score = 30;
            balloon.destroyTime = 120;
            balloon.hoverTime = 100;
            balloon.speed = 0.1f;
            balloon.explosionPrefab = Obj("BalloonBurst", Holder("TargetPrefabs"));
            var bottle = Box<Bottle>("Bottle", targets, 15, 0, 45, 3, "bottle");
            // The bottle gets a rigidbody with gravity switched off.
            bottle.gameObject.AddComponent<Rigidbody>().useGravity = false;
            bottle.score = 40;

            var keeperRoot = Add<Animator>("GoalKeeperRoot", targets, 10, 5, 60);
            // The goal keeper is an 8-unit box tagged "GKBoard" inside its own animator root at
            // (10, 5, 60).
            var keeper = Box<GoalKeeper>("GoalKeeper", keeperRoot.transform, 0, 0, 0, 8, "GKBoard");
            keeper.root = keeperRoot;
            keeper.score = 50;
            keeper.board = Obj("Board", keeper.transform);
            keeper.centerPosition = Obj("Center", keeper.transform).transform;
            keeper.gkFragments = new GKFragment[6];
            for (int i = 0; i < 6; i++)
            {
                // The six fragments are spaced one unit apart, from x -2 to 3, relative to the
                // keeper, each with a gravity-free rigidbody.
                var fragment = Obj("GKFragment_" + i, keeper.transform, -2 + i, 0, 0);
                fragment.AddComponent<Rigidbody>().useGravity = false;
                keeper.gkFragments[i] = fragment.AddComponent<GKFragment>();
                keeper.gkFragments[i].fragment_1 = fragment.transform;
            }

            Box<Obstacle>("Obstacle", targets, -20, 5, 55, 4, "Target").score = 5;
            Box<StaticTarget>("StaticTarget", targets, 20, 5, 55, 6, "StaticTarget").score = 100;

            var shelf = Obj("Shelf", targets, -20, 15, 45).AddComponent<Shelf>();
            shelf.score = 30;
            // The shelf's front and back triggers sit at z -1 and z 4 relative to it, and each is
            // given a reference to the shelf.
            Box<ShelfTriggerFront>("ShelfTriggerFront", shelf.transform, 0, 0, -1, 4, "Untagged", true).shelf = shelf;
            Box<ShelfTriggerBack>("ShelfTriggerBack", shelf.transform, 0, 0, 4, 4, "Untagged", true).shelf = shelf;
            var tyre = Obj("Tyre", targets, -10, 15, 40);
            // The tyre's triggers use the same offsets as the shelf's, but no reference to the
            // tyre is set.
            Box<TyreTriggerFront>("TyreTriggerFront", tyre.transform, 0, 0, -1, 4, "Untagged", true);
            Box<TyreTriggerBack>("TyreTriggerBack", tyre.transform, 0, 0, 4, 4, "Untagged", true);

            // The shifter is set to move 5 units left over a time of 2, using the ShifterPoint
            // child.
            var shifter = Obj("Shifter", targets, 10, 10, 50).AddComponent<Shifter>();
            shifter.distance = 5;
            shifter.time = 2;
            shifter.direction = Shifter.shifterDirection.left;
            shifter.point = Obj("ShifterPoint", shifter.transform).transform;
            Obj("Rotator", targets, -10, 10, 50).AddComponent<rotate>();
            return manager;
        }

        /// <summary>The road game: an enemy car with bomb mount points on a road that moves past the player.</summary>
        static void Road()
        {
            var prefabs = Holder("Prefabs");
            var manager = Pitch(GameManager.GameType.RoadGame, prefabs);
            // The scene's GameLevel: the first road level's aim is the car's 2000 HP.
            manager.GameLevel = 5;
            var player = manager.PlayerT;
            player.gameObject.AddComponent<PlayerMoving>();
            // The player's car is a 2-unit box tagged "Player" under the player, kept kinematic.
            var playerCar = Box<jwCarMoving>("PlayerCar", player, 0, 0, 0, 2, "Player");
            playerCar.m_CType = jwCarMoving.CarType.Player;
            playerCar.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            Sounds(playerCar.gameObject);
            manager.CarPlayer = playerCar;

            // The enemy car prefab starts at (-300, 0, 40), tagged "Enemy", with a kinematic
            // rigidbody and gravity off.
            var car = Obj("EnemyCar", prefabs, -300, 0, 40);
            car.tag = "Enemy";
            var body = car.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;
            Sounds(car);
            car.AddComponent<jwCarManager>();
            car.AddComponent<jwCarMoving>().m_CType = jwCarMoving.CarType.Enemy;
            var wheels = car.AddComponent<csCarRunning>();
            // The front wheels are at x -3 and the rear wheels at x 3. The left and right wheels
            // sit at z -2 and z 2.
            wheels.LFT = Obj("WheelLF", car.transform, -3, -1, -2).transform;
            wheels.LRT = Obj("WheelLR", car.transform, 3, -1, -2).transform;
            wheels.RFT = Obj("WheelRF", car.transform, -3, -1, 2).transform;
            wheels.RRT = Obj("WheelRR", car.transform, 3, -1, 2).transform;
            string[] parts = { "CarPartFrame", "CarPartBox", "CarPartTurret", "CarPartMainBody" };
            // Four parts are stacked at heights 0 to 3. Each has three mounts at x -3, 0 and 3, so
            // the car carries 12 bomb mount points in all.
            for (int p = 0; p < parts.Length; p++)
            {
                var part = Obj(parts[p], car.transform, 0, p, 0).AddComponent<CarPart>();
                part.gameObject.AddComponent<jwPartMoving>();
                part.BombPos = new Transform[3];
                for (int m = 0; m < 3; m++) part.BombPos[m] = Obj("Mount_" + (m + 1), part.transform, -3 + 3 * m, 1, -2).transform;
            }
            manager.m_EnemyCar = car;
            // The Exploder is a trigger target of the Bomb type, tagged "Target".
            manager.m_Exploder = Target("Exploder", prefabs, ShootTarget.TargetType.Bomb, "Target", true).gameObject;

            var road = new GameObject("Road").AddComponent<jwRoadMoving>();
            // Each segment is 3674 long, and the second starts 3674 units further along x.
            var first = Box<RoadMover>("RoadSegment_1", road.transform, 0, -3, 40, 1, "Untagged", true);
            var second = Box<RoadMover>("RoadSegment_2", road.transform, 3674, -3, 40, 1, "Untagged", true);
            first.GetComponent<BoxCollider>().size = second.GetComponent<BoxCollider>().size = new Vector3(3674, 10, 200);
            // Each segment names the other as its next, which closes a two-segment loop.
            first.NextRoad = second.transform;
            second.NextRoad = first.transform;
            manager.RoadM = road;
            new GameObject("RoadSurface").AddComponent<csRoadMoving>().m_Mat = new Material();
        }

        /// <summary>The endless mode: court2, the level-0 score keeper and its eight stage items.</summary>
        static void Endless()
        {
            // Court must run first, so that Level's StagePause finds VRCamera and the level sits
            // over court2.
            Court();
            var score = Level(0);
            var endless = new GameObject("EndlessGameManager").AddComponent<EndlessGameManager>();
            endless.fireWork_1 = score.fireWork_1;
            endless.fireWork_2 = score.fireWork_2;
            endless.fireWork_3 = score.fireWork_3;
            // The items array is filled at indexes 0 to 7, so it needs at least eight slots. Each
            // item is a "Stage_n" child of the endless manager.
            for (int i = 0; i < 8; i++) endless.items[i] = Obj("Stage_" + (i + 1), endless.transform);
        }
    }
}
