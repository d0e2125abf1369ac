/*
 * Data-only component linking an object to a chapter, level, ID and levelID.
 */
using UnityEngine;

public class SubLevel : MonoBehaviour {
	public GameData_mc.Chapter chapter;
	public GameData_mc.Level level;
	public int ID;
	public int levelID;

}
