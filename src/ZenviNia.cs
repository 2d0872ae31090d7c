/*
 * Asset of per-level arrays; GameManager shows levelObjectives[currentLevel] as the objective
 * text.
 */
using UnityEngine;


[CreateAssetMenu]
public class ZenviNia : ScriptableObject {
	public static ZenviNia instance;
	#region LevelSettings
	public int[] levelTimes;
	public string[] levelObjectives;
	#endregion

}
