/*
 * Three tests that each start a fresh GameSession and then read the shared GameDataManager and
 * GameContentManager singletons: save defaults and the stage unlock count, shop cost and level
 * labels for preset upgrade levels, and the loaded content tables. Each session is disposed by its
 * using declaration when the test ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the menu jobs rest on: the save's defaults, the shop's prices and the tables.
/// </summary>
public class RuleTests
{
    [Fact]
    public void AFreshSaveOpensOnlyStageOneAndCountsUnlocksUpToTheFirstGap()
    {
        using GameSession game = new GameSession();
        GameDataManager data = GameDataManager.Instance;
        Assert.Equal(200, data._stageSaveDataList.Count);
        Assert.True(data._stageSaveDataList[0]._isUnlocked);
        // Stage one starts unlocked although no unlock key for it is stored.
        Assert.False(ES2.Exists("StageSaveData_stageUnlock_01"));
        Assert.All(data._ingrediendtUpgradeLevel.Concat(data._drinkUpgradeLevel).Concat(data._toolsUpgradeLevel), level => Assert.Equal(1, level));
        Assert.Equal(0, data.LoadAchievementProgress(49));
        Assert.Equal(1, data.GetStageUnlockCount());
        // The count stops at the first locked stage: unlocking stage 3 over a gap at stage 2
        // leaves it at 1, and filling the gap makes it 3.
        data._stageSaveDataList[2]._isUnlocked = true;
        Assert.Equal(1, data.GetStageUnlockCount());
        data._stageSaveDataList[1]._isUnlocked = true;
        Assert.Equal(3, data.GetStageUnlockCount());
    }

    [Fact]
    public void UpgradeCostsRiseWithTheLevelAndStopAtMax()
    {
        using GameSession game = new GameSession().ToStageSelect();
        GameDataManager data = GameDataManager.Instance;
        // The levels are set before the shop opens so that its rows are built from them.
        data._ingrediendtUpgradeLevel[1] = 3;
        data._toolsUpgradeLevel[5] = 9;
        game.Run("click Canvas/StageSelect/Shop");
        // Item 0 at the default level 1 costs 50, while item 1 at level 3 costs 400.
        Assert.Equal("50", game.Text("Canvas/Shop/Ingredients/#0/Cost"));
        Assert.Equal("400", game.Text("Canvas/Shop/Ingredients/#1/Cost"));
        Assert.Equal("15", game.Text("Canvas/Shop/Ingredients/#1/Price"));
        Assert.True(game.Shown("Canvas/Shop/Ingredients/#2/Locked"));
        Assert.False(game.Shown("Canvas/Shop/Ingredients/#1/Locked"));
        game.Run("click Canvas/Shop/ToolsButton");
        // At level 9 the tool row replaces its cost and level with MAX.
        Assert.Equal("MAX", game.Text("Canvas/Shop/Tools/#5/Cost"));
        Assert.Equal("LVL.MAX", game.Text("Canvas/Shop/Tools/#5/Level"));
        Assert.Equal("40s", game.Text("Canvas/Shop/Tools/#5/Price"));
        Assert.Equal("LVL.1", game.Text("Canvas/Shop/Tools/#4/Level"));
        Assert.False(game.Shown("Canvas/Shop/Tools/#4/Locked"));
    }

    [Fact]
    public void TheTablesLoadWithEveryFieldTheGameReads()
    {
        using GameSession game = new GameSession();
        GameContentManager content = GameContentManager.Instance;
        Assert.Equal(10, content._items.Count);
        // Every stage's one-star score equals its goal.
        Assert.All(content._items, stage => Assert.Equal(stage._star1, stage._goal));
        Assert.Equal(new[] { 90, 5, 30, 60, 90, 100 }, new[] { content._items[0]._time, content._items[0]._wave, content._items[0]._star1, content._items[0]._star2, content._items[0]._star3, content._items[0]._gold_reward });
        // The first food entry is skipped; the rest must match the topping unlock list in order.
        Assert.Equal(StageManager.Instance._toppingUnlock, content._foodDataItems.Skip(1).Select(f => f._unlockAt));
        // The two drinks beyond the drink unlock list both unlock at 1.
        Assert.Equal(StageManager.Instance._drinkUnlock.Concat(new[] { 1, 1 }), content._drinkDataItems.Select(d => d._unlockAt));
        Assert.Equal(11, content._toolsDataItems[0]._effectLevels.Count);
        Assert.Equal(4.2f, content._toolsDataItems[0]._effectLevels[3]);
        Assert.Contains("[x]", content._toolsDataItems[5]._desc);
        Assert.True(content._achievementDataItems[0]._goal > 5000000);
        // The last micro achievement shares its goal with the first achievement.
        Assert.Equal(content._achievementDataItems[0]._goal, content._microAchievementDataItems.Last()._goal);
        Assert.Equal(25f, content._microAchievementDataItems.Last()._buff);
    }
}
