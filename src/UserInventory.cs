/*
 * Keeps the player's saved progress as one object stored with JsonUtility under the PlayerPrefs
 * key inventory: soft currency, avatars, unlocked locks and per-id progress counters. It also
 * answers cup queries from the game configuration. Every read of currentInventory parses a fresh
 * object and every assignment saves it, so each helper reads, changes and assigns back. A change
 * to a returned object that is not assigned back is lost. Cup lookups build a new Cup for each
 * configured entry and return the first match in configuration order.
 */
using UnityEngine;

using System.Linq;
using System.Collections.Generic;

[System.Serializable]
public class UserInventory
{
    //shared accross
    static UserInventory currentInventoryInternal;
    /// <summary>
    /// The getter reloads from PlayerPrefs on every access; the setter stores the value and saves
    /// at once.
    /// </summary>
    public static UserInventory currentInventory
    {
        get
        {
            LoadInventory();
            return currentInventoryInternal;
        }
        set
        {
            currentInventoryInternal = value;
            SaveInventory();
        }
    }


    /// <summary>
    /// Returns currentProCupOverride when it is set. Otherwise it returns the first pro cup whose
    /// CanBePlayed is true, or null if none qualifies.
    /// </summary>
    public static Cup GetCurrentProCup()
    {

        if (currentProCupOverride != null)
        {
            return currentProCupOverride;
        }

        for (int i = 0; i < GameConfiguration.instance.cupsConfiguration.cups.Length; i++)
        {
            Cup cup = new Cup(GameConfiguration.instance.cupsConfiguration.cups[i]);
            if (cup.IsPro() && cup.CanBePlayed())
            {
                return cup;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first pro cup whose avatar reward name equals avatarName, or null; casual cups
    /// are never returned.
    /// </summary>
    public static Cup GetCupWithAvatarAward(string avatarName)
    {
        for (int i = 0; i < GameConfiguration.instance.cupsConfiguration.cups.Length; i++)
        {
            Cup cup = new Cup(GameConfiguration.instance.cupsConfiguration.cups[i]);
            if (cup.IsPro() && cup.GetAvatarRewardName() == avatarName)
            {
                return cup;
            }
        }
        return null;
    }

    /// <summary>
    /// -1 means not yet computed. The result starts at 0 and only grows, so it is never negative
    /// and the scan runs at most once.
    /// </summary>
    static float proCupsMaxDate = -1;

    /// <summary>
    /// Largest endDate among the pro cups, parsed as a float; with no pro cups the result is 0.
    /// Example: end dates 5, x and 12 give 12, since x counts as 0.
    /// </summary>
    public static float ProCupsMaxDate
    {
        get
        {
            if (proCupsMaxDate < 0)
            {
                float maxDate = 0;
                for (int i = 0; i < GameConfiguration.instance.cupsConfiguration.cups.Length; i++)
                {
                    Cup cup = new Cup(GameConfiguration.instance.cupsConfiguration.cups[i]);
                    if (cup.IsPro())
                    {
                        float date = 0;
                        // TryParse sets date to 0 on failure, so an unreadable entry cannot raise
                        // the maximum.
                        float.TryParse(cup.properties.endDate, out date);
                        maxDate = Mathf.Max(maxDate, date);
                    }
                } proCupsMaxDate = maxDate;
            }
            return proCupsMaxDate;
        }
    }

    /// <summary>
    /// First non-pro cup in configuration order, or null.
    /// </summary>
    public static Cup GetCurrentCasualCup()
    {
        for (int i = 0; i < GameConfiguration.instance.cupsConfiguration.cups.Length; i++)
        {
            Cup cup = new Cup(GameConfiguration.instance.cupsConfiguration.cups[i]);
            if (!cup.IsPro())
            {
                return cup;
            }
        }
        return null;
    }

    static void LoadInventory()
    {
        string saved = PlayerPrefs.GetString("inventory", string.Empty);
        // With no saved data, builds a default: Player1 as the current and only unlocked avatar,
        // and empty lock and progress arrays. The default is not written to PlayerPrefs until
        // something assigns currentInventory.
        if (saved == string.Empty)
        {
            currentInventoryInternal = new UserInventory();
            currentInventoryInternal.currentAvatar = "Player1";

            List<string> unlockedAvatars = new List<string>();
            
            unlockedAvatars.Add(currentInventoryInternal.currentAvatar);
            currentInventoryInternal.unlockedAvatars = unlockedAvatars.ToArray();
            currentInventoryInternal.unlockedLocks = new List<string>().ToArray();
            currentInventoryInternal.idProgression = new List<IdProgress>().ToArray();
            currentInventoryInternal.missionSavedProgression = new List<IdProgress>().ToArray();
        }
        else
        {
            currentInventoryInternal = JsonUtility.FromJson<UserInventory>(saved);
        }
    }

    static void SaveInventory()
    {
        // JsonUtility skips static fields, so currentProCupOverride is not saved.
        string saved = JsonUtility.ToJson(currentInventoryInternal);
        PlayerPrefs.SetString("inventory", saved);
    }





    #region avatar progress
 
    /// <summary>
    /// Avatar progress shares the idProgression array, keyed by the avatar name.
    /// </summary>
    public static void AdvanceAvatarProgress(string avatarName)
    {
        AdvanceIdProgress(avatarName);
    }




    /// <summary>
    /// Adds one to the counter for id, creating it at 1 if absent, then saves. Example: the first
    /// call for Player3 stores 1 and the next raises it to 2.
    /// </summary>
    public static void AdvanceIdProgress(string id)
    {
        UserInventory inv = UserInventory.currentInventory;
        List<IdProgress> progresion;
        // A null array counts as empty.
        if (inv.idProgression == null)
        {
            progresion = new List<IdProgress>();
        }
        else
        {
            progresion = new List<IdProgress>(inv.idProgression);
        }

        bool found = false;
        foreach (var item in progresion)
        {
            if (item.id == id)
            {
                // The list copy holds the same IdProgress objects, so this changes the entry that
                // is written back.
                item.progress++;
                found = true;
                Debug.Log("FOUND, ADVANCING");
                break;
            }
        }
        if (!found)
        {
            IdProgress p = new IdProgress();
            p.id = id;
            p.progress = 1;
            progresion.Add(p);
        }
        // Writing the array back and assigning inv is what saves the change.
        inv.idProgression = progresion.ToArray();
        UserInventory.currentInventory = inv;
    }

    public static int GetAvatarProgress(string avatarName)
    {
        return GetIdProgress(avatarName);
    }

    /// <summary>
    /// Returns 0 when the array is null or has no entry for id; otherwise the first matching entry
    /// wins.
    /// </summary>
    public static int GetIdProgress(string id)
    {
        UserInventory inv = UserInventory.currentInventory;
        if (inv.idProgression == null) { return 0; }
        for (int i = 0; i < inv.idProgression.Length; i++)
        {
            if (inv.idProgression[i].id == id) { return inv.idProgression[i].progress; }
        }
        return 0;
    }

    /// <summary>
    /// Same lookup as GetIdProgress, over missionSavedProgression.
    /// </summary>
    public static int GetMissionSavedProgression(string id)
    {
        UserInventory inv = UserInventory.currentInventory;
        if (inv.missionSavedProgression == null) { return 0; }
        for (int i = 0; i < inv.missionSavedProgression.Length; i++)
        {
            if (inv.missionSavedProgression[i].id == id) { return inv.missionSavedProgression[i].progress; }
        }
        return 0;
    }

    /// <summary>
    /// Overwrites the stored value for id, or appends a new entry, and saves in both cases. It
    /// reads missionSavedProgression without a null check, so the array must exist, as a fresh
    /// default inventory provides.
    /// </summary>
    public static void SetMissionSavedProgression(string id, int progress)
    {
        Debug.Log("progress of " + id + " = " + progress);
        UserInventory inv = UserInventory.currentInventory;
        for (int i = 0; i < inv.missionSavedProgression.Length; i++)
        {
            if (inv.missionSavedProgression[i].id == id)
            {
                inv.missionSavedProgression[i].progress = progress;
                UserInventory.currentInventory = inv;
                return;
            }
        }

        List<IdProgress> progresion = new List<IdProgress>(inv.missionSavedProgression);
        IdProgress p = new IdProgress();
        p.id = id;
        p.progress = progress;
        progresion.Add(p);

        inv.missionSavedProgression = progresion.ToArray();
        UserInventory.currentInventory = inv;
        return;
    }

    #endregion

    #region currency
    /// <summary>
    /// Each call reloads the inventory from PlayerPrefs.
    /// </summary>
    public static int GetSoftCurrency()
    {
        return UserInventory.currentInventory.softCurrency;
    }

    /// <summary>
    /// returns true if the amount could be spent, false if not enough money
    /// </summary>
    public static bool SpendSoftCurrency(int ammountToSpend)
    {
        int currentCurrency = GetSoftCurrency();


        // Example: with 100, spending 30 stores 70 and returns true; spending 150 changes nothing
        // and returns false.
        if (currentCurrency >= ammountToSpend)
        {
            SetSoftCurrency(currentCurrency - ammountToSpend);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Goes through SetSoftCurrency, so the new total is saved right away.
    /// </summary>
    public static void GainSoftCurrency(int ammountToGain)
    {
        int currentCurrency = GetSoftCurrency();
        SetSoftCurrency(currentCurrency + ammountToGain);
    }

    /// <summary>
    /// Replaces the balance outright and saves.
    /// </summary>
    public static void SetSoftCurrency(int value)
    {
        UserInventory inv = UserInventory.currentInventory;
        inv.softCurrency = value;
        UserInventory.currentInventory = inv;
    }
    #endregion

    #region locks
    /// <summary>
    /// Returns the array parsed on this read; changing it is not saved.
    /// </summary>
    public static string[] GetUnlockedLocks()
    {
        return UserInventory.currentInventory.unlockedLocks;
    }

    /// <summary>
    /// Returns early if the lock is already unlocked, so this never adds a duplicate.
    /// </summary>
    public static void SetUnlockedLock(string lockId)
    {
        if (IsLockUnlocked(lockId)) { return; }
        UserInventory inv = UserInventory.currentInventory;
        List<string> unlockedLocks = new List<string>(inv.unlockedLocks);
        unlockedLocks.Add(lockId);
        inv.unlockedLocks = unlockedLocks.ToArray();
        UserInventory.currentInventory = inv;
    }

    /// <summary>
    /// Copies the saved ids into a list and searches it.
    /// </summary>
    public static bool IsLockUnlocked(string lockId)
    {
        List<string> unlockedLocks = new List<string>(UserInventory.currentInventory.unlockedLocks);
        return unlockedLocks.Contains(lockId);
    }
    #endregion

    #region avatars
    /// <summary>
    /// Only names in this list can be unlocked or made current.
    /// </summary>
    public static string[] avatarNames = new string[] {
        "Player1",
        "Player2",
        "Player3",
        "Player4",
        "Player5",
        "Player6",
        "Player7",
        "Player8",
        "Player9",
        "Player10",
        "Player11",
        "Player12",
        "Player13",
        "Player14",
        "Player15",
    };

    public static bool IsAvatarUnlocked(string name)
    {
        return UserInventory.currentInventory.unlockedAvatars.Contains(name);
    }

    /// <summary>
    /// Ignores names outside avatarNames and names already unlocked; otherwise it appends the name
    /// and saves.
    /// </summary>
    public static void UnlockAvatar(string name)
    {
        UserInventory inventory = UserInventory.currentInventory;
        if (avatarNames.Contains(name) && !inventory.unlockedAvatars.Contains(name))
        {
            List<string> unlockedAvatars = inventory.unlockedAvatars.ToList();
            unlockedAvatars.Add(name);
            inventory.unlockedAvatars = unlockedAvatars.ToArray();
            UserInventory.currentInventory = inventory;
        }
    }

    /// <summary>
    /// The name must be both known and unlocked; any other name is ignored without notice.
    /// </summary>
    public static void SetCurrentAvatar(string name)
    {
        UserInventory inventory = UserInventory.currentInventory;
        if (avatarNames.Contains(name) && inventory.unlockedAvatars.Contains(name))
        {
            inventory.currentAvatar = name;
            UserInventory.currentInventory = inventory;
        }

    }

    public static string[] GetUnlockedAvatars()
    {
        return UserInventory.currentInventory.unlockedAvatars;
    }

    public static string GetCurrentAvatar()
    {
        return UserInventory.currentInventory.currentAvatar;
    }
    #endregion

    /// <summary>
    /// The public instance fields below are what JsonUtility saves.
    /// </summary>
    [SerializeField]
    public int softCurrency;
    [SerializeField]
    public string currentAvatar;
    [SerializeField]
    public string[] unlockedAvatars;
    [SerializeField]
    public string[] unlockedLocks;
    [SerializeField]
    public IdProgress[] idProgression;
    [SerializeField]
    public IdProgress[] missionSavedProgression;

    /// <summary>
    /// When set, GetCurrentProCup returns this cup instead of scanning the configuration. It is
    /// static and not serialized.
    /// </summary>
    public static Cup currentProCupOverride = null;

}

/// <summary>
/// One counter keyed by a string id. It is a class, so a list copy shares its entries with the
/// array it came from.
/// </summary>
[System.Serializable]
public class IdProgress
{
    [SerializeField]
    public string id;
    [SerializeField]
    public int progress;
}
