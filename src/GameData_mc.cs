/*
 * Static game-wide data: weapon prices and flags, the current GameState, and progress tables for
 * 18 levels grouped three to a chapter across six chapters. Level and chapter entries are built
 * from PlayerPrefs, first by the static field initializers and then again by GetAllData.
 * GetChapterInfo sums star counts from g_levels and compares starsGot with unlock thresholds, so
 * levels and starsGot must be current before chapters are built. GetLevelInfo and GetChapterInfo
 * share static scratch fields, so only their returned structs carry meaning.
 */
using UnityEngine;

public class GameData_mc : MonoBehaviour
{
	public static int[] g_weaponPrices = new int[]{ 100, 200, 300, 400, 500};
	/// <summary>
	/// All five entries start false.
	/// </summary>
	public static bool[] g_weaponEnable = new bool[5];
	public enum GameState
	{
		InUI = 0,
		InGame = 1,
		Pause = 2,
		End = 3,
	};
	public static GameState g_gameState;
	public enum WeaponID
	{
		Gun1 = 0,
		Gun2 = 1,
		Gun3 = 2,
		Gun4 = 3,
		Gun5 = 4,
	};
	public static WeaponID g_weaponID;
	public static int g_stars;

    public static int[] g_levelScores = new int[6] { 10000, 20000, 30000, 40000, 50000, 60000 };
    public static string[] g_levelStars = new string[6] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
    public static string[] g_sublevelStars = new string[9] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };


	
	/// <chapter , level, star, islocked>
    public struct Level
    {
        public int ChapterID;
        public int LevelID;
        public int star;
        public bool isLocked;
        
        public Level(int ChapterID, int LevelID, int star, bool isLocked)
        {
            this.ChapterID = ChapterID;
            this.LevelID = LevelID;
            this.star = star;
            this.isLocked = isLocked;
        }
    }

   
	/// <chapter, islocked, starsGot, unlockStar, fullStar>
	public struct Chapter
	{
		public int ChapterID;
        public bool isLocked;
		public int starsGot;
		public int unlockStar;
		public int fullStar;
		
		public Chapter(int ChapterID, bool isLocked, int starsGot, int unlockStar, int fullStar)
		{
			this.ChapterID = ChapterID;
			this.isLocked = isLocked;
			this.starsGot = starsGot;
			this.unlockStar = unlockStar;
			this.fullStar = fullStar;
		}

	}

    /// <summary>
    /// Static initializers run in textual order. These must stay above g_chapters, or
    /// GetChapterInfo would read them as 0.
    /// </summary>
    private static int unlockForChapter_1 = 0;
    /// <summary>
    /// Each threshold is the total number of stars needed: with 8, chapter 2 opens once starsGot is
    /// 8 or more.
    /// </summary>
    private static int unlockForChapter_2 = 8;
    private static int unlockForChapter_3 = 16;
    private static int unlockForChapter_4 = 24;
    private static int unlockForChapter_5 = 32;
    private static int unlockForChapter_6 = 100;

    /// <summary>
    /// These values are copied into Chapter.fullStar. GetChapterInfo uses levelFullStar_1 for
    /// chapter 1.
    /// </summary>
    private static int levelFullStar_1 = 9;
    private static int levelFullStar_2 = 9;
    private static int levelFullStar_3 = 9;
    private static int levelFullStar_4 = 9;
    private static int levelFullStar_5 = 9;
    private static int levelFullStar_6 = 9;

    /// <summary>
    /// Built at type initialization, and it must stay above g_chapters because the chapter
    /// initializers index into it.
    /// </summary>
    public static Level[] g_levels = new Level[]
        {
            GetLevelInfo(1), GetLevelInfo(2), GetLevelInfo(3),
            GetLevelInfo(4), GetLevelInfo(5), GetLevelInfo(6),
            GetLevelInfo(7), GetLevelInfo(8), GetLevelInfo(9),
            GetLevelInfo(10), GetLevelInfo(11), GetLevelInfo(12),
            GetLevelInfo(13), GetLevelInfo(14), GetLevelInfo(15),
            GetLevelInfo(16), GetLevelInfo(17), GetLevelInfo(18)
        };
    public static Chapter[]	g_chapters = new Chapter[]
		{
			GetChapterInfo(1), GetChapterInfo(2),
			GetChapterInfo(3), GetChapterInfo(4),
			GetChapterInfo(5), GetChapterInfo(6)
		};
	/// <summary>
	/// This is zero when the static initializers run. So before GetAllData, only chapter 1 and
	/// chapters with a levelUnlocked_ key start unlocked.
	/// </summary>
	public static int starsGot;
	
	public static void GetAllData()
	{
		// starsGot is loaded first because GetChapterInfo compares it with each chapter's unlock
		// threshold.
		if (PlayerPrefs.HasKey ("starsGot_headmaster"))
		{
			starsGot = PlayerPrefs.GetInt ("starsGot_headmaster");
		}
		else
		{
			starsGot = 0;
		}
		
		// Levels are refreshed before chapters because each chapter's star total comes from these
		// entries.
		g_levels [0] = GetLevelInfo (1);
		g_levels [1] = GetLevelInfo (2);
		g_levels [2] = GetLevelInfo (3);
		g_levels [3] = GetLevelInfo (4);
		g_levels [4] = GetLevelInfo (5);
		g_levels [5] = GetLevelInfo (6);
		g_levels [6] = GetLevelInfo (7);
		g_levels [7] = GetLevelInfo (8);
		g_levels [8] = GetLevelInfo (9);
		g_levels [9] = GetLevelInfo (10);
		g_levels [10] = GetLevelInfo (11);
		g_levels [11] = GetLevelInfo (12);
		g_levels [12] = GetLevelInfo (13);
		g_levels [13] = GetLevelInfo (14);
		g_levels [14] = GetLevelInfo (15);
		g_levels [15] = GetLevelInfo (16);
		g_levels [16] = GetLevelInfo (17);
		g_levels [17] = GetLevelInfo (18);
		
		g_chapters [0] = GetChapterInfo (1);
		g_chapters [1] = GetChapterInfo (2);
		g_chapters [2] = GetChapterInfo (3);
		g_chapters [3] = GetChapterInfo (4);
		g_chapters [4] = GetChapterInfo (5);
		g_chapters [5] = GetChapterInfo (6);

	}


    /// <summary>
    /// These are shared scratch fields, overwritten by every GetLevelInfo and GetChapterInfo call.
    /// Their values mean nothing between calls.
    /// </summary>
    private static int chapterID = 0, levelID = 0, levelStar = 0, chapterStar = 0;
    private static int unlockForChapter, levelFullStar;
	private static bool chapterLocked, levelLocked;

    private static Level GetLevelInfo(int level)
    {
		
		// Levels 1–3 map to chapter 1, levels 4–6 to chapter 2, and so on; level 16 and above all
		// map to chapter 6.
		if (level < 4) { chapterID = 1; }
		else if (level < 7) { chapterID = 2; }
		else if (level < 10) { chapterID = 3; }
		else if (level < 13) { chapterID = 4; }
		else if (level < 16) { chapterID = 5; }
		else { chapterID = 6; }
		
		// Position inside the chapter, from 1 to 3: level 8 gives 8 % 3 = 2, and level 9 gives 0,
		// which becomes 3.
		levelID = level % 3;
		if (levelID == 0) { levelID = 3; }
		
		if (PlayerPrefs.HasKey("headmaster_levelstar_" + level.ToString()))
		{
			levelStar = PlayerPrefs.GetInt("headmaster_levelstar_" + level.ToString());
		} else { levelStar = 0; }
		
		// The first level of each chapter (1, 4, 7, ...) is always open. Any other level opens
		// once a levelStatus_ key exists, whatever its value.
		if (level % 3 == 1) { levelLocked = false; }
		else if (PlayerPrefs.HasKey("levelStatus_" + level.ToString())) { levelLocked = false; }
		else { levelLocked = true; }
		
        return new Level(chapterID, levelID, levelStar, levelLocked);
    }

	private static Chapter GetChapterInfo(int chapter)
	{
		// Chapter 2 sums g_levels[3], [4] and [5]. A chapter number outside 1–6 indexes outside
		// the 18-entry array and throws.
		chapterStar = g_levels [(chapter - 1) * 3].star + g_levels [(chapter - 1) * 3 + 1].star + g_levels [(chapter - 1) * 3 + 2].star;
		chapterLocked = true;
		levelFullStar = levelFullStar_1;
		// Chapter 1 keeps these defaults: a threshold of 0 and levelFullStar_1.
		unlockForChapter = 0;
		
		if (chapter == 1) {  }
		else if (chapter == 2) { unlockForChapter = unlockForChapter_2; levelFullStar = levelFullStar_2; }
		else if (chapter == 3) { unlockForChapter = unlockForChapter_3; levelFullStar = levelFullStar_3; }
		else if (chapter == 4) { unlockForChapter = unlockForChapter_4; levelFullStar = levelFullStar_4; }
		else if (chapter == 5) { unlockForChapter = unlockForChapter_5; levelFullStar = levelFullStar_5; }
		else if (chapter == 6) { unlockForChapter = unlockForChapter_6; levelFullStar = levelFullStar_6; }
		
		// starsGot > threshold - 1 is the same as starsGot >= threshold. A levelUnlocked_ key on
		// the next line opens the chapter regardless of stars.
		if (starsGot > unlockForChapter - 1) { chapterLocked = false; }
		
		if (PlayerPrefs.HasKey("levelUnlocked_" + chapter.ToString())) { chapterLocked = false; }
		
		return new Chapter(chapter, chapterLocked, chapterStar, unlockForChapter, levelFullStar);

	}
	
}
