/*
 * Runs one round of a ball-shooting game, in either a court mode with target boards or a road mode
 * with bomb targets on an enemy car. Awake attaches the manager to the active camera, finds the
 * five spawn points and, for the road mode, creates the first car. StartBallGame starts
 * StarterLevel, which fades to black, raises GameLevel and builds the first wave through
 * BoardInit. Each kick calls BallInit, which spends a ball and launches it toward the camera.
 * EndAndShoot then fires that ball, and AddScore either builds a new wave or, once the level's
 * target score is reached, runs NextLevel. GameLevel, BallNum, levelWaves and the Boards list are
 * shared across all of these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameManager : MonoBehaviour 
{


	/// <summary>
	/// Count Escape down and up events within one possible tap sequence. Both are reset to zero
	/// when an action is sent.
	/// </summary>
	private int downCount;
	private int upCount;

	/// <summary>
	/// Set after a long press so that the frames where the key is still held are ignored until it
	/// is released.
	/// </summary>
	private bool waitForUp;

    enum eBackButtonAction 
    {
        NONE,
        DOUBLE_TAP,
        SHORT_PRESS,
        LONG_PRESS
    }

    public enum GameType 
    {
        CourtGame,
        RoadGame
    }
    /// <summary>
    /// Chooses between board targets (CourtGame) and car-mounted exploders (RoadGame) in Awake,
    /// BoardInit, InitPlayer, AddScore, NextLevel and GameOverText.
    /// </summary>
    public GameType m_GameType;

	public GameObject m_FootBall;
	public GameObject m_BaskeBall;
    public GameObject m_BombBall;
    public GameObject m_ColorBall;
	public GameObject m_Borad;
	public GameObject m_Bucket;

    public GameObject m_Mine;

    public GameObject m_Exploder;

    public GameObject m_EnemyCar;

	public Camera GameCam;

    public GameObject VRGameCam;

    public GameObject NRGameCam;

	public int PlayerScore;

    public Transform PlayerT;

    public Transform SpawnT;

    /// <summary>
    /// The ball from the most recent kick, and the key under which its FootBallMove is stored in
    /// nowBallMan.
    /// </summary>
    GameObject nowBallO;

    /// <summary>
    /// Assigned in Awake, so the last GameManager to wake is the one other objects reach.
    /// </summary>
    public static GameManager Instance;

    /// <summary>
    /// Points 5 units ahead of the manager at the start of a swipe (StartPos) and at the shot
    /// (EndPos). Their distance becomes the shot power.
    /// </summary>
    Vector3 StartPos;
    Vector3 EndPos;

    private string m_BallSpawnPointObjName_1 = "BallSpawnPoint_1";
	private string m_BallSpawnPointObjName_2 = "BallSpawnPoint_2";
	private string m_BallSpawnPointObjName_3 = "BallSpawnPoint_3";
	private string m_BallSpawnPointObjName_4 = "BallSpawnPoint_4";
	private string m_BallSpawnPointObjName_5 = "BallSpawnPoint_5";

	private Transform m_BallSpawnPointT_1;
	private Transform m_BallSpawnPointT_2;
	private Transform m_BallSpawnPointT_3;
	private Transform m_BallSpawnPointT_4;
	private Transform m_BallSpawnPointT_5;

	/// <summary>
	/// Balls left to kick. BallInit spends one per kick only after the game has started.
	/// HitAndAddABall and NextLevel add to it.
	/// </summary>
	public int BallNum = 30;

	/// <summary>
	/// Indexes m_AimScores, ManPos and SpawnPos, and picks the layout in BoardInit. StarterLevel
	/// and NextLevel each raise it by one.
	/// </summary>
	public int GameLevel = 1;

    /// <summary>
    /// Every target spawned by the current wave. BoardInit destroys them before building the next
    /// wave.
    /// </summary>
    List<GameObject> Boards = new List<GameObject> ();

    /// <summary>
    /// Player and ball spawner positions for each level, indexed by GameLevel in StarterLevel. Each
    /// array needs an entry for every level reached.
    /// </summary>
    public Vector3[] ManPos;
    public Vector3[] SpawnPos;

    /// <summary>
    /// Maps each kicked ball to its FootBallMove. EndAndShoot looks the ball up here, so a ball
    /// must have been spawned by BallInit before it can be shot.
    /// </summary>
    Dictionary<GameObject, FootBallMove> nowBallMan = new Dictionary<GameObject, FootBallMove>();

    /// <summary>
    /// Delay in seconds before AddScore's Invoke of BoardInit builds the next wave.
    /// </summary>
    float m_BallInitInterval = 1f;

    public Vector2[] StartForce;

    public jwCarMoving CarPlayer;

    public jwCarManager CarEnemy;


    public jwRoadMoving RoadM;

    public float CarMoveSpeed = 5f;

    public float CarWheelSpeed = -500f;

    public static float AudioVolume = 1f;

    public xmAudioCtrl m_audioCtrl;

    /// <summary>
    /// Total score needed to finish each level, indexed by GameLevel 0 to 6. AddScore turns the
    /// score between two entries into a 0 to 1 progress value.
    /// </summary>
    int [] m_AimScores = new int[] {200, 450, 700, 1000, 1350, 1700, 2000};

    public GameObject scareMenu;
    public GameObject scareFront;
    public GameObject scareBack;

    Animator m_FrontScare;
    Animator m_BackScare;

    public int ballType = 1;

    /// <summary>
    /// Counts BoardInit calls in the court mode since the last reset in NextLevel. BoardInit uses
    /// it to decide when a bucket appears.
    /// </summary>
    int levelWaves;

    /// <summary>
    /// Static, so the choice between the VR camera and the normal camera is kept across scene loads
    /// and read in Awake.
    /// </summary>
    public static bool IsVRMode = true;

    bool GameIsStart = false;

    public CameraPositionFollow thisCamFollow;

    public ParticleSystem m_LevelUpParticle;

    Coroutine StartBall;

    bool tutorialIsShown;

    /// <summary>
    /// True while StarterLevel's fade is running. BallInit refuses to spawn balls during it.
    /// </summary>
    bool IsInBlack;

    Transform m_BallSpawnPointT;

    bool GameIsPaused;

    /// <summary>
    /// Cleared by BallLocker and BallLocker4 and set again when they finish, limiting how often
    /// BallInit can spawn a ball.
    /// </summary>
    bool CanInitBall = true;

    /// <summary>
    /// Windows in seconds, measured from the first Escape down, that HandleBackButtonState uses to
    /// tell a double tap, a short press and a long press apart.
    /// </summary>
    private float doubleTapDelay = 0.25f;
    private float shortPressDelay = 0.25f;
    private float longPressDelay = 0.75f;

    /// <summary>
    /// A value of -1 means no press sequence is being timed.
    /// </summary>
    private float initialDownTime = -1f;

    /// <summary>
    /// Seconds left before the get-ball tutorial appears. ShowHintTimer counts it down and BallInit
    /// resets it to 15.
    /// </summary>
    float HintShowTimer = 15f;

    #region UnityFunc

    void Awake()
    {

        // Points the static Instance at this component.
        Instance = this;
        GameIsStart = false;
        m_audioCtrl = this.GetComponent<xmAudioCtrl>();

        // The handler is added to a static event, so OnDestroy must remove it again.
        OVRTouchpad.Create();
        OVRTouchpad.TouchHandler += HandleTouchHandler;

        // Parenting the manager to the camera at local zero makes transform.forward follow the
        // view. StartRec and EndAndShoot depend on that.
        if (IsVRMode)
        {
            GameCam = VRGameCam.GetComponent<Camera>();
            this.transform.parent = VRGameCam.transform;
            this.transform.localPosition = Vector3.zero;
        }
        else
        {
            GameCam = NRGameCam.GetComponent<Camera>();
            this.transform.parent = GameCam.transform;
            this.transform.localPosition = Vector3.zero;
        }

        // GameObject.Find only returns active objects with exactly these names. Each of the five
        // spawn points must exist in the scene.
        m_BallSpawnPointT_1 = GameObject.Find (m_BallSpawnPointObjName_1).transform;
		m_BallSpawnPointT_2 = GameObject.Find (m_BallSpawnPointObjName_2).transform;
		m_BallSpawnPointT_3 = GameObject.Find (m_BallSpawnPointObjName_3).transform;
		m_BallSpawnPointT_4 = GameObject.Find (m_BallSpawnPointObjName_4).transform;
		m_BallSpawnPointT_5 = GameObject.Find (m_BallSpawnPointObjName_5).transform;

        // Sets gravity for the whole physics scene, so every rigidbody falls at 50 units per
        // second squared.
        Physics.gravity = new Vector3(0, -50.0F, 0);

        // In the road mode the enemy car is created here, so CarEnemy already exists when
        // RoadChasingStart and BoardInit use it.
        if (m_GameType.Equals(GameType.RoadGame)) 
        {
            InitCar(1);
        }

        m_LevelUpParticle.gameObject.SetActive(false);
    }
    #endregion

    void OnDestroy()
    {
        OVRTouchpad.TouchHandler -= HandleTouchHandler;
    }

    void HandleTouchHandler(object sender, System.EventArgs e)
    {
        // Only single taps are handled. Random.Range(1, 6) on ints gives a spawn point from 1 to
        // 5.
        OVRTouchpad.TouchArgs touchArgs = (OVRTouchpad.TouchArgs)e;

        switch (touchArgs.TouchType)
        {
            case OVRTouchpad.TouchEvent.SingleTap:
                // Stage and endless levels kick their own scheduled balls.
                if (GameManger_garnodex.m_Instance == null) BallInit(Random.Range(1, 6), ballType);
                break;
        }
    }

    void InitCar(int carType) 
    {
        // Creates the enemy car at the prefab's own pose. Later calls replace CarEnemy, so the
        // manager only tracks the newest car.
        GameObject EnemyCarO = Instantiate(m_EnemyCar, m_EnemyCar.transform.position, m_EnemyCar.transform.rotation) as GameObject;
        CarEnemy = EnemyCarO.GetComponent<jwCarManager>();
        CarEnemy.InitCar(carType);
    }

    void InitMoreCar(int carType)
    {
        // Spawns the car at x = -999 while keeping the prefab's y and z. CarEnemy now points at
        // this new car.
        GameObject EnemyCarO = Instantiate(m_EnemyCar, new Vector3(-999, m_EnemyCar.transform.position.y, m_EnemyCar.transform.position.z), m_EnemyCar.transform.rotation) as GameObject;
        CarEnemy = EnemyCarO.GetComponent<jwCarManager>();
        CarEnemy.InitCar(carType);
    }

    IEnumerator Start()
    {
        // Shows the starting ball count and makes the first tutorial hint appear after 3 seconds
        // instead of 15.
        UIManager.Instance.chanceP.SetChance(BallNum);

        HintShowTimer = 3f;
        StartCoroutine(ShowHintTimer());
        yield return new WaitForSeconds(3);
    }

    IEnumerator ShowHintTimer() 
    {
        // Counts down only while the tutorial is hidden. Once it is shown, the timer stays put
        // until BallInit hides it again.
        while (HintShowTimer > 0)
        {
            if (!tutorialIsShown) 
            {
                HintShowTimer -= Time.deltaTime;
            }

            yield return null;
        }

        HintShowTimer = 15f;

        UIManager.Instance.ShowGetBallTutorial();
        tutorialIsShown = true;
        // Starts itself again with 15 seconds, so a single chain of timers runs until
        // StopAllCoroutines ends it.
        StartCoroutine(ShowHintTimer());
    }

    public void StartBallGame() 
    {
        GameIsStart = true;
        InitPlayer();
    }

    public void InitPlayer()
    {
        // StarterLevel and UIStart run side by side. In the road mode the car chase starts at the
        // same moment.
        StartCoroutine(StarterLevel());
        StartCoroutine(UIStart());

        if (m_GameType == GameType.RoadGame) 
        {
            RoadGameStart();
        }
    }

    public void RoadGameStart() 
    {
        StartCoroutine(RoadChasingStart());
    }

    public void NewCarComing() 
    {
        StartCoroutine(RoadChasingNewCar());
    }

    /// <summary>
    /// Same engine, speed and wheel steps as RoadChasingStart, but with a 3 second wait. It leaves
    /// the road alone because it is already moving.
    /// </summary>
    IEnumerator RoadChasingNewCar()
    {

        CarEnemy.m_CarMoving.StartEngine();

        yield return new WaitForSeconds(1);

        CarEnemy.m_CarMoving.SetSpeed(CarMoveSpeed);

        CarEnemy.m_CarWheel.StartCar(CarWheelSpeed);

        yield return new WaitForSeconds(3);

        CarEnemy.m_CarMoving.ToGameMode();

    }

    /// <summary>
    /// Order matters: engine first, then speed and wheels one second later, then game mode 1.2
    /// seconds after that, and only then the road starts scrolling.
    /// </summary>
    IEnumerator RoadChasingStart()
    {

        CarEnemy.m_CarMoving.StartEngine();

        yield return new WaitForSeconds(1);

        CarEnemy.m_CarMoving.SetSpeed(CarMoveSpeed);

        CarEnemy.m_CarWheel.StartCar(CarWheelSpeed);

        yield return new WaitForSeconds(1.2f);

        CarEnemy.m_CarMoving.ToGameMode();

        RoadM.StartMoving(CarMoveSpeed);

    }

    IEnumerator UIStart()
    {
		yield return new WaitForSeconds (3);
		// Sets only the displayed count to 30. BallNum itself is unchanged.
		UIManager.Instance.chanceP.SetChance(30);

    }

	/// <summary>
	/// Started when the last ball is kicked. After 5 seconds it ends the game only if BallNum is
	/// still zero or below, so balls won in the meantime keep the round going.
	/// </summary>
	IEnumerator CheckEnd()
	{
		yield return new WaitForSeconds (5);

		if (BallNum <= 0) 
		{
			GameOver ();
		}
	}

	public void GameOver()
	{
        // Keeps the highest score under the PlayerPrefs key "Best".
        if (PlayerScore > PlayerPrefs.GetInt("Best", 0)) 
        {
            PlayerPrefs.SetInt("Best", PlayerScore);
        }
			
        UIManager.Instance.EndGame();
        CamerUICheck.instance.BreakRay = true;

        StartCoroutine (GameOverText ());
    }

	IEnumerator GameOverText()
	{
        BGMPlayer.instance.m_audioCtrl.StopSound("BGM");
		UIManager.Instance.GotoBlack ();
        // 2000 is also the last entry of m_AimScores, so finishing every level's target gives the
        // high score message.
        if (PlayerScore < 2000)
        {
            m_audioCtrl.PlaySound("GameOver");
            UIManager.Instance.leveltextP.SetLevelText("Game Over\n Score: " + PlayerScore.ToString());
        }
        else
        {
            m_audioCtrl.PlaySound("HighScore");
            UIManager.Instance.leveltextP.SetLevelText("High Score!\n Score: " + PlayerScore.ToString());
        }
        // Resets the score and level before the 4 second wait, then reloads build scene 1 for the
        // court mode or 2 for the road mode.
        PlayerScore = 0;
        GameLevel = 0;
        yield return new WaitForSeconds(4);
		if (m_GameType.Equals (GameType.CourtGame)) 
		{
			SceneManager.LoadScene (1);
		} 
		else 
		{
			SceneManager.LoadScene (2);
		}
    }

    void Update()
    {
        // The back button handler uses realtimeSinceStartup, so it keeps working while
        // Time.timeScale is 0 during a pause.
        eBackButtonAction action = HandleBackButtonState();

        switch (action)
        {
            case eBackButtonAction.NONE:
                break;
            case eBackButtonAction.DOUBLE_TAP:
                break;
            case eBackButtonAction.SHORT_PRESS:

                // Before the game starts a short press opens the platform's quit dialog.
                // Afterwards it toggles pause.
                if (GameIsStart)
                {
                    if (!GameIsPaused)
                    {
                        PauseGame();
                    }
                    else
                    {
                        ContinueGame();
                    }


                }
                else
                {
                    OVRManager.PlatformUIConfirmQuit();
                }

                break;

            case eBackButtonAction.LONG_PRESS:
                OVRManager.PlatformUIGlobalMenu();//Just do the default behaviour, which also handles things like quit popup
                break;
        }
    }

    private eBackButtonAction ResetAndSendAction(eBackButtonAction action)
    {
        // Clears the whole sequence state so the next Escape down starts a fresh sequence.
        downCount = 0;
        upCount = 0;
        initialDownTime = -1;
        waitForUp = false;
        if (action == eBackButtonAction.LONG_PRESS)
            waitForUp = true;//Long press sometimes manifests first as a single press, so we need to filter this out
        return action;
    }

    private eBackButtonAction HandleBackButtonState()
    {
        //UnityEngine.Input.GetKey and UnityEngine.Input.GetKeyDown are not guaranteed to update in opposite frames (I've observed both updating in the same frame), so track whether they happen in opposite frames
        //unreliable. Keep track of how many down events vs. how many up events have occured.

        if (waitForUp)
        {
            // Swallows every frame in which Escape is still down or held. Only the first frame
            // with the key up clears waitForUp.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKey(KeyCode.Escape))
            {
                return eBackButtonAction.NONE;
            }
            else
            {
                waitForUp = false;
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            downCount++;
            if (downCount == 1)//this is the first down in a possible series of down/up events
            {
                initialDownTime = Time.realtimeSinceStartup;
            }
        }

        else if (downCount > 0)//if it's zero, we're not tracking a possible series of down/up events
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                if (downCount <= upCount)
                    downCount++;//this is an intermediate down (in a sequence of multiple downs while the key is being held)
                // A long press fires as soon as the key has been held past 0.75 seconds, before it
                // is released.
                float downTime = Time.realtimeSinceStartup - initialDownTime;
                if (downTime > longPressDelay)
                {
                    return ResetAndSendAction(eBackButtonAction.LONG_PRESS);
                }
            }
            else //up or no event
            {
                bool isTrackingSequentialPresses = initialDownTime >= 0;
                if (isTrackingSequentialPresses)
                {
                    if (upCount < downCount)
                        upCount++;//this is an up

                    float upTime = Time.realtimeSinceStartup - initialDownTime;
                    // Example: two down and up pairs, both finished within 0.25 seconds of the
                    // first down, give DOUBLE_TAP.
                    if (upTime < doubleTapDelay)
                    {
                        if (downCount == 2 && upCount == 2)
                        {
                            return ResetAndSendAction(eBackButtonAction.DOUBLE_TAP);
                        }
                        //no single tap event can occur before this threshold
                    }
                    else if (upTime > shortPressDelay)
                    {
                        // Example: one down and up pair whose release is seen later than 0.25
                        // seconds after the down gives SHORT_PRESS.
                        if (downCount == 1 && upCount == 1)
                        {
                            return ResetAndSendAction(eBackButtonAction.SHORT_PRESS);
                        }
                        //at this point, sequential tap events are no longer possible
                    }
                    else if (upTime < longPressDelay)
                    {
                        //no long press can occur before this threshold; HOWEVER, evidence suggests that Unity does NOT always send the intermediate tap concurrently
                        //  to help mitigate against this, we need the LONG PRESS branch that suppresses repeat long presses
                        //  if we've gotten a long event, the user has to release the button and wait one frame before a new up/down pair will get accepted as a tap sequence

                        return ResetAndSendAction(eBackButtonAction.NONE);
                    }

                }
            }
        }

        return eBackButtonAction.NONE;
    }

    /// <summary>
    /// Replaces the current wave of targets with a new one. In the court mode, slots are numbered 1
    /// to 8: 1–4 form the lower row and 5–8 the upper row, and each is placed by the formula below.
    /// In the road mode, three exploders are attached to the enemy car.
    /// </summary>
    public void BoardInit()
	{
        int TargetNum = 0;

        // Targets may already be destroyed, which is why null entries are skipped.
        foreach (GameObject G_Board in Boards) 
		{
			if (G_Board != null) 
			{
				Destroy (G_Board);
			}
		}

		Boards.Clear ();

		UIManager.Instance.chanceP.SetChance(BallNum);
        
        switch (m_GameType) 
		{
		case GameType.CourtGame:

            // Counts this wave for the bucket rules further down.
            levelWaves++;

            // Collects distinct slot numbers. Only the first TargetNum entries get boards.
            List<int> OutX = new List<int>();

            int SecTarget = 0;

            switch (GameLevel) 
			{
            case 0:

                TargetNum = 3;

                    // Integer Random.Range excludes the upper bound, so this picks slot 2 or 3,
                    // and the next pick is 6 or 7.
                    int OutBox = Random.Range(2, 4);
                    while (OutX.Contains(OutBox)) 
					{
                        OutBox = Random.Range(2, 4);
                    }
                    if (!OutX.Contains(OutBox)) 
					{
                        OutX.Add(OutBox);
                    }

                    OutBox = Random.Range(6, 8);
                    while (OutX.Contains(OutBox))
                    {
                        OutBox = Random.Range(6, 8);
                    }
                    if (!OutX.Contains(OutBox))
                    {
                        OutX.Add(OutBox);
                    }

                    // Values 51 to 99 pass this test, so slot 5 is chosen 49 times in 100 and slot
                    // 8 otherwise.
                    if (Random.Range(0, 100) > 50)
                    {
                        OutX.Add(5);
                    }
                    else 
					{
                        OutX.Add(8);
                    }

                break;

            case 1:
                    TargetNum = 2;

                    // Level 1: one slot from 2–3 or from 6–7, then 1 or 4, giving two boards.
                    if (Random.Range(0, 100) > 50)
                    {
                        int OutBox1 = Random.Range(2, 4);
                        while (OutX.Contains(OutBox1))
                        {
                            OutBox1 = Random.Range(2, 4);
                        }
                        if (!OutX.Contains(OutBox1))
                        {
                            OutX.Add(OutBox1);
                        }
                    }
                    else
                    {
                        int OutBox1 = Random.Range(6, 8);
                        while (OutX.Contains(OutBox1))
                        {
                            OutBox1 = Random.Range(6, 8);
                        }
                        if (!OutX.Contains(OutBox1))
                        {
                            OutX.Add(OutBox1);
                        }
                    }

                    if (Random.Range(0, 100) > 50)
                    {
                        OutX.Add(1);
                    }
                    else
                    {
                        OutX.Add(4);
                    }
                    break;

			case 2:
				
				// Four different random slots out of 1 to 8, redrawn until each one is new.
				TargetNum = 4;
					
					for (int i = 0; i < TargetNum; i++) 
					{

						OutBox = Random.Range (1, 9);
						while (OutX.Contains (OutBox)) 
						{
							OutBox = Random.Range (1, 9);
						}
						if (!OutX.Contains (OutBox)) 
						{
							OutX.Add (OutBox);
						}
					}

					break;

                case 3:

                    TargetNum = 2;

                    for (int i = 0; i < TargetNum; i++)
                    {

                        OutBox = Random.Range(1, 9);
                        while (OutX.Contains(OutBox))
                        {
                            OutBox = Random.Range(1, 9);
                        }
                        if (!OutX.Contains(OutBox))
                        {
                            OutX.Add(OutBox);
                        }
                    }

                    break;

                case 4:

                    TargetNum = 3;

                    // Level 4: 5 or 8, then 1 or 4, then one more unused slot from 1 to 8.
                    int OutBoxs = Random.Range(0, 100);

                    if (OutBoxs > 50)
                    {
                        OutX.Add(5);
                    }
                    else
                    {
                        OutX.Add(8);
                    }

                    OutBoxs = Random.Range(0, 100);

                    if (OutBoxs > 50)
                    {
                        OutX.Add(1);
                    }
                    else
                    {
                        OutX.Add(4);
                    }

                    OutBoxs = Random.Range(1, 9);
                    while (OutX.Contains(OutBoxs))
                    {
                        OutBoxs = Random.Range(1, 9);
                    }
                    if (!OutX.Contains(OutBoxs))
                    {
                        OutX.Add(OutBoxs);
                    }

                    break;

                case 5:

                    // Level 5: 2 or 6, and 3 or 7. Both of these boards move.
                    TargetNum = 2;

                    if (Random.Range(0, 100) > 50)
                    {
                        OutX.Add(2);
                    }
                    else
                    {
                        OutX.Add(6);
                    }

                    if (Random.Range(0, 100) > 50)
                    {
                        OutX.Add(3);
                    }
                    else
                    {
                        OutX.Add(7);
                    }

                    break;

                case 6:

                    // Level 6 always uses slots 5, 8, 1 and 4, and the first two of them move.
                    TargetNum = 4;

                    OutX.Add(5);

                    OutX.Add(8);

                    OutX.Add(1);

                    OutX.Add(4);

                    break;

                case 7:

                    TargetNum = 2;

                    for (int i = 0; i < TargetNum; i++)
                    {

                        OutBox = Random.Range(1, 9);
                        while (OutX.Contains(OutBox))
                        {
                            OutBox = Random.Range(1, 9);
                        }
                        if (!OutX.Contains(OutBox))
                        {
                            OutX.Add(OutBox);
                        }
                    }

                    break;

            }

            for (int i = 0; i < TargetNum; i++) 
			{
				GameObject TBoard = (GameObject)Instantiate (m_Borad);
				Boards.Add (TBoard);
				// Example: slot 6 gives TX = 1 and TY = 1, so x lies between -19 and -12 and y is
				// 27. Slot 2 gives the same x range with y = 9.
				int TX = (OutX [i] - 1) % 4;
				float TPosX = -44 + 25 * TX + Random.Range (0f, 7f);
				int TY = OutX [i] / 5;
				float TPosY = 9 + 18 * TY;
                ShootTarget nowTarget = TBoard.GetComponent<ShootTarget>();
                // A board's score grows with its distance from x = -4 and y = 17.5. The lower
                // slots use a factor of 30 and the upper ones 80. Example: slot 6 at x = -15 gives
                // 11/40*80 + 9.5/9.5*80 = 102.
                if (OutX[i] < 5)
                {
                    nowTarget.InitShootTarget(new Vector3(TPosX, TPosY, 323), (int)(Mathf.Abs(TPosX + 4) / 40f * 30 + Mathf.Abs(TPosY - 17.5f) / 9.5f * 30), 1, OutX[i]);
                }
                else
                {
                    nowTarget.InitShootTarget(new Vector3(TPosX, TPosY, 323), (int)(Mathf.Abs(TPosX + 4) / 40f * 80 + Mathf.Abs(TPosY - 17.5f) / 9.5f * 80), 1, OutX[i]);
                }

                // Only level 5 (every board) and level 6 (the first two boards) call MoveMeth.
                switch (GameLevel) 
				{
                case 0:
                    break;

                case 1:
                    break;

                case 2:
                    break;

                case 3:
                    break;

                case 4:
                    break;

                case 5:
                        nowTarget.MoveMeth(0);
                    break;

                case 6:
                    if (SecTarget < 2) 
					{
                        SecTarget++;
                        nowTarget.MoveMeth(0);
                    }
                    break;

                case 7:
                    break;

                }

            }
                
            // Picks one more slot that no board uses. It is used only if a bucket is spawned.
            int OutBoxes = Random.Range(1, 9);
            while (OutX.Contains(OutBoxes))
            {
                OutBoxes = Random.Range(1, 9);
            }
            if (!OutX.Contains(OutBoxes))
            {
                OutX.Add(OutBoxes);
            }

            switch (GameLevel)
            {
                case 0:
                    break;

                // Levels 3, 4 and 6 add a bucket worth 50 on the second wave of the level. Level 7
                // adds one on waves 3, 5, 9 and 15.
                case 3:

                    if (levelWaves == 2)
                    {
                        GameObject TBoard = (GameObject)Instantiate(m_Bucket);
                        Boards.Add(TBoard);
                        int TX = (OutBoxes - 1) % 4;
                        float TPosX = -44 + 25 * TX + Random.Range(0f, 7f);
                        int TY = OutBoxes / 5;
                        float TPosY = 9 + 18 * TY;
                        ShootTarget nowTarget = TBoard.GetComponent<ShootTarget>();
                        nowTarget.InitShootTarget(new Vector3(TPosX, TPosY, 323), 50, 1, OutBoxes);
                    }

                    break;

                case 4:

                    if (levelWaves == 2)
                    {
                        GameObject TBoard = (GameObject)Instantiate(m_Bucket);
                        Boards.Add(TBoard);
                        int TX = (OutBoxes - 1) % 4;
                        float TPosX = -44 + 25 * TX + Random.Range(0f, 7f);
                        int TY = OutBoxes / 5;
                        float TPosY = 9 + 18 * TY;
                        ShootTarget nowTarget = TBoard.GetComponent<ShootTarget>();
                        nowTarget.InitShootTarget(new Vector3(TPosX, TPosY, 323), 50, 1, OutBoxes);

                        
                    }

                    break;

                case 6:

                    if (levelWaves == 2)
                    {
                        GameObject TBoard = (GameObject)Instantiate(m_Bucket);
                        Boards.Add(TBoard);
                        int TX = (OutBoxes - 1) % 4;
                        float TPosX = -44 + 25 * TX + Random.Range(0f, 7f);
                        int TY = OutBoxes / 5;
                        float TPosY = 9 + 18 * TY;
                        ShootTarget nowTarget = TBoard.GetComponent<ShootTarget>();
                        nowTarget.InitShootTarget(new Vector3(TPosX, TPosY, 323), 50, 1, OutBoxes);
                    }

                    break;

                case 7:

                    switch (levelWaves) 
					{
                    case 3:
                    case 5:
                    case 9:
                    case 15:

                        GameObject TBoard = (GameObject)Instantiate(m_Bucket);
                        Boards.Add(TBoard);
                        int TX = (OutBoxes - 1) % 4;
                        float TPosX = -44 + 25 * TX + Random.Range(0f, 7f);
                        int TY = OutBoxes / 5;
                        float TPosY = 9 + 18 * TY;
                        ShootTarget nowTarget = TBoard.GetComponent<ShootTarget>();
                        nowTarget.InitShootTarget(new Vector3(TPosX, TPosY, 323), 50, 1, OutBoxes);

                        break;
                    }

                    break;
            }
            break;

		case GameType.RoadGame:

			// Here OutX holds indexes into the car's bomb positions. It needs at least three of
			// them for three distinct picks.
			OutX = new List<int> ();

			OutX.Clear ();

			TargetNum = 3;

			for (int i = 0; i < TargetNum; i++) 
			{

				List<Transform> AllTargetPos = CarEnemy.GetBombPos ();

				int OutBox = Random.Range (0, AllTargetPos.Count);
				while (OutX.Contains (OutBox)) 
				{
					OutBox = Random.Range (0, AllTargetPos.Count);
				}
				if (!OutX.Contains (OutBox)) 
				{
					OutX.Add (OutBox);
				}

				GameObject TBoard = (GameObject)Instantiate (m_Exploder);
				Boards.Add (TBoard);

                ShootTarget nowTarget = TBoard.GetComponent<ShootTarget>();
                // Each exploder gets a random score from 0 to 299, is parented to its bomb point
                // so it moves with the car, and is tilted between -90 and 89 degrees on x.
                nowTarget.InitShootTarget(AllTargetPos [OutBox].position, Random.Range (0, 300), 1, OutBox);
                TBoard.transform.parent = AllTargetPos[OutBox];
                TBoard.transform.localEulerAngles = new Vector3(Random.Range(-90, 90), 0, 0);
            }

			break;
		}
	}

    /// <summary>
    /// Spawns and kicks one ball. Calls that come while balls are used up, the 2.5 second lock is
    /// active, the fade is running or the game is paused are ignored. Before the game starts, kicks
    /// cost nothing.
    /// </summary>
    public void BallInit(int position, int ballType)
    {

        if(BallNum == 0 || !CanInitBall || IsInBlack || GameIsPaused)
        {
            return;
        }

        if (GameIsStart) 
        {
            BallNum--;

            UIManager.Instance.chanceP.SetChance(BallNum);
            // The last ball starts CheckEnd, which gives it 5 seconds to score.
            if (BallNum == 0)
            {
                StartCoroutine(CheckEnd());
            }
        }

        // Any kick hides the hint and restarts its 15 second countdown.
        UIManager.Instance.HideGetBallTutorial();

        tutorialIsShown = false;

        HintShowTimer = 15f;

        // A position outside 1 to 5 keeps the spawn point from the previous call.
        if (position == 1)
        {
            m_BallSpawnPointT = m_BallSpawnPointT_1;
        }
        if (position == 2)
        {
            m_BallSpawnPointT = m_BallSpawnPointT_2;
        }
        if (position == 3)
        {
            m_BallSpawnPointT = m_BallSpawnPointT_3;
        }
        if (position == 4)
        {
            m_BallSpawnPointT = m_BallSpawnPointT_4;
        }
        if (position == 5)
        {
            m_BallSpawnPointT = m_BallSpawnPointT_5;
        }

        if (ballType == 1)
        {
            nowBallO = Instantiate(m_FootBall, m_BallSpawnPointT.position, m_FootBall.transform.rotation) as GameObject;
        }

        if (ballType == 2)
        {
            nowBallO = Instantiate(m_BombBall, m_BallSpawnPointT.position, m_FootBall.transform.rotation) as GameObject;
        }
        if (ballType == 3)
        {
            nowBallO = Instantiate(m_ColorBall, m_BallSpawnPointT.position, m_FootBall.transform.rotation) as GameObject;
        }
        
        nowBallMan.Add(nowBallO, nowBallO.GetComponent<FootBallMove>());

        // GDir has length 1, so zF equals Dis * 0.45 and yF = 1/0.45, about 2.22. Example: Dis =
        // 20 gives a horizontal push of 9 toward the camera and an upward push of about 56.2,
        // whatever the distance.
        Vector3 GDir = Vector3.Normalize(new Vector3(nowBallO.transform.position.x, 0, nowBallO.transform.position.z) - new Vector3(GameCam.transform.position.x, 0, GameCam.transform.position.z));
        float Dis = Vector3.Distance(new Vector3(nowBallO.transform.position.x, 0, nowBallO.transform.position.z), new Vector3(GameCam.transform.position.x, 0, GameCam.transform.position.z));

        float zF = GDir.magnitude * Dis * 0.45f;

        float yF = Dis / zF;

        nowBallMan[nowBallO].KickStart(-GDir * Dis * 0.45f + Vector3.up * 25.3f * yF);

        m_audioCtrl.PlaySoundWithVol("Kick" + Random.Range(1, 4), 0.4f);

        // Blocks further spawns for 2.5 seconds of scaled time.
        StartCoroutine(BallLocker());
    }

	public void HitAndAddABall()
	{
        BallNum += 5;
		UIManager.Instance.chanceP.SetChance(BallNum);
	}

    /// <summary>
    /// Must run before EndAndShoot, which measures the swipe from this point.
    /// </summary>
    public void StartRec()
    {
        StartPos = this.transform.forward * 5 + this.transform.position;
    }

    public void EndAndShoot(GameObject ball)
    {
        EndPos = this.transform.forward * 5.1f + this.transform.position;

        // Example: a change of 0.5 between the two points gives power 20. Any change of 1 or more
        // is capped at 40.
        float ShootPower = Mathf.Clamp(Vector3.Distance(EndPos, StartPos) * 40, 0, 40);
        // Color balls get power scaled to 0–1 and a sideways push of length 10. Other balls get
        // the raw power and a push of length 1000.
        if (ball.GetComponent<FootBallMove>().m_BallType == FootBallMove.BallType.ColorBall)
        {
            Vector3 WindDir = (EndPos - StartPos).normalized * 10;

            nowBallMan[ball].ShootWithForceAndDir(ShootPower / 40f, this.transform.forward, WindDir);
        }
        else 
        {
            Vector3 WindDir = (EndPos - StartPos).normalized * 1000;

            nowBallMan[ball].ShootWithForceAndDir(ShootPower, this.transform.forward, WindDir);
        }

        m_audioCtrl.PlaySoundWithVol("ballHead_" + Random.Range(1, 4), 1f);
    }

    public void AddScore(int ScoreNum)
    {
        UIManager.Instance.chanceP.SetChance(BallNum);

        PlayerScore += ScoreNum;

        UIManager.Instance.scoreP.AddScore (ScoreNum);

		// Example: at level 2 with 575 points, progress is (575 - 450) / (700 - 450) = 0.5. From
		// level 7 on, progress stays at 1.
		if (GameLevel == 0)
		{
			BoardPosTracker.instance.ScoreScaleToPoint((float)PlayerScore / m_AimScores [GameLevel]);
		}
		else if (GameLevel < 7)
		{
			BoardPosTracker.instance.ScoreScaleToPoint((float)(PlayerScore - m_AimScores[GameLevel - 1]) / (m_AimScores [GameLevel] - m_AimScores [GameLevel - 1]));
		}
		else
		{
			BoardPosTracker.instance.ScoreScaleToPoint(1);
		}
		if (GameLevel < 7 && PlayerScore >= m_AimScores [GameLevel]) 
		{
            if (m_GameType == GameType.CourtGame)
            {
				// Stops every coroutine on this component, including the hint timer and any ball
				// lock, before NextLevel starts its own 4 second lock. Marking the boards as
				// scored keeps them from counting again.
				StopAllCoroutines ();
				StartCoroutine (NextLevel ());

				foreach (GameObject G_Board in Boards)
				{
					G_Board.GetComponent<ShootTarget>().Scored = true;
				}
			}
		}
		else if (!IsInvoking ("BoardInit"))
		{
			Invoke ("BoardInit", m_BallInitInterval);
		}
    }

    public void StopBall() 
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Only used in the road mode. InitMoreCar replaces CarEnemy right away, so the BoardInit that
    /// NextLevel runs 4 seconds later places the exploders on the new car.
    /// </summary>
    public void NextCar()
    {
        if (m_GameType.Equals(GameType.RoadGame))
        {
            StartCoroutine(NextLevel());
            InitMoreCar(1);

            NewCarComing();
        }
    }

    IEnumerator StarterLevel()
    {
		
		// Blocks BallInit until the fade back to white at the end.
		IsInBlack = true;

        yield return new WaitForSeconds(2);

		BoardPosTracker.instance.AimScaleToPoint(1);
		UIManager.Instance.GotoBlack ();
		yield return new WaitForSeconds (1);
        GameLevel++;

        scareBack.SetActive(true);
        scareFront.SetActive(true);
        scareMenu.SetActive(false);

        m_FrontScare = scareFront.GetComponent<Animator>();
        m_BackScare = scareBack.GetComponent<Animator>();

        // GameLevel has just been raised, so m_AimScores, ManPos and SpawnPos must all have an
        // entry for it.
        UIManager.Instance.aimP.AimBoard.SetScore(m_AimScores[GameLevel]);

        UIManager.Instance.HideStartBtns();

        

        // The screen shows GameLevel + 1, so an internal level of 1 is shown as level 2.
        UIManager.Instance.leveltextP.SetLevelText(string.Format("Level:{0}", GameLevel + 1));
        UIManager.Instance.levelP.SetLevel(GameLevel + 1);

        BoardInit();

        yield return new WaitForSeconds(1);
		

		if (m_GameType.Equals (GameType.CourtGame)) 
		{
			// The player moves only while the screen is black, and the camera follow is updated
			// right after so the view moves with it.
			PlayerT.position = ManPos [GameLevel];
			thisCamFollow.UpdatePos ();

			SpawnT.position = SpawnPos [GameLevel];
		}

		UIManager.Instance.GotoWhite ();

		UIManager.Instance.leveltextP.SetLevelText(string.Empty);

        IsInBlack = false;
    }

    /// <summary>
    /// Counts down with Time.deltaTime, so a pause (timeScale 0) also freezes the lock.
    /// </summary>
    IEnumerator BallLocker()
    {
        float Timer = 2.5f;

        CanInitBall = false;

        while (Timer > 0)
        {
            Timer -= Time.deltaTime;

            yield return null;
        }

        CanInitBall = true;
    }

    /// <summary>
    /// A longer lock used during NextLevel, so no balls are kicked while the level changes.
    /// </summary>
    IEnumerator BallLocker4()
    {
        float Timer = 4f;

        CanInitBall = false;

        while (Timer > 0)
        {
            Timer -= Time.deltaTime;

            yield return null;
        }

        CanInitBall = true;
    }

    IEnumerator NextLevel()
    {
        m_LevelUpParticle.gameObject.SetActive(true);
        m_LevelUpParticle.Play();

        StartCoroutine(BallLocker4());

		m_audioCtrl.PlaySoundWithVol("Yeah", 1);

        // This reads LevelAddBalls before GameLevel goes up, so the bonus depends on the level
        // just finished. The last entry gives 10, and so does every level after it.
        BallNum += LevelAddBalls [Mathf.Min(GameLevel, LevelAddBalls.Length - 1)];
        UIManager.Instance.chanceP.SetChance(BallNum);

        // Waits are in scaled time, so pausing stretches this sequence.
        yield return new WaitForSeconds(2);

		// The aim board is reset only below level 6.
		if (GameLevel < 6)
		{
			BoardPosTracker.instance.ScaleToOriPos (0);
		}

        yield return new WaitForSeconds(1);

		// The wave count restarts for the new level, so BoardInit below counts as wave 1.
		levelWaves = 0;
		GameLevel++;
        CheckScareMoving();

        // Past the last entry of m_AimScores the target shown stays at its last value.
        if (GameLevel < 7)
		{
            UIManager.Instance.aimP.AimBoard.SetScore(m_AimScores[GameLevel]);
        }
        UIManager.Instance.levelP.SetLevel(GameLevel + 1);
        
        yield return new WaitForSeconds(1);

		BoardInit();

		yield return new WaitForSeconds(1);

    }

    int [] LevelAddBalls = new int [] {5, 5, 5, 5, 5, 5, 10};

    /// <summary>
    /// Sets both animators to static, then frees the back one on levels 1 and 5, the front one on
    /// level 2, and both on levels 6 and 7.
    /// </summary>
    private void CheckScareMoving() 
	{
        m_FrontScare.SetBool("IsStatic", true);
        m_BackScare.SetBool("IsStatic", true);
        switch (GameLevel) 
		{
        case 0:
            break;

        case 1:
            m_BackScare.SetBool("IsStatic", false);
            break;

        case 2:
            m_FrontScare.SetBool("IsStatic", false);
            break;

        case 3:
            break;

        case 4:
            break;

        case 5:
                m_BackScare.SetBool("IsStatic", false);
            break;

        case 6:
            m_FrontScare.SetBool("IsStatic", false);
            m_BackScare.SetBool("IsStatic", false);
            break;

        case 7:
            m_FrontScare.SetBool("IsStatic", false);
            m_BackScare.SetBool("IsStatic", false);
            break;
        }
    }

    #region Pause

    public void PauseGame() 
    {
        GameIsPaused = true;
        UIManager.Instance.m_MenuType = OldMenuType.Pause;
        UIManager.Instance.PauseGame();
        UIManager.Instance.ShowBackBtn();
        // Time scale 0 freezes WaitForSeconds, Time.deltaTime timers and physics until
        // ContinueGame.
        Time.timeScale = 0;
    }

    public void ContinueGame() 
    {
        GameIsPaused = false;
        UIManager.Instance.m_MenuType = OldMenuType.Game;
        UIManager.Instance.ContinueGame();
        UIManager.Instance.HideBackBtn();
        // Resumes at 1.25 rather than 1, so after the first pause the game runs a quarter faster.
        Time.timeScale = 1.25f;
    }

    #endregion

}
