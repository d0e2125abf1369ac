using System;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class GameManger_garnodex : MonoBehaviour {

	public int totalStage;
	public int currentStage;
	public int stageObjective;

	public static  GameManger_garnodex m_Instance;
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
	};

	public enum GameMode
	{
		None,
		Normal,
		Endless,
	}

	protected TextAsset m_asset;
	public IndividualSoccer[] soccers;
	public int level;
	public int score;
	public int totalSoccer;
	public int nextSoccer;

	//Stars
	public int preStar;
	public int currentStar;
	int starsGot;

	int bestScore;

	//Star
	public int scoreForStar_1;
	public int scoreForStar_2;
	public int scoreForStar_3;

	int time;

	public xmAudioCtrl m_audioCtrl;


	//Texts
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

	//Stars 
	public GameObject star_3_0;
	public GameObject star_3_1;
	public GameObject star_2_0;
	public GameObject star_2_1;
	public GameObject star_1_0;
	public GameObject star_1_1;

	public Transform screenCanvas;
	//fireworks
	public GameObject fireWork_1;
	public GameObject fireWork_2;
	public GameObject fireWork_3;

	private string fileName = "LevelData";

	/**
	Extra ball
	*/
	private bool isShowing;
	private bool hasExtraBall;
	private int ballLeft;
	private int extraBallLeft;
	private int totalExtraBall;
	private int extraBall_1;
	private int extraBall_2;
	private int m;

	public int extraPoint = 50;
	public Image screen;
	public bool isFading;
	public float fadeTimer;

	void Awake()
	{

		Time.timeScale = 1.25f;
		m_Instance = this;


		screen = UICameraManager.m_Instance.transform.FindChildByName("fadeAway").GetComponent<Image>();

		screenCanvas = GameObject.Find("screenCanvas").transform;

		//Get them all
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

	// Use this for initialization
	void Start () {

		//In case start the level from editor
		if(level == 0)
			return;
		
		/**
		Extra ball things
		*/
		extraBall_1 = PlayerPrefs.GetInt("extraBall_1");
		if(extraBall_1 == 1){
			m = PlayerPrefs.GetInt("itemQuantity_2");
			m--;
			PlayerPrefs.SetInt("itemQuantity_2",m);
		}

		extraBall_2 = PlayerPrefs.GetInt("extraBall_2");
		if(extraBall_2 == 1){
			m = PlayerPrefs.GetInt("itemQuantity_3");
			m--;
			PlayerPrefs.SetInt("itemQuantity_3",m);
		}
			

		if(extraBall_1+extraBall_2 > 0){
			hasExtraBall = true;
			totalExtraBall = 3*(extraBall_1+extraBall_2);
			extraBallLeft = 3*(extraBall_1+extraBall_2);
		}
		else{
			hasExtraBall = false;
			totalExtraBall = 0;
			extraBallLeft = 0;
		}

		if(PlayerPrefs.HasKey("bestScore_headmaster_"+level.ToString()))
			bestScore = PlayerPrefs.GetInt("bestScore_headmaster_"+level.ToString());
		else
			bestScore = 0;
		
		//After game to see if a star has got
		if(PlayerPrefs.HasKey("starsGot_headmaster"))
			starsGot = PlayerPrefs.GetInt("starsGot_headmaster");
		else
			starsGot = 0;
			
		m_audioCtrl = transform.GetComponent<xmAudioCtrl>();

		time = 0;
		nextSoccer = 0;

		soccers = new IndividualSoccer[100];

		GetTextData();

		//Star
		preStar = 0;
		if(level != 0)
			preStar = GameData_mc.g_levels[level-1].star;

		currentStar = 0;

		isFading = false;
		fadeTimer = 1f;
		StartCoroutine("GameStart");

		GameObjectExtension._SetActiveRecursively(fireWork_1, false);
		GameObjectExtension._SetActiveRecursively(fireWork_2, false);
		GameObjectExtension._SetActiveRecursively(fireWork_3, false);

		isShowing = true;

	}

	IEnumerator GameStart(){

		GameObjectExtension._SetActiveRecursively(star_3_0, false);
		GameObjectExtension._SetActiveRecursively(star_3_1, false);
		GameObjectExtension._SetActiveRecursively(star_2_0, false);
		GameObjectExtension._SetActiveRecursively(star_2_1, false);
		GameObjectExtension._SetActiveRecursively(star_1_0, false);
		GameObjectExtension._SetActiveRecursively(star_1_1, false);

		yield return new WaitForSeconds(2f);

		//Print to the screen
		if(level == 0)
			L1.text = "STAGE MODE";
		else if(level < 4)
			L1.text = "BASIC TRAINING";
		else if(level < 7)
			L1.text = "SHIFT";
		else if(level < 10)
			L1.text = "BALLOON";
		else if(level < 13)
			L1.text = "THE BIG ONE";
		else if(level < 16)
			L1.text = "ASSIST";
		else
			L1.text = "CORNER KICK";
		
		L2.text = "LEVEL "+level.ToString();

		yield return new WaitForSeconds(0.4f);

		L3.text = "BEST";
		L4.text = bestScore.ToString();

		yield return new WaitForSeconds(0.4f);

		R1.text = "OBJECTIVES";

		yield return new WaitForSeconds(0.4f);

		GameObjectExtension._SetActiveRecursively(star_3_0, true);
		R2.text = scoreForStar_3.ToString();

		yield return new WaitForSeconds(0.4f);

		GameObjectExtension._SetActiveRecursively(star_2_0, true);
		R3.text = scoreForStar_2.ToString();

		yield return new WaitForSeconds(0.4f);

		GameObjectExtension._SetActiveRecursively(star_1_0, true);
		R4.text = scoreForStar_1.ToString();

		yield return new WaitForSeconds(0.5f);

		L1.text = string.Empty;
		L2.text = string.Empty;
		L3.text = string.Empty;
		L4.text = string.Empty;

		yield return new WaitForSeconds(0.5f);

		L1.text = "BALLS";

		ball.text = totalSoccer.ToString()+" + "+extraBallLeft.ToString();
		ballLeft = totalSoccer;

		score = PlayerPrefs.GetInt("extraScore");
		if(score > 0){
			m = PlayerPrefs.GetInt("itemQuantity_1");
			m--;
			PlayerPrefs.SetInt("itemQuantity_1",m);
		}
		L3.text = "SCORE";
		L4.text = score.ToString();

		yield return new WaitForSeconds(0.5f);

		if(m_audioCtrl == null)
			m_audioCtrl = GameManager.Instance.m_audioCtrl;
		
		m_audioCtrl.PlaySoundWithVol("start", 0.5f);

		InvokeRepeating("KickBall", 1.0f, 1.0f);

	}

	public void AddScore(int scoreGot)
	{
		score+=scoreGot;
		L4.text = score.ToString();

		if(level == 0)
			return;
		

		//Stars 
		if(score > scoreForStar_1-1 && currentStar == 0){
			m_audioCtrl.PlaySoundWithVol("star", 0.5f);
			currentStar = 1;
			GameObjectExtension._SetActiveRecursively(star_1_1, true);
		}
		if(score > scoreForStar_2-1 && currentStar == 1){
			m_audioCtrl.PlaySoundWithVol("star", 0.5f);
			currentStar = 2;
			GameObjectExtension._SetActiveRecursively(star_1_1, false);
			GameObjectExtension._SetActiveRecursively(star_2_1, true);
		}
		if(score > scoreForStar_3-1 && currentStar == 2){
			m_audioCtrl.PlaySoundWithVol("star", 0.5f);
			currentStar = 3;
			GameObjectExtension._SetActiveRecursively(star_2_1, false);
			GameObjectExtension._SetActiveRecursively(star_3_1, true);
		}
	}

	void KickBall()
	{
		if (nextSoccer == totalSoccer+totalExtraBall)
			return;
		time++;
		if (time == soccers[nextSoccer].spawnTime)
		{
			GameManager.Instance.BallInit(soccers[nextSoccer].spawnPoint,soccers[nextSoccer].soccerType);
			if(ballLeft > 0)
				ballLeft--;
			else
				extraBallLeft--;

			ball.text = ballLeft.ToString()+" + "+extraBallLeft.ToString();

			nextSoccer++;

			if(nextSoccer == totalSoccer+totalExtraBall && level != 0)
				Invoke("GameResult", 5f);
		}
	}
		
	void PlayPowSound()
	{
		m_audioCtrl.PlaySoundWithVol("firework_"+UnityEngine.Random.Range(1,6).ToString(), 1f);
	}

	void PlayCrackSound()
	{
		m_audioCtrl.PlaySoundWithVol("crack_"+UnityEngine.Random.Range(1,4).ToString(), 1f);
	}

	void GameResult()
	{
		L1.text = string.Empty;
		L2.text = string.Empty;
		ball.text = string.Empty;

		if(currentStar == 0){
			PlayerPrefs.SetInt("headMasterLevelFail",1);
			m_audioCtrl.PlaySoundWithVol("fail",0.5f);
			rating.text = "FAIL";
		}
		if(currentStar == 1){
			PlayerPrefs.SetInt("headMasterLevelFail",0);
			m_audioCtrl.PlaySoundWithVol("pass",0.5f);
			rating.text = "PASS";
			GameObjectExtension._SetActiveRecursively(fireWork_1, true);
			PlayPowSound();
			Invoke("PlayCrackSound", 0.9f);
		}
		if(currentStar == 2){
			PlayerPrefs.SetInt("headMasterLevelFail",0);
			m_audioCtrl.PlaySoundWithVol("welldone",0.5f);
			rating.text = "WELL DONE";
			GameObjectExtension._SetActiveRecursively(fireWork_2, true);
			PlayPowSound();
			Invoke("PlayPowSound", 0.3f);
			Invoke("PlayPowSound", 0.6f);
			Invoke("PlayCrackSound", 0.9f);
			Invoke("PlayCrackSound", 1.2f);
		}
		if(currentStar == 3){
			PlayerPrefs.SetInt("headMasterLevelFail",0);
			m_audioCtrl.PlaySoundWithVol("perfect",0.5f);
			GameObjectExtension._SetActiveRecursively(fireWork_3, true);
			rating.text = "PERFECT";
			PlayPowSound();
			Invoke("PlayPowSound", 0.3f);
			Invoke("PlayPowSound", 0.6f);
			Invoke("PlayPowSound", 0.9f);
			Invoke("PlayPowSound", 1.2f);
			Invoke("PlayCrackSound", 1.2f);
			Invoke("PlayCrackSound", 1.5f);
			Invoke("PlayCrackSound", 1.8f);
			Invoke("PlayCrackSound", 2.1f);
		}

		//new record
		if(score > bestScore){
			L3.text = "NEW RECORD";
			PlayerPrefs.SetInt("bestScore_headmaster_"+level.ToString(), score);
		}
		//update stars
		if(currentStar > preStar){
			starsGot = starsGot + currentStar-preStar; 
			PlayerPrefs.SetInt("starsGot_headmaster", starsGot);
			PlayerPrefs.SetInt("headmaster_levelstar_"+level.ToString(), currentStar);
			if(level%3 != 0)
				PlayerPrefs.SetInt("levelStatus_"+(level+1).ToString(), 1);
		}

		Time.timeScale = 1.25f;
		Invoke("FadeAway", 3f);
	}

	void FadeAway()
	{
		isFading = true;
		fadeTimer = 0f;
	}
	void Update()
	{
		if(isShowing)
		{
			fadeTimer -= Time.deltaTime;
			screen.canvasRenderer.SetAlpha(fadeTimer);
			if(fadeTimer < 0f)
			{
				isShowing = false;
				screen.canvasRenderer.SetAlpha(0f);
			}
		}
		if(isFading)
		{
			fadeTimer += Time.deltaTime;
			screen.canvasRenderer.SetAlpha(fadeTimer);
			if(fadeTimer > 1f)
			{
				isFading = false;
				PlayerPrefs.SetInt("headMasterLastLevel",level);
				Application.LoadLevel("MainMenu_garnodex");
			}

		}
	}

	/// <summary>
	/// Get text data from a assigned file
	/// </summary>
	public void GetTextData()
	{
		//Get all data first
		GetAllLevelDataByName(fileName);
	}


	/// <summary>
	/// Get all data
	/// </summary>
	/// <param name="fileName"></param>
	public void GetAllLevelDataByName(string fileName)
	{
		string fileUrl ="Texts/" + fileName;
		string line = string.Empty;
		
		if(m_asset == null ||(!m_asset.name.Equals(fileName)))
			m_asset = Resources.Load(fileUrl) as TextAsset;
		
		if(m_asset == null)
		{
			#if UNITY_EDITOR
			Debug.LogError("End of file");
			#endif
			return;
		}
		
		StringReader reader = new StringReader(m_asset.text);
		while((line = reader.ReadLine()) != null)
		{
			if(line.Contains("level"))
			{
				//split the data
				string[] parts = line.Split(';');
				int level = int.Parse(parts[1]);
				if(level == this.level)
				{
					//Get all footballs in this level
					int i = 0;
					string[] temp = new string[100];
					for(i = 2; i<parts.Length-3; i++)
					{
						temp[i-2] = parts[i];
						//data of individual football
						string[] subParts = temp[i-2].Split(',');
						soccers[i-2] = new IndividualSoccer(int.Parse(subParts[0]), int.Parse(subParts[1]), int.Parse(subParts[2]));
						totalSoccer++;
					}

					scoreForStar_1 = int.Parse(parts[parts.Length-3]);
					scoreForStar_2 = int.Parse(parts[parts.Length-2]);
					scoreForStar_3 = int.Parse(parts[parts.Length-1]);
				}
			}
		}

		if(hasExtraBall){
			//if only has 1 extra ball
			if(extraBall_1 > 0 && extraBall_2 == 0){
				soccers[totalSoccer+totalExtraBall-3] = new IndividualSoccer(UnityEngine.Random.Range(1,6),soccers[totalSoccer+totalExtraBall-4].spawnTime+4,1);
				soccers[totalSoccer+totalExtraBall-2] = new IndividualSoccer(UnityEngine.Random.Range(1,6),soccers[totalSoccer+totalExtraBall-4].spawnTime+8,1);
				soccers[totalSoccer+totalExtraBall-1] = new IndividualSoccer(UnityEngine.Random.Range(1,6),soccers[totalSoccer+totalExtraBall-4].spawnTime+12,1);
			}
			if(extraBall_2 > 0 && extraBall_1 == 0){
				soccers[totalSoccer+totalExtraBall-3] = new IndividualSoccer(UnityEngine.Random.Range(1,6),soccers[totalSoccer+totalExtraBall-4].spawnTime+4,2);
				soccers[totalSoccer+totalExtraBall-2] = new IndividualSoccer(UnityEngine.Random.Range(1,6),soccers[totalSoccer+totalExtraBall-4].spawnTime+8,2);
				soccers[totalSoccer+totalExtraBall-1] = new IndividualSoccer(UnityEngine.Random.Range(1,6),soccers[totalSoccer+totalExtraBall-4].spawnTime+12,2);
			}
			if(extraBall_1 > 0 && extraBall_2 > 0){
				soccers[totalSoccer+totalExtraBall-6] = new IndividualSoccer(UnityEngine.Random.Range(1,6),soccers[totalSoccer+totalExtraBall-7].spawnTime+4,1);
				soccers[totalSoccer+totalExtraBall-5] = new IndividualSoccer(UnityEngine.Random.Range(1,6),soccers[totalSoccer+totalExtraBall-7].spawnTime+8,1);
				soccers[totalSoccer+totalExtraBall-4] = new IndividualSoccer(UnityEngine.Random.Range(1,6),soccers[totalSoccer+totalExtraBall-7].spawnTime+12,1);
				soccers[totalSoccer+totalExtraBall-3] = new IndividualSoccer(UnityEngine.Random.Range(1,6),soccers[totalSoccer+totalExtraBall-7].spawnTime+16,2);
				soccers[totalSoccer+totalExtraBall-2] = new IndividualSoccer(UnityEngine.Random.Range(1,6),soccers[totalSoccer+totalExtraBall-7].spawnTime+20,2);
				soccers[totalSoccer+totalExtraBall-1] = new IndividualSoccer(UnityEngine.Random.Range(1,6),soccers[totalSoccer+totalExtraBall-7].spawnTime+24,2);
			}
		}

		reader.Dispose();
	
	}

}
