/*
 * Keeps two scaled clocks, one for the game and one for the UI, as static state shared by every
 * caller. Each clock is Time.deltaTime times its multiplier, or 0 while its pause flag is set. The
 * pause flag and a zero multiplier are separate ways to stop a clock, and each must be undone by
 * its own call. Example: deltaTime 0.02 with gameTimeMultiplier 0.5 gives gameDeltaTime 0.01.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class TimeManager : MonoBehaviour
{

    static bool isUIPaused;
    static bool isGamePaused;

    public static float uiTimeMultiplier = 1;
    public static float gameTimeMultiplier = 1;

    public static void SetGameTime(float time)
    {
      gameTimeMultiplier   = time ;
    }
    public static void SetUiTime(float time)
    {
       uiTimeMultiplier   = time;
    }

    public static void ResetGameTime()
    {
        gameTimeMultiplier = 1;
    }

    public static void PauseGameTime ()
    {
		IsGamePaused = true;
    }

    public static void UnPauseGameTime ()
    {
		IsGamePaused = false;
    }
    
    public static void PauseUITime ()
    {
		IsUIPaused = true;
    }

    public static void UnPauseUITime ()
    {
		IsUIPaused = false;
    }

    public static void ResetUiTime()
    {
        uiTimeMultiplier = 1;
    }

    /// <summary>
    /// Stops UI time through the multiplier, not the IsUIPaused flag, so ResetUiTime undoes it and
    /// UnPauseUITime does not.
    /// </summary>
    public static void PauseUiTime()
    {
        uiTimeMultiplier = 0;
    }
    

    /// <summary>
    /// RotateAxis reads this instead of Time.deltaTime, so game motion follows both the pause flag
    /// and the speed multiplier.
    /// </summary>
    public static float gameDeltaTime
    {
        get
        {
            return IsGamePaused ? 0 : Time.deltaTime * gameTimeMultiplier;
        }
    }

    

    
    public static float uiDeltaTime
    {
        get
        {
            return IsUIPaused ? 0 : Time.deltaTime * uiTimeMultiplier;
        }
    }

    public static bool IsGamePaused
    {
        get
        {
            return isGamePaused;
        }

        set
        {
            isGamePaused = value;
        }
    }

    public static bool IsUIPaused
    {
        get
        {
            return isUIPaused;
        }

        set
        {
            isUIPaused = value;
        }
    }
    
    /// <summary>
    /// Returns UTC, so stored times don't depend on the device time zone.
    /// </summary>
    public static DateTime CurrentTime()
    {
        return DateTime.UtcNow;
    }
    
}
