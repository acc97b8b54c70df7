/*
 * Holds game-wide settings and progress as static fields, shared by every script without an
 * instance.
 */
using UnityEngine;


public class Static {
	public static bool isRevers = false;
	public static bool isAcel;
	public static bool isColorize = true;
	public static bool isPlayingSound = false;
	public static bool isStartedPlay = false;
	public static bool toShowPause = false;
	public static bool isSound;
	public static bool isMusicAndSFX;
	public static bool isSFXonly;
	public static bool isSFX;
	public static bool isVibro;
	public static bool isPaused;
	public static bool isLose;
	public static float koef = 1.0f;
	/// <summary>
	/// Score copies this at Start as its points gained per second.
	/// </summary>
	public static float velocity = 1.0f;
	//number of audio
	public static int audioInd = 0;
	//the current level of each stage
	public static int[] level = new int[4];
	//maximal number of each level
	public static int[] Maxlevel = new int[4]{ 20, 20, 10, 10 };
	/// <summary>
	/// Selects the stage; it indexes level, Maxlevel, stage and stageName, which all hold four
	/// entries.
	/// </summary>
	public static int stageInd = 0;
	public static int MaxStageCount = 3;
	//Prefix name of stage
	public static string[] stage = new string[4]{ "", "R", "Space", "SpaceR" };
	/// <summary>
	/// Display names in the same order as the stage prefixes above.
	/// </summary>
	public static string[] stageName = new string[4]{ "Tube stage", "Tube revers", "Space stage", "Space revers" };
}
