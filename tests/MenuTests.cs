/*
 * Drives the menus through a GameSession, using the same wait, click, key and show commands a
 * player's input would give, and checks the scene with Shown and Text and the game's static
 * managers. Progress is made by playing or through the game's own save calls, and a Restart on the
 * same save folder then shows what a second start reads back. A restart's using block sits inside
 * its parent's, so the restart is disposed before the folder's owner removes the folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu jobs, played through the scene's buttons and keys as a player would.
/// </summary>
public class MenuTests
{
    [Fact]
    public void IntroPlaysThenTitleAndOffersSkipFromTheSecondStart()
    {
        using GameSession game = new GameSession();
        // Until the 3.2 s intro ends only the intro is up, and a first start offers no skip.
        Assert.True(game.Shown("Canvas/Intro"));
        Assert.False(game.Shown("Canvas/Intro/Skip"));
        game.Run("wait 3.2");
        Assert.True(game.Shown("Canvas/Title/Play"));
        Assert.False(game.Shown("Canvas/Intro"));

        using GameSession second = game.Restart();
        Assert.True(second.Shown("Canvas/Intro/Skip"));
        second.Run("click Canvas/Intro/Skip");
        Assert.True(second.Shown("Canvas/Title"));
    }

    [Fact]
    public void StageSelectHasAButtonPerStageFromTablesAndSave()
    {
        using GameSession game = new GameSession().ToStageSelect();
        // There are ten stage buttons and only stage 1 starts open; #2 and #8 carry a new-feature
        // badge with its own image.
        Assert.Equal(10, Host.Find("Canvas/StageSelect/Stages").transform.childCount);
        string shown = game.Run("show Canvas/StageSelect/Stages");
        Assert.Contains("Stages/#0  image=stage-open  button", shown);
        Assert.Contains("Stages/#1  image=stage-locked  button (not interactable)", shown);
        Assert.Contains("Stages/#2/NewFeature  image=coconut-water", shown);
        Assert.Contains("Stages/#8/NewFeature  image=fish-cake", shown);
        Assert.Contains("Stages/#0/Stars/Star1  image=star-empty", shown);

        // Stage 2's unlock and two stars are written through SaveStageGameData and the gold
        // through UpdateGold, so the restart below must read both back from the save.
        GameDataManager.Instance._stageSaveDataList[1]._isUnlocked = true;
        GameDataManager.Instance._stageSaveDataList[1]._starCount = 2;
        GameDataManager.Instance.SaveStageGameData(1);
        GameDataManager.UpdateGold(1234);
        using GameSession next = game.Restart().ToStageSelect();
        shown = next.Run("show Canvas/StageSelect/Stages/#1");
        Assert.Contains("#1  image=stage-open  button", shown);
        Assert.Contains("Star2  image=star-full", shown);
        Assert.Contains("Star3  image=star-empty", shown);
        // Gold is shown with group separators, so 1234 becomes 1,234.
        Assert.Equal("1,234", next.Text("Canvas/Gold/Amount"));
    }

    [Fact]
    public void StageConfirmShowsTheStageAndBackReturnsButLockedStagesRefuse()
    {
        using GameSession game = new GameSession().ToStageSelect();
        // Stage 1's confirm shows its target and reward and, with no stars earned yet, no first
        // star.
        game.Run("click Canvas/StageSelect/Stages/#0");
        Assert.Equal("STAGE 1", game.Text("Canvas/StageConfirm/Stage"));
        Assert.Equal("30", game.Text("Canvas/StageConfirm/Target"));
        Assert.Equal("100", game.Text("Canvas/StageConfirm/Reward"));
        Assert.False(game.Shown("Canvas/StageConfirm/Star1"));
        game.Run("click Canvas/StageConfirm/Back");
        Assert.False(game.Shown("Canvas/StageConfirm"));
        // Stage 2 is still locked, so its button refuses the click and the confirm stays closed.
        Assert.Contains("not interactable", game.Run("click Canvas/StageSelect/Stages/#1"));
        Assert.False(game.Shown("Canvas/StageConfirm"));
    }

    [Fact]
    public void AnUpgradeSpendsGoldAndSavesTheLevelButIsRefusedWithoutGold()
    {
        using GameSession game = new GameSession().ToStageSelect();
        // With no gold the first ingredient's upgrade button is not interactable.
        game.Run("click Canvas/StageSelect/Shop");
        Assert.Contains("not interactable", game.Run("click Canvas/Shop/Ingredients/#0/Upgrade"));

        // After the gold is added the shop is closed and reopened before upgrading; 120 less the
        // remaining 70 shows the first upgrade costs 50, and level 2 also sets the ingredient's
        // price to 20.
        GameDataManager.UpdateGold(120);
        string output = game.Run("click Canvas/Shop/Back", "click Canvas/StageSelect/Shop", "click Canvas/Shop/Ingredients/#0/Upgrade");
        Assert.Equal(70, GameDataManager.TotalCoinCollect);
        Assert.Equal("LVL.2", game.Text("Canvas/Shop/Ingredients/#0/Level"));
        Assert.Equal("20", game.Text("Canvas/Shop/Ingredients/#0/Price"));
        Assert.Equal(20, GameContentManager.Instance._foodPrice[0]);
        Assert.Contains("analytics: UpgradeBuysCount UpgradeId=0, UpgradeLevels=2", output);
        Assert.Equal(2, ES2.Load<int>("IngrediendsUpgrade_Level_00"));
    }

    [Fact]
    public void ADepositIsCappedAtWhatIsLeftAndMovesTheMilestones()
    {
        using GameSession game = new GameSession().ToStageSelect();
        // All 15000 gold is deposited; after the 3.5 s wait the first milestone is reached and its
        // 10% tip buff is applied to TotalTipsBuff.
        GameDataManager.UpdateGold(15000);
        game.Run("click Canvas/StageSelect/Savings", "click Canvas/Achievement/Deposit", "click Canvas/Achievement/Confirm/Yes", "wait 3.5");
        Assert.Equal(0, GameDataManager.TotalCoinCollect);
        Assert.Equal("15000/10000000", game.Text("Canvas/Achievement/ProgressText"));
        Assert.Equal("Street Cart", game.Text("Canvas/Achievement/MilestoneReached"));
        Assert.Equal("Food Stall", game.Text("Canvas/Achievement/MilestoneNext"));
        Assert.Equal("5000 / 90000", game.Text("Canvas/Achievement/MilestoneText"));
        Assert.Equal("Tips +10%", game.Text("Canvas/Achievement/Buff"));
        Assert.Equal(10, GameDataManager.TotalTipsBuff);
        Assert.False(game.Shown("Canvas/Achievement/Ending"));

        // With 10000000 gold and 15000 already saved, the deposit is capped at the 9985000 still
        // missing, so 15000 gold stays with the player.
        GameDataManager.UpdateGold(10000000);
        string output = game.Run("click Canvas/Achievement/Confirm/Yes", "wait 3.5", "click Canvas/Achievement/Confirm/Close");
        Assert.Equal(15000, GameDataManager.TotalCoinCollect);
        Assert.Equal("10000000/10000000", game.Text("Canvas/Achievement/ProgressText"));
        Assert.True(game.Shown("Canvas/Achievement/Ending"));
        // Completing the savings logs its analytics event exactly once, and closing the dialog
        // again logs nothing.
        Assert.Single(output.Split('\n'), l => l.StartsWith("analytics: AchievementCompleteUmrah"));
        Assert.DoesNotContain("analytics", game.Run("click Canvas/Achievement/Confirm/Close"));

        using GameSession next = game.Restart().ToStageSelect();
        next.Run("click Canvas/StageSelect/Savings");
        Assert.Equal("10000000/10000000", next.Text("Canvas/Achievement/ProgressText"));
    }

    [Fact]
    public void BackKeyRoutesAndTheExitScreen()
    {
        using GameSession game = new GameSession();
        // Escape during the intro does nothing; on the title it opens the exit screen, and a
        // second escape closes it.
        game.Run("key escape");
        Assert.True(game.Shown("Canvas/Intro"));
        game.Run("wait 3.2", "key escape");
        Assert.True(game.Shown("Canvas/Exit"));
        game.Run("key escape");
        Assert.True(game.Shown("Canvas/Title"));
        Assert.False(game.Shown("Canvas/Exit"));
        // Escape closes the shop and the stage confirm, returns from the stage select to the
        // title, but leaves the savings screen open.
        game.Run("click Canvas/Title/Play", "click Canvas/StageSelect/Shop", "key escape");
        Assert.False(game.Shown("Canvas/Shop"));
        game.Run("click Canvas/StageSelect/Shop", "click Canvas/Shop/Back", "key escape");
        Assert.True(game.Shown("Canvas/Title"));
        game.Run("click Canvas/Title/Play", "click Canvas/StageSelect/Stages/#0", "key escape");
        Assert.False(game.Shown("Canvas/StageConfirm"));
        game.Run("click Canvas/StageSelect/Savings", "key escape");
        Assert.True(game.Shown("Canvas/Achievement"));
        // From the stage select two escapes reach the exit screen; Resume returns to the title and
        // Quit sets Host.Quit.
        game.Run("click Canvas/Achievement/Back", "key escape", "key escape", "click Canvas/Exit/Resume");
        Assert.True(game.Shown("Canvas/Title"));
        game.Run("key escape", "click Canvas/Exit/Quit");
        Assert.True(game.Host.Quit);
    }

    [Fact]
    public void GoldLevelsAndTheIntroSurviveARestart()
    {
        using GameSession game = new GameSession().ToStageSelect();
        // 200 gold less a tool upgrade leaves 100, and the restart reads the gold, the tool's
        // level and its new price of 4.6 back from the save.
        GameDataManager.UpdateGold(200);
        game.Run("click Canvas/StageSelect/Shop", "click Canvas/Shop/ToolsButton", "click Canvas/Shop/Tools/#0/Upgrade");

        using GameSession next = game.Restart();
        Assert.True(next.Shown("Canvas/Intro/Skip"));
        next.ToStageSelect().Run("click Canvas/StageSelect/Shop", "click Canvas/Shop/ToolsButton");
        Assert.Equal("100", next.Text("Canvas/Gold/Amount"));
        Assert.Equal("LVL.2", next.Text("Canvas/Shop/Tools/#0/Level"));
        Assert.Equal(4.6f, GameContentManager.Instance._toolPrice[0]);
    }

    [Fact]
    public void CheatUnlocksEveryStageWithThreeStarsAndAddsGold()
    {
        using GameSession game = new GameSession().ToStageSelect();
        // The cheat adds gold and opens every stage with three stars; after the restart ten stages
        // times three stars give 30 full-star images.
        game.Run("click Canvas/StageSelect/Cheat");
        Assert.Equal("100,763,464", game.Text("Canvas/Gold/Amount"));
        Assert.DoesNotContain("stage-locked", game.Run("show Canvas/StageSelect/Stages"));

        using GameSession next = game.Restart().ToStageSelect();
        string shown = next.Run("show Canvas/StageSelect/Stages");
        Assert.DoesNotContain("stage-locked", shown);
        Assert.Equal(30, shown.Split('\n').Count(l => l.Contains("image=star-full")));
        next.Run("click Canvas/StageSelect/Stages/#9");
        Assert.True(next.Shown("Canvas/StageConfirm/Star3"));
    }

    [Fact]
    public void UpdatePivotKeepsTheLadleLevelWithTheBrothAsPortionsAreTaken()
    {
        using GameSession game = new GameSession().StartStageOne();
        // One portion drawn from the full stove into a bowl must move the ladle down to where the
        // broth now stands.
        game.Run("wait 0.5", "drag Canvas/InGame/Stove Canvas/InGame/Desks/Desk0/Bowl", "wait 0.1");
        Assert.Equal(new Vector3(40, -24, 0), Host.Find("Canvas/InGame/Stove/Ladle").transform.localPosition);
    }
}
