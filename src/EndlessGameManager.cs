/*
 * Runs the endless mode by reading a ball spawn schedule and a stage table from a text asset, then
 * kicking balls through GameManager on a one-second tick. Stages advance while the score meets
 * each stage's objective; otherwise a fail screen shows and the overlay fades to the main menu.
 * KickBall, GetObjective and StageResult share time, nextSoccer and totalSoccer, with totalSoccer
 * growing per stage so each stage continues through the same schedule. Start calls NextStage
 * before GetStageInfo, which works only because NextStage defers GetObjective by a second.
 */
using Assets.Scripts;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;

public class EndlessGameManager : MonoBehaviour
{

    public static EndlessGameManager m_Instance;

    public struct IndividualSoccer
    {
        public int spawnPoint;
        public int spawnTime;
        public int soccerType;

        public IndividualSoccer(int spawnPoint, int spawnTime, int soccerType)
        {
            this.spawnPoint = spawnPoint;
            this.spawnTime = spawnTime;
            this.soccerType = soccerType;
        }
    }

    /// <summary>
    /// Entries are consumed in order and matched to an exact tick, so spawnTime values must
    /// strictly increase or the schedule stalls at the first one already passed.
    /// </summary>
    public IndividualSoccer[] soccers = new IndividualSoccer[200];

    public struct StageInfo
    {
        public int id;
        public int balls;
        public int objective;

        public StageInfo(int id, int balls, int objective)
        {
            this.id = id;
            this.balls = balls;
            this.objective = objective;
        }
    }

    /// <summary>
    /// One entry per stage, indexed by m_Stage minus one, alongside the matching scene object in
    /// items.
    /// </summary>
    public StageInfo[] stageInfo = new StageInfo[8];
    public GameObject[] items = new GameObject[8];

    public int m_Stage;
    public int objective;

    public Text L1;
    public Text L2;
    public Text L3;
    public Text L4;
    public Text R1;
    public Text R2;
    public Text R3;
    public Text R4;
    public Text ball;
    public Text rating;

    public GameObject star_3_0;
    public GameObject star_3_1;
    public GameObject star_2_0;
    public GameObject star_2_1;
    public GameObject star_1_0;
    public GameObject star_1_1;


    public Transform screenCanvas;

	public Image screen;
    private int bestScore;
    public int totalSoccer;
    private int nextSoccer;
    private int time;
    public GameObject fireWork_1;
    public GameObject fireWork_2;
    public GameObject fireWork_3;
	private bool isShowing;
	public xmAudioCtrl m_audioCtrl;
	public bool isFading;
	public float fadeTimer;

    void Awake()
    {
        m_Instance = this;
		// Time scale 1.25 also speeds every Invoke, WaitForSeconds and deltaTime fade here, so a
		// one-second tick lasts 0.8 real seconds.
		Time.timeScale = 1.25f;
		screen = UICameraManager.m_Instance.transform.FindChildByName ("fadeAway").GetComponent<Image> ();
        screenCanvas = GameObject.Find("screenCanvas").transform;
        L1 = screenCanvas.FindChild("L1").GetComponent<Text>();
        L2 = screenCanvas.FindChild("L2").GetComponent<Text>();
        L3 = screenCanvas.FindChild("L3").GetComponent<Text>();
        L4 = screenCanvas.FindChild("L4").GetComponent<Text>();
        R1 = screenCanvas.FindChild("R1").GetComponent<Text>();
        R2 = screenCanvas.FindChild("R2").GetComponent<Text>();
        R3 = screenCanvas.FindChild("R3").GetComponent<Text>();
        R4 = screenCanvas.FindChild("R4").GetComponent<Text>();
        ball = screenCanvas.FindChild("ball").GetComponent<Text>();
        rating = screenCanvas.FindChild("rating").GetComponent<Text>();

        star_3_0 = screenCanvas.FindChild("star_3_0").gameObject;
        star_3_1 = screenCanvas.FindChild("star_3_1").gameObject;
        star_2_0 = screenCanvas.FindChild("star_2_0").gameObject;
        star_2_1 = screenCanvas.FindChild("star_2_1").gameObject;
        star_1_0 = screenCanvas.FindChild("star_1_0").gameObject;
        star_1_1 = screenCanvas.FindChild("star_1_1").gameObject;
    }

    void Start()
    {
        m_Stage = 0;
        totalSoccer = 0;
        GetAllLevelDataByName();
        NextStage();
        GetStageInfo();

        if (PlayerPrefs.HasKey("bestScore_Endless"))
            bestScore = PlayerPrefs.GetInt("bestScore_Endless");
        else
        {
            bestScore = 0;
        }
        time = 0;
		isFading = false;
		fadeTimer = 1;
        StartCoroutine("GameStart");

        fireWork_1._SetActiveRecursively(false);
        fireWork_2._SetActiveRecursively(false);
        fireWork_3._SetActiveRecursively(false);

		// Starts the fade-in in Update, taking the overlay alpha from 1 to 0.
		isShowing = true;
    }

    IEnumerator GameStart()
    {
        yield return new WaitForSeconds(0.5f);

        if (m_audioCtrl == null)
        {
            m_audioCtrl = GameManager.Instance.m_audioCtrl;
        }

        m_audioCtrl.PlaySoundWithVol("start", 0.5f);

        // First tick one second after this call, then one every second.
        InvokeRepeating("KickBall", 1, 1);
    }

