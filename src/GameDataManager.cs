/*
 * Keeps the player's progress in ES2 storage, with one key per value, and shares it through the
 * static Instance and static totals. Awake creates empty lists, reads the win count from
 * PlayerPrefs and calls LoadGameData. That fills 200 stage entries, 8 ingredient levels, 8 drink
 * levels, 6 tool levels and 50 achievement values. To persist a change, callers edit a list entry
 * and then call the matching Save method with its index. Gold goes through UpdateGold, which saves
 * the total and updates the UI in one call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Progress for one stage. _stageId matches the list index used by LoadGameData and
/// SaveStageGameData.
/// </summary>
[System.Serializable]
public class StageSaveData
{
    public int _stageId;
    public bool _isUnlocked;
    public int _starCount;
    public double _highScore;
}

public class GameDataManager : MonoBehaviour
{
    public static float TotalCoinCollect;
    public static float TotalTipsBuff;
    /// <summary>
    /// Stored in PlayerPrefs rather than ES2, so the win count is kept apart from the rest of the
    /// save.
    /// </summary>
    public static int TotalWins;
    public static GameDataManager Instance;
    public List<StageSaveData> _stageSaveDataList;
    public List<int> _ingrediendtUpgradeLevel;
    public List<int> _drinkUpgradeLevel;
    public List<int> _toolsUpgradeLevel;
    public List<float> _achievementSaveDataList;
    public bool _cheatsOn;
    public bool _isFirstTime = true;

    public void Awake()
    {
        Instance = this;
        _stageSaveDataList = new List<StageSaveData>();
        _ingrediendtUpgradeLevel = new List<int>();
        _drinkUpgradeLevel = new List<int>();
        _toolsUpgradeLevel = new List<int>();
        _achievementSaveDataList = new List<float>();
        TotalWins = PlayerPrefs.GetInt("TotalGameWin", 0);
        LoadGameData();
        // The cheat runs only after LoadGameData, because it indexes the 200 stage entries that
        // LoadGameData creates.
        if (_cheatsOn)
        {
            CitActive();
        }
    }

    public void CitActive()
    {
        // The cheat marks all 200 stage slots as cleared and saves them, then reloads the save.
        for (int j = 0; j < 200; j++)
        {
            _stageSaveDataList[j]._isUnlocked = true;
            _stageSaveDataList[j]._starCount = 3;
            _stageSaveDataList[j]._highScore = 10000;
            // Keys format the index with at least two digits, so stage 7 uses _07 and stage 150
            // uses _150.
            ES2.Save(_stageSaveDataList[j]._isUnlocked, "StageSaveData_stageUnlock_" + j.ToString("00"));
            ES2.Save(_stageSaveDataList[j]._starCount, "StageSaveData_stageStarCount_" + j.ToString("00"));
            ES2.Save(_stageSaveDataList[j]._highScore, "StageSaveData_stageHighScore_" + j.ToString("00"));
        }
        UpdateGold(100763460.9f);
        LoadGameData();
    }

    public static void UpdateWinCount()
    {
        TotalWins++;
        PlayerPrefs.SetInt("TotalGameWin", TotalWins);
    }

    /// <summary>
    /// Counts unlocked stages from the start up to the first locked one. For example, if stages 0
    /// to 2 are unlocked, 3 is locked and 5 is unlocked, the result is 3.
    /// </summary>
    public int GetStageUnlockCount()
    {
        int count = 0;
        for (int i = 0; i < _stageSaveDataList.Count; i++)
        {
            if (_stageSaveDataList[i]._isUnlocked)
            {
                count += 1;
            }
            else
            {
                return count;
            }
        }
        return count;
    }

    public void Update()
    {
    }

    /// <summary>
    /// Refills the lists from the save, so a second load replaces what the first one read. Missing
    /// keys are written with defaults so that later plain Load calls succeed.
    /// </summary>
    public void LoadGameData()
    {
        int i = 0;
        _stageSaveDataList.Clear();
        _ingrediendtUpgradeLevel.Clear();
        _drinkUpgradeLevel.Clear();
        _toolsUpgradeLevel.Clear();
        _achievementSaveDataList.Clear();

        // Load total coin
        if (ES2.Exists("TotalCoinCollect"))
        {
            TotalCoinCollect = ES2.Load<float>("TotalCoinCollect");
        }
        else
        {
            // When no saved total exists, the current static value is written, so the key exists
            // afterwards.
            ES2.Save(TotalCoinCollect, "TotalCoinCollect");
        }

        // Load stage progress
        for (i = 0; i < 200; i++)
        {
            StageSaveData load = new StageSaveData();
            // Only the unlock key is checked. The star and score keys are read on the assumption
            // that they exist too, because every save path here writes all three together.
            if (ES2.Exists("StageSaveData_stageUnlock_" + i.ToString("00")))
            {
                load._stageId = i;
                load._isUnlocked = ES2.Load<bool>("StageSaveData_stageUnlock_" + i.ToString("00"));
                load._starCount = ES2.Load<int>("StageSaveData_stageStarCount_" + i.ToString("00"));
                load._highScore = ES2.Load<double>("StageSaveData_stageHighScore_" + i.ToString("00"));
            }
            else
            {
                load._stageId = i;
                load._isUnlocked = false;
                load._starCount = 0;
                load._highScore = 0;
                // On a fresh save, stage 0 is unlocked and its keys are written. Other missing
                // stages stay locked and unsaved, so they are rebuilt with defaults on every load.
                if (i == 0)
                {
                    load._isUnlocked = true;
                    ES2.Save(load._isUnlocked, "StageSaveData_stageUnlock_" + i.ToString("00"));
                    ES2.Save(load._starCount, "StageSaveData_stageStarCount_" + i.ToString("00"));
                    ES2.Save(load._highScore, "StageSaveData_stageHighScore_" + i.ToString("00"));
                }
            }
            _stageSaveDataList.Add(load);
        }

        // Load ingredient upgrade level
        for (i = 0; i < 8; i++)
        {
            if (ES2.Exists("IngrediendsUpgrade_Level_" + i.ToString("00")))
            {
                _ingrediendtUpgradeLevel.Add(ES2.Load<int>("IngrediendsUpgrade_Level_" + i.ToString("00")));
            }
            else
            {
                ES2.Save(1, "IngrediendsUpgrade_Level_" + i.ToString("00"));
                _ingrediendtUpgradeLevel.Add(1);
            }
        }

        // Load drink upgrade level
        for (i = 0; i < 8; i++)
        {
            if (ES2.Exists("DrinksUpgrade_Level_" + i.ToString("00")))
            {
                _drinkUpgradeLevel.Add(ES2.Load<int>("DrinksUpgrade_Level_" + i.ToString("00")));
            }
            else
            {
                ES2.Save(1, "DrinksUpgrade_Level_" + i.ToString("00"));
                _drinkUpgradeLevel.Add(1);
            }
        }

        // Load Tools upgrade level
        for (i = 0; i < 6; i++)
        {
            if (ES2.Exists("ToolsUpgrade_Level_" + i.ToString("00")))
            {
                _toolsUpgradeLevel.Add(ES2.Load<int>("ToolsUpgrade_Level_" + i.ToString("00")));
            }
            else
            {
                ES2.Save(1, "ToolsUpgrade_Level_" + i.ToString("00"));
                _toolsUpgradeLevel.Add(1);
            }
        }

        // Achievement data
        for (i = 0; i < 50; i++)
        {
            if (ES2.Exists("AchievementDataProgress_" + i.ToString("00")))
            {
                _achievementSaveDataList.Add(ES2.Load<float>("AchievementDataProgress_" + i.ToString("00")));
            }
            else
            {
                ES2.Save(0f, "AchievementDataProgress_" + i.ToString("00"));
                _achievementSaveDataList.Add(0);
            }
        }
    }

    /// <summary>
    /// Writes back one stage entry after the caller has changed it. The index must be between 0 and
    /// 199.
    /// </summary>
    public void SaveStageGameData(int i)
    {
        _stageSaveDataList[i]._stageId = i;
        ES2.Save(_stageSaveDataList[i]._isUnlocked, "StageSaveData_stageUnlock_" + i.ToString("00"));
        ES2.Save(_stageSaveDataList[i]._starCount, "StageSaveData_stageStarCount_" + i.ToString("00"));
        ES2.Save(_stageSaveDataList[i]._highScore, "StageSaveData_stageHighScore_" + i.ToString("00"));
    }

    public static float GetTotalGoldCollected()
    {
        return TotalCoinCollect;
    }

    /// <summary>
    /// Adds the value to the total, so a negative value lowers it. It then saves the new total and
    /// raises the coin UI update.
    /// </summary>
    public static void UpdateGold(float value)
    {
        TotalCoinCollect += value;
        ES2.Save(TotalCoinCollect, "TotalCoinCollect");
        EventManager.UpdateTotalUICoinMethod();
    }

    /// <summary>
    /// Saves whatever the list holds at id, so the caller must update the list first. The drink and
    /// tool versions work the same way.
    /// </summary>
    public void SaveIngredientLevel(int id)
    {
        ES2.Save(_ingrediendtUpgradeLevel[id], "IngrediendsUpgrade_Level_" + id.ToString("00"));
    }

    public void SaveDrinkLevel(int id)
    {
        ES2.Save(_drinkUpgradeLevel[id], "DrinksUpgrade_Level_" + id.ToString("00"));
    }

    public void SaveToolsLevel(int id)
    {
        ES2.Save(_toolsUpgradeLevel[id], "ToolsUpgrade_Level_" + id.ToString("00"));
    }

    /// <summary>
    /// Progress is taken from GameContentManager's achievement record, so that record is where
    /// progress has to be changed before this call.
    /// </summary>
    public void SaveAchievementProgress(int id)
    {
        _achievementSaveDataList[id] = GameContentManager.Instance._achievementDataItems[id]._progress;
        ES2.Save(_achievementSaveDataList[id], "AchievementDataProgress_" + id.ToString("00"));
    }

    /// <summary>
    /// Reads storage directly, not the list. The key exists for ids 0 to 49 because LoadGameData
    /// writes any that are missing.
    /// </summary>
    public float LoadAchievementProgress(int id)
    {
        return ES2.Load<float>("AchievementDataProgress_" + id.ToString("00"));
    }
}
