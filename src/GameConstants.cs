/*
 * Static fields that hold state shared across scripts and scenes. Being static, they keep their
 * values through scene loads for the whole app run. GameManager reads TakeToSs, PlayLevel and
 * takeToMm to choose its screen, and unlockNextLevel and addCoins to route rewarded-video rewards.
 */
using System;
using UnityEngine;

public class GameConstants
{
	public static int currentLevel;
    public static bool PlayLevel = false;
    public static bool TakeToSs = false;
	public static bool isWatchVideoLevel;
    public static bool isFirstTime = true;

    public static bool takeToMm = false;
    public static bool gameJustStarted = false;

    public static bool levelComplete = false;
    public static bool levelFailed = false;

    public static int TotalLevels = 16; 

    public static int currentRobot;

    public static bool addCoins; 
    public static int reasonOfFailure;
    public static bool isShowingWarning;
	public static long gameStartTime;
	public static TimeSpan difference;
	public static bool adjustTimer;
    public static bool unlockNextLevel;
    public static int levelFailCount = 0;
}