    private void KickBall()
    {
        // Once every currently scheduled ball is kicked, time stops counting until GetObjective
        // raises totalSoccer for the next stage.
        if (nextSoccer == totalSoccer)
            return;
        time++;
        // With spawn times 3 and 5, the first ball goes on the third tick and the second on the
        // fifth.
        if (time == soccers[nextSoccer].spawnTime)
        {
            GameManager.Instance.BallInit(soccers[nextSoccer].spawnPoint, soccers[nextSoccer].soccerType);
            // Shows balls left after this one, e.g. totalSoccer 10 and nextSoccer 0 shows 9.
            ball.text = (totalSoccer - nextSoccer - 1).ToString();
            nextSoccer++;
            if (nextSoccer == totalSoccer)
                Invoke("StageResult", 5);
        }
    }

    void StageResult()
    {
        // The level-0 GameManger_garnodex keeps the score in this mode.
        if (GameManger_garnodex.m_Instance.score >= objective && m_Stage < stageInfo.Length)
            NextStage();
        else
            GameFail();
    }

    /// <summary>
    /// Cached asset shared by both loaders.
    /// </summary>
    protected TextAsset m_asset;

    public void GetAllLevelDataByName()
    {
        string path = "Texts/LevelData";
        string line = string.Empty;

        if (m_asset == null || (!m_asset.name.Equals(path)))
        {
            m_asset = Resources.Load(path) as TextAsset;
        }

        // Without the asset the method returns and the schedule stays empty.
        if (m_asset == null)
        {
            return;
        }


        StringReader reader = new StringReader(m_asset.text);

        while ((line = reader.ReadLine()) != null)
        {
            // Expected form is level;number;then spawnPoint,spawnTime,soccerType entries, with the
            // last three parts skipped; level;0;1,3,0;2,5,1;a;b;c yields two balls.
            if (line.Contains("level"))
            {
                string[] parts = line.Split(';');
                int currLevel = int.Parse(parts[1]);

                if (currLevel == 0)
                {
                    string[] temp = new string[soccers.Length];
                    // More than 200 entries would overrun soccers.
                    for (int i = 2; i < parts.Length - 3; i++)
                    {
                        temp[i - 2] = parts[i];
                        string[] subParts = temp[i - 2].Split(',');
                        soccers[i - 2] = new IndividualSoccer(int.Parse(subParts[0]), int.Parse(subParts[1]), int.Parse(subParts[2]));
                    }
                    
                   
                }
            }
        }

        reader.Dispose();
    }

    void GetStageInfo()
    {
        string path = "Texts/LevelData";
        string line = string.Empty;

        if (m_asset == null || (!m_asset.name.Equals(path)))
        {
            m_asset = Resources.Load(path) as TextAsset;
        }

        if (m_asset == null)
        {
            return;
        }


        StringReader reader = new StringReader(m_asset.text);

        while ((line = reader.ReadLine()) != null)
        {
            // The stage line needs eight id,balls,objective groups after its first part, one per
            // stageInfo slot.
            if (line.Contains("stage"))
            {
                string[] parts = line.Split(';');
                for (int i = 0; i < stageInfo.Length; i++)
                {
                    string[] subParts = parts[i + 1].Split(',');
                    stageInfo[i] = new StageInfo(int.Parse(subParts[0]), int.Parse(subParts[1]), int.Parse(subParts[2]));
                }
            }
        }

        reader.Dispose();
    }

    void NextStage()
    {
        // m_Stage is one-based, so the first call from Start shows items[0] and hides the rest.
        m_Stage++;
        foreach (GameObject item in items)
        {
            item._SetActiveRecursively(false);
        }
        items[m_Stage - 1]._SetActiveRecursively(true);
        // Deferred a second, which gives Start time to fill stageInfo before it is read.
        Invoke("GetObjective", 1);
    }

    void GetObjective()
    {
        objective = stageInfo[m_Stage - 1].objective;
        // Totals accumulate, so with 5 balls in stage one and 7 in stage two, stage two kicks
        // schedule entries 5 to 11.
        totalSoccer += stageInfo[m_Stage - 1].balls;
    }

    public void GameFail()
    {
        int score = GameManger_garnodex.m_Instance.score;
        rating.text = "FAIL";
        // The best score is only written when beaten; the label then reads NEW RECORD.
        if (score > bestScore)
        {
            L3.text = "NEW RECORD";
            PlayerPrefs.SetInt("bestScore_Endless", score);
        }
        Invoke("FadeAway", 3f);
    }

	void FadeAway()
	{
		isFading = true;
		// Resetting to zero makes Update raise the overlay from transparent to opaque over about a
		// second.
		fadeTimer = 0;
	}

	void Update()
	{
		if (isShowing) {
			fadeTimer -= Time.deltaTime;
			screen.canvasRenderer.SetAlpha (fadeTimer);
			if (fadeTimer < 0) {
				isShowing = false;
				screen.canvasRenderer.SetAlpha (0);
			}
		}

		if (isFading) {
			fadeTimer += Time.deltaTime;
			screen.canvasRenderer.SetAlpha (fadeTimer);

			if (fadeTimer > 1) {
				isFading = false;
				// Clears the saved level before switching scenes.
				PlayerPrefs.SetInt ("headMasterLastLevel", 0);
				Application.LoadLevel ("MainMenu_garnodex");
			}
		}
	}

}
