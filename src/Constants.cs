/*
 * Holds game-wide state in static fields that scripts share without instances. It covers run flags
 * read by Bear and set by the collision scripts, counters such as totalCoins, and ad-removal
 * helpers backed by PlayerPrefs. Reset clears only the run flags and coins.
 */
using UnityEngine;



public static class Constants
{

	
	public static bool isAdsEnabled = true;
    public static bool isGameOver;
	public static bool isGamePaused;
	public static bool isMissionFailed;
	public static bool isCrashed;
	public static bool isShowingObjective;
	public static int totalCoins;
    public static GameMode CurrentGameMode = GameMode.CareerMode;

	
	public static int mm = 0;
	public static int ss = 20;
	
	public static int totalCash;

	public static int totalLevels = 12;
	public static int levelNo;
	

	public static bool isRestoreButtonDisabled()
	{
        // Keys that were never saved read as 0, so both purchases must be stored as 1.
        return PlayerPrefs.GetInt("removeads") == 1 && PlayerPrefs.GetInt("unlocked") == 1;
	}

	public static bool purchasingWeapon;

	public static void DisableAds()
	{
		PlayerPrefs.SetInt("removeads", 1);
		// Saved before the ad calls, so the flag stays written even if one of them throws.
		PlayerPrefs.Save();
		
		isAdsEnabled = false;


        AdMob.RemoveAds();
        LeadBoltWrapper.DestroyAds();
	}

	public static void Reset()
	{
		isGameOver = false;
		isCrashed = false;
		isGamePaused = false;
		isMissionFailed = false;
		totalCoins = 0;
	}
}
