/*
 * Static settings shared across scenes: the chosen level and cart, the sound flag (1 on, 0 off)
 * and counters.
 */
using UnityEngine;
public static class  GameConstants
{
	public static int levelNumber = 2;
	public static string PLAYER_PREF_LEVELS_UNLOCKED = "levels_unlocked";
	public static int LevelCount = 1;
	public static float TimeForWave = 10;
	public static int gamePlayCount = 0;
	public static int selectedCart = 1;
	public static int sound  = 1;

}
