/*
 * Loads the game's static content tables at startup and shares them through the static Instance.
 * Awake sets Instance and creates three price lists of eight zeros each. It then reads six JSON
 * text assets from Resources, and a loader for each table turns its asset into a list of records.
 * Other components depend on Instance being set: FoodSlot reads the tool price list on game start,
 * and GameDataManager reads achievement progress when it saves.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class GameContentManager : MonoBehaviour
{
    public List<StageDataClass> _items;
    public List<FoodDataClass> _foodDataItems;
    public List<DrinkDataClass> _drinkDataItems;
    public List<ToolsDataClass> _toolsDataItems;
    public List<AchievementDataClass> _achievementDataItems;
    public List<MicroAchievementDataClass> _microAchievementDataItems;
    /// <summary>
    /// Valid indexes are 0 to 7. Awake fills every entry with zero, so reads by index succeed
    /// before any price is set.
    /// </summary>
    public List<float> _foodPrice;
    public List<float> _drinkPrice;
    public List<float> _toolPrice;

    public static GameContentManager Instance;

    private void Awake()
    {
        Instance = this;

        _foodPrice = new List<float>();
        _drinkPrice = new List<float>();
        _toolPrice = new List<float>();
        // Each list gets eight entries, so an index of 8 or more throws.
        for (int i = 0; i < 8; i++)
        {
            _foodPrice.Add(0);
            _drinkPrice.Add(0);
            _toolPrice.Add(0);
        }
        LoadTables();
    }

    /// <summary>
    /// Each asset is looked up by name. A missing asset makes Resources.Load return null, so
    /// reading its text throws and the tables after it stay unloaded.
    /// </summary>
    private void LoadTables()
    {
        TextAsset load = Resources.Load<TextAsset>("StageData");
        _items = LoadStageData(load.text);

        load = Resources.Load<TextAsset>("FoodData");
        _foodDataItems = LoadFoodData(load.text);

        load = Resources.Load<TextAsset>("DrinkData");
        _drinkDataItems = LoadDrinkData(load.text);

        load = Resources.Load<TextAsset>("ToolsData");
        _toolsDataItems = LoadToolsData(load.text);

        load = Resources.Load<TextAsset>("AchievementData");
        _achievementDataItems = LoadAchievementData(load.text);

        load = Resources.Load<TextAsset>("MicroAchievementData");
        _microAchievementDataItems = LoadMicroAchievementData(load.text);
    }

    /// <summary>
    /// Each loader expects a JSON array of objects and turns each object into one record, in array
    /// order. Where a constructor takes an id, the id is the object's array index.
    /// </summary>
    private List<MicroAchievementDataClass> LoadMicroAchievementData(string json)
    {
        // The whole text is parsed at once, so malformed JSON throws before any record is added.
        JsonData jsonData = JsonMapper.ToObject(json);

        List<MicroAchievementDataClass> items = new List<MicroAchievementDataClass>();
        for (int i = 0; i < jsonData.Count; i++)
        {
            // Decimal fields are read through the value's text and float.Parse, so JSON numbers
            // written with or without a fraction both work. The (int) casts used elsewhere need
            // the value to be stored as an integer.
            items.Add(new MicroAchievementDataClass(i)
            {
                _name = ((string)jsonData[i]["Name"]),
                _objective = ((string)jsonData[i]["Objective"]),
                _goal = float.Parse(System.Convert.ToString(jsonData[i]["Goal"])),
                _description = ((string)jsonData[i]["Description"]),
                _buff = float.Parse(System.Convert.ToString(jsonData[i]["Buff"])),
            }
            );
        }
        return items;
    }

    private List<AchievementDataClass> LoadAchievementData(string json)
    {
        JsonData jsonData = JsonMapper.ToObject(json);

        List<AchievementDataClass> items = new List<AchievementDataClass>();
        for (int i = 0; i < jsonData.Count; i++)
        {
            // For the same index, _progress is the value that
            // GameDataManager.SaveAchievementProgress copies into its save.
            items.Add(new AchievementDataClass(i)
            {
                _name = ((string)jsonData[i]["Name"]),
                _goal = float.Parse(System.Convert.ToString(jsonData[i]["Goal"])),
                _achieved = ((int)jsonData[i]["Achieved"]),
                _progress = float.Parse(System.Convert.ToString(jsonData[i]["Progress"])),
            }
            );
        }
        return items;
    }
    private List<ToolsDataClass> LoadToolsData(string json)
    {
        JsonData jsonData = JsonMapper.ToObject(json);

        List<ToolsDataClass> items = new List<ToolsDataClass>();
        for (int i = 0; i < jsonData.Count; i++)
        {
            // Tool rows have ten per-level effect values where food and drink rows have a price.
            items.Add(new ToolsDataClass
            {
                _stageId = ((int)jsonData[i]["Stage"]),
                _name = ((string)jsonData[i]["Item"]),
                _type = ((string)jsonData[i]["Type"]),
                _baseUpgradeCost = ((int)jsonData[i]["COST"]),
                _effectLevel_1 = float.Parse(System.Convert.ToString(jsonData[i]["Level_1"])),
                _effectLevel_2 = float.Parse(System.Convert.ToString(jsonData[i]["Level_2"])),
                _effectLevel_3 = float.Parse(System.Convert.ToString(jsonData[i]["Level_3"])),
                _effectLevel_4 = float.Parse(System.Convert.ToString(jsonData[i]["Level_4"])),
                _effectLevel_5 = float.Parse(System.Convert.ToString(jsonData[i]["Level_5"])),
                _effectLevel_6 = float.Parse(System.Convert.ToString(jsonData[i]["Level_6"])),
                _effectLevel_7 = float.Parse(System.Convert.ToString(jsonData[i]["Level_7"])),
                _effectLevel_8 = float.Parse(System.Convert.ToString(jsonData[i]["Level_8"])),
                _effectLevel_9 = float.Parse(System.Convert.ToString(jsonData[i]["Level_9"])),
                _effectLevel_10 = float.Parse(System.Convert.ToString(jsonData[i]["Level_10"])),
                _desc = ((string)jsonData[i]["Desc"]),
                _symbol = ((string)jsonData[i]["Symbol"]),
            }
            );
            // items[i] is the record just added, because exactly one record is appended on each
            // pass. SetUp then builds its effect list, indexed by level.
            items[i].SetUp();
        }
        return items;
    }

    private List<DrinkDataClass> LoadDrinkData(string json)
    {
        JsonData jsonData = JsonMapper.ToObject(json);

        List<DrinkDataClass> items = new List<DrinkDataClass>();
        for (int i = 0; i < jsonData.Count; i++)
        {
            // Drink and food rows have the same layout and are read the same way. They differ only
            // in the asset they come from.
            items.Add(new DrinkDataClass
            {
                _stageId = ((int)jsonData[i]["Stage"]),
                _name = ((string)jsonData[i]["Item"]),
                _type = ((string)jsonData[i]["Type"]),
                _baseUpgradeCost = ((int)jsonData[i]["COST"]),
                _baseFoodPrice = ((int)jsonData[i]["PRICE"]),
                _desc = ((string)jsonData[i]["Desc"]),
                _unlockAt = ((int)jsonData[i]["UnlockAt"])
            }
            );
        }
        return items;
    }

    private List<FoodDataClass> LoadFoodData(string json)
    {
        JsonData jsonData = JsonMapper.ToObject(json);

        List<FoodDataClass> items = new List<FoodDataClass>();
        for (int i = 0; i < jsonData.Count; i++)
        {
            items.Add(new FoodDataClass
            {
                _stageId = ((int)jsonData[i]["Stage"]),
                _name = ((string)jsonData[i]["Item"]),
                _type = ((string)jsonData[i]["Type"]),
                _baseUpgradeCost = ((int)jsonData[i]["COST"]),
                _baseFoodPrice = ((int)jsonData[i]["PRICE"]),
                _desc = ((string)jsonData[i]["Desc"]),
                _unlockAt = ((int)jsonData[i]["UnlockAt"])
            }
            );
        }
        return items;
    }

    private List<StageDataClass> LoadStageData(string json)
    {
        JsonData jsonData = JsonMapper.ToObject(json);

        List<StageDataClass> items = new List<StageDataClass>();
        for(int i = 0; i < jsonData.Count; i++)
        {
            // Stage ids come from the row index, so the first row becomes stage 0.
            items.Add(new StageDataClass(i)
            {
                _chapter = ((int)jsonData[i]["CHAPTER"]),
                _stage = ((int)jsonData[i]["STAGE"]),
                _time = ((int)jsonData[i]["TIME"]),
                _goal = ((int)jsonData[i]["GOAL"]),
                _wave = ((int)jsonData[i]["WAVE"]),
                _star1 = ((int)jsonData[i]["STAR1"]),
                _star2 = ((int)jsonData[i]["STAR2"]),
                _star3 = ((int)jsonData[i]["STAR3"]),
                _gold_reward = ((int)jsonData[i]["GOLD REWARD"]),
                _diamond_reward = ((int)jsonData[i]["DIAMOND REWARD"]),
            }
            );
        }
        return items;
    }
}
