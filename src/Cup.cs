/*
 * Runtime cup built from properties. It wraps the cup's missions and locks and decides whether the
 * cup is available from the days since first run, wrapped into a repeating cycle. It also reports
 * the time left, the avatar reward taken from the final mission, the lock state, and the progress
 * measured against the mission count.
 */
using System;
using System.Linq;
using UnityEngine;

public class Cup {
	public CupProperties properties;
	public Mission[] missions;
	public Lock[] locks;

	public Cup(CupProperties properties)
	{
		this.properties = properties;
		missions = properties.missions.Select(x => new Mission(x)).ToArray();
		// Replacing null with an empty array lets IsUnlocked treat the cup as having no locks.
		if(properties.locks ==null){
			properties.locks = new LockProperties[0];
		}
		locks = properties.locks.Select(x => new Lock(x)).ToArray();
			
	}

	public bool CanBePlayed(){
		float daysElapsed =DaysElapsed();
		float start = 0;
		// A failed parse leaves 0, so an unparseable end date makes the cup never playable.
		float.TryParse(properties.startDate,out start);
		float end = 0; 
		float.TryParse(properties.endDate,out end);
		
		return daysElapsed<end && daysElapsed >=start;
	}

	private static float DaysElapsed()
	{
		long firsTime;
		bool longParsed = long.TryParse(PlayerPrefs.GetString("FirstRun", "---"),out firsTime);
		if (!longParsed){
			firsTime = 0;
		}
		// A missing or bad FirstRun falls back to binary 0. Elapsed days wrap modulo
		// ProCupsMaxDate, so 37.5 days with a cycle of 30 gives 7.5.
		float cupCicleElapsedDays = (float)(TimeManager.CurrentTime() - DateTime.FromBinary(firsTime)).TotalDays %UserInventory.ProCupsMaxDate;
		return cupCicleElapsedDays;   
	}

    public string GetRemainingTime()
    {
		float daysElapsed =DaysElapsed();
		float end = 0; 
		float.TryParse(properties.endDate,out end);

		float remainingDays = end - daysElapsed;
		TimeSpan remainingTime = TimeSpan.FromDays(remainingDays);
		// Gives days, hours, minutes and seconds as two-digit fields joined by colons, for example
		// 02:05:30:09.
		return remainingTime.Days.ToString("00.##") + ":" + remainingTime.Hours.ToString("00.##") + ":" + remainingTime.Minutes.ToString("00.##") + ":" + remainingTime.Seconds.ToString("00.##");
    }

    public Sprite GetAvatarRewardSprite()
    {
        // The reward comes from the last mission, so an empty missions array throws here.
        return missions[missions.Length-1].GetAvatarRewardSprite();
    }

    public string GetAvatarRewardName()
    {
		return missions[missions.Length-1].GetAvatarRewardName();
    }

    public bool IsUnlocked()
    {
		// Only the first lock decides the result.
		return locks.Length == 0 || locks[0].IsUnlocked();
    }

    public bool IsPro()
    {
		return properties.isProCup;
    }

    public float NormalizedProgress()
    {
		float total = missions.Length;
		float progress = UserInventory.GetIdProgress(properties.objectId);
		return progress/total;
    }
}
