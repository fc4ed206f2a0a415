/*
 * Plays stage 1 end to end through GameSession commands. StartStage opens stage 1 from a new
 * session or from a restart of an earlier one, Serve builds one waiting customer's order from its
 * request and taps the coin, and ServeUntilTheStageEnds repeats that every half second until the
 * stage leaves play. The tests then check the result screen, what is saved, the tutorial hand,
 * pause, the review links and the shelf.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A stage played from its Start button with drags and clicks, and what comes after it.
/// </summary>
public class PlayTests
{
    const string Kitchen = "Canvas/InGame/";

    /// <summary>
    /// With restartOf the stage starts on that session's save folder, so progress stored there
    /// beforehand is kept.
    /// </summary>
    static GameSession StartStage(GameSession restartOf = null)
    {
        return (restartOf != null ? restartOf.Restart() : new GameSession()).StartStageOne();
    }

    /// <summary>
    /// Makes the order of the seat from what its balloon asks for, serves it and taps the coin.
    /// </summary>
    static void Serve(GameSession game, int seat)
    {
        // A NONE base means the order is drinks only, so the bowl steps are skipped.
        FoodItemRequest order = CustomerManager.Instance._seats[seat]._request;
        if (order._base != FOOD_TYPE.NONE)
        {
            // An empty stove is refilled first; 7.5 s outlasts the 7.1 s of running time the stove
            // rule test shows a full cook takes.
            if (Host.Find(Kitchen + "Stove").GetComponent<FoodSlot>()._soupCount <= 0)
            {
                game.Run("click " + Kitchen + "Stove", "wait 7.5");
            }
            game.Run("drag " + Kitchen + "Stove " + Kitchen + "Desks/Desk0/Bowl");
            // Each of the six topping slots whose flag is 1 is dropped on desk 0's bowl, so the
            // bowl matches the order exactly.
            for (int i = 0; i < 6; i++)
            {
                if (order._toppings[i] == 1)
                {
                    game.Run("drag " + Kitchen + "Toppings/Topping" + i + " " + Kitchen + "Desks/Desk0/Bowl");
                }
            }
            game.Run("drag " + Kitchen + "Desks/Desk0/Bowl " + Kitchen + "Seats/Seat" + seat);
        }
        // Drink values start at 12, so value minus 12 is the Drink slot index; NONE drinks are
        // skipped.
        foreach (FOOD_TYPE drink in new[] { order._drinkItem, order._drinkItem2, order._drinkItem3 }.Where(d => d != FOOD_TYPE.NONE))
        {
            game.Run("drag " + Kitchen + "Drinks/Drink" + ((int)drink - 12) + " " + Kitchen + "Seats/Seat" + seat);
        }
        game.Run("click " + Kitchen + "Seats/Seat" + seat + "/Coin");
    }

    static void ServeUntilTheStageEnds(GameSession game)
    {
        // At most 400 rounds of 0.5 s, that is 200 s of game time, and the loop stops as soon as
        // the scene leaves INGAME.
        for (int frame = 0; frame < 400 && GameController.CurScene == GAME_SCENE.INGAME; frame++)
        {
            foreach (Customer seat in CustomerManager.Instance._seats.Where(s => s._isWaiting))
            {
                Serve(game, seat._seatId);
            }
            game.Run("wait 0.5");
        }
    }

    [Fact]
    public void AStageIsPlayedFromStartToItsResult()
    {
        using GameSession game = StartStage();
        // Stage 1 opens with 90 s on the clock, one topping and two drinks.
        game.Run("wait 0.5");
        Assert.Equal("01:30", game.Text("Canvas/InGameUI/Time"));
        Assert.True(game.Shown(Kitchen + "Toppings/Topping0"));
        Assert.False(game.Shown(Kitchen + "Toppings/Topping1"));
        Assert.True(game.Shown(Kitchen + "Drinks/Drink1"));
        Assert.False(game.Shown(Kitchen + "Drinks/Drink2"));

        // An empty bowl dropped on a customer is refused with the wrong-item sound and stays in
        // the drag layer until binned, which puts it back on its desk.
        string output = game.Run("drag " + Kitchen + "Desks/Desk1/Bowl " + Kitchen + "Seats/Seat0");
        Assert.Contains("sound: sfxIngameWrongItem", output);
        Assert.True(CustomerManager.Instance._seats[0]._isWaiting);
        Assert.Equal(1, Host.Find(Kitchen + "DragLayer").transform.childCount);
        game.Run("drag " + Kitchen + "DragLayer/Bowl " + Kitchen + "Bin");
        Assert.Equal(0, Host.Find(Kitchen + "DragLayer").transform.childCount);
        Assert.True(game.Shown(Kitchen + "Desks/Desk1/Bowl"));

        // Base plus fried egg make the tutorial order; it pays 15 coins, which move the goal bar
        // to about 0.17.
        game.Run("drag " + Kitchen + "Stove " + Kitchen + "Desks/Desk0/Bowl", "drag " + Kitchen + "Toppings/Topping0 " + Kitchen + "Desks/Desk0/Bowl");
        Assert.Contains("Bowl/Topping0  image=fried-egg", game.Run("show " + Kitchen + "Desks/Desk0"));
        game.Run("drag " + Kitchen + "Desks/Desk0/Bowl " + Kitchen + "Seats/Seat0");
        Assert.Equal("15", game.Text(Kitchen + "Seats/Seat0/Coin/Amount"));
        game.Run("click " + Kitchen + "Seats/Seat0/Coin");
        Assert.Equal("15", game.Text("Canvas/InGameUI/Coins"));
        Assert.Equal(0.17f, Host.Find("Canvas/InGameUI/GoalBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 2);

        // Four more portions after the first empty the five-portion stove and show Refill; 3 s
        // into the new cook the gauge is about 0.4, and 4.5 s later 5 portions are ready.
        for (int i = 0; i < 4; i++)
        {
            game.Run("drag " + Kitchen + "Stove " + Kitchen + "Desks/Desk0/Bowl");
        }
        Assert.True(game.Shown(Kitchen + "Stove/Refill"));
        game.Run("click " + Kitchen + "Stove", "wait 3");
        Assert.False(game.Shown(Kitchen + "Stove/Refill"));
        Assert.Equal(0.4f, Host.Find(Kitchen + "Stove/Timer/Gauge").GetComponent<UnityEngine.UI.Image>().fillAmount, 1);
        game.Run("wait 4.5");
        Assert.Equal(5, Host.Find(Kitchen + "Stove").GetComponent<FoodSlot>()._soupCount);

        // Served to the end, stage 1 earns 93 coins, shown on the result after 3.5 s, and the
        // scene dump prints no exception.
        ServeUntilTheStageEnds(game);
        Assert.Equal(GAME_SCENE.RESULT, GameController.CurScene);
        Assert.Equal("isActivate", Host.Find("Canvas/InGameUI/Stars/Star1").GetComponent<Animator>()._lastTrigger);
        Assert.Equal(93, StageManager.Instance._coinCollected);
        game.Run("wait 3.5");
        Assert.Equal("93", game.Text("Canvas/Result/Earnings"));
        Assert.DoesNotContain("exception", game.Run("show"));
    }

    [Fact]
    public void AWinIsSavedUnlocksTheNextStageAndPaysTheThreeStarBonus()
    {
        using GameSession game = StartStage();
        ServeUntilTheStageEnds(game);
        string output = game.Run("wait 6");
        Assert.Contains("sound: sfxResultStar3", output);
        Assert.True(game.Shown("Canvas/Result/Stars/Star3"));
        Assert.True(game.Shown("Canvas/Result/Bonus"));
        Assert.Equal("193", game.Text("Canvas/Result/Earnings"));
        Assert.Equal(193, GameDataManager.TotalCoinCollect);
        Assert.Equal(3, ES2.Load<int>("StageSaveData_stageStarCount_00"));
        Assert.Equal(93, ES2.Load<double>("StageSaveData_stageHighScore_00"));
        Assert.True(ES2.Load<bool>("StageSaveData_stageUnlock_01"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalGameWin"));
        Assert.Equal("stage-open", Host.Find("Canvas/StageSelect/Stages/#1").GetComponent<UnityEngine.UI.Image>().sprite.name);

        // Next opens stage 2's confirm, and backing out shows the 193 gold.
        game.Run("click Canvas/Result/Next");
        Assert.True(game.Shown("Canvas/StageConfirm"));
        Assert.Equal("STAGE 2", game.Text("Canvas/StageConfirm/Stage"));
        game.Run("click Canvas/StageConfirm/Back");
        Assert.Equal("193", game.Text("Canvas/Gold/Amount"));
    }

    [Fact]
    public void ALostStageLeadsToTheShop()
    {
        using GameSession game = StartStage();
        // 95 s outlasts the 90 s clock with nobody served, so the stage is lost: no unlock is
        // saved and Next leads to the shop.
        game.Run("wait 95");
        Assert.Equal(GAME_SCENE.RESULT, GameController.CurScene);
        Assert.Equal("PlayLose", Host.Find("Canvas/Result").GetComponent<Animator>()._lastTrigger);
        Assert.Equal("SHOP", game.Text("Canvas/Result/Next/Label"));
        Assert.False(ES2.Exists("StageSaveData_stageUnlock_01"));
        game.Run("click Canvas/Result/Next");
        Assert.True(game.Shown("Canvas/Shop"));
    }

    [Fact]
    public void TheTutorialHandShowsEachStepOnStageOneAndHidesAtTheEnd()
    {
        using GameSession game = StartStage();
        // The hand first points at the stove; five portions into desk 1's bowl empty it, and the
        // click to cook hides the hand until the food is ready.
        game.Run("wait 0.5");
        Transform hand = Host.Find(Kitchen + "Tutorial/Hand").transform;
        Assert.True(game.Shown(Kitchen + "Tutorial/Hand"));
        Assert.Equal(Host.Find(Kitchen + "Stove").transform.position, hand.position);
        for (int i = 0; i < 5; i++)
        {
            game.Run("drag " + Kitchen + "Stove " + Kitchen + "Desks/Desk1/Bowl");
        }
        game.Run("click " + Kitchen + "Stove");
        Assert.False(game.Shown(Kitchen + "Tutorial/Hand"));
        // After cooking the hand carries boiled noodles, then moves to desk 0, and each drag
        // advances it to the egg, the bowl and finally the coin with the SetTap trigger.
        game.Run("wait 7.5");
        Assert.True(game.Shown(Kitchen + "Tutorial/Hand"));
        Assert.Equal("boiled-noodles", Host.Find(Kitchen + "Tutorial/Hand/Carry").GetComponent<UnityEngine.UI.Image>().sprite.name);
        game.Run("wait 3.2");
        Assert.Equal(Host.Find(Kitchen + "Desks/Desk0").transform.position, hand.position);
        game.Run("drag " + Kitchen + "Stove " + Kitchen + "Desks/Desk0/Bowl");
        Assert.Equal("fried-egg", Host.Find(Kitchen + "Tutorial/Hand/Carry").GetComponent<UnityEngine.UI.Image>().sprite.name);
        game.Run("drag " + Kitchen + "Toppings/Topping0 " + Kitchen + "Desks/Desk0/Bowl");
        Assert.Equal("bowl", Host.Find(Kitchen + "Tutorial/Hand/Carry").GetComponent<UnityEngine.UI.Image>().sprite.name);
        game.Run("drag " + Kitchen + "Desks/Desk0/Bowl " + Kitchen + "Seats/Seat0");
        Assert.Equal(Host.Find(Kitchen + "Seats/Seat0/Coin").transform.position, hand.position);
        Assert.Equal("SetTap", Host.Find(Kitchen + "Tutorial").GetComponent<Animator>()._lastTrigger);
        // Tapping the coin ends the tutorial at step 7 and hides the hand.
        game.Run("click " + Kitchen + "Seats/Seat0/Coin");
        Assert.False(game.Shown(Kitchen + "Tutorial/Hand"));
        Assert.Equal(7, Host.Find(Kitchen + "Tutorial").GetComponent<UITutorial>()._tutorialId);
    }

    [Fact]
    public void PauseStopsTheTimerResumeRunsItAndExitKeepsTheCoins()
    {
        using GameSession game = StartStage();
        // One order is served and its 15 coins collected before pausing.
        game.Run("wait 0.5", "drag " + Kitchen + "Stove " + Kitchen + "Desks/Desk0/Bowl", "drag " + Kitchen + "Toppings/Topping0 " + Kitchen + "Desks/Desk0/Bowl",
            "drag " + Kitchen + "Desks/Desk0/Bowl " + Kitchen + "Seats/Seat0", "click " + Kitchen + "Seats/Seat0/Coin");
        game.Run("click Canvas/InGameUI/Pause");
        // While paused the clock holds; after resume a second of play takes one second off, and
        // escape toggles pause the same way.
        float time = StageManager.Instance._time;
        game.Run("wait 5");
        Assert.True(game.Shown("Canvas/Pause/Resume"));
        Assert.Equal(time, StageManager.Instance._time);
        game.Run("click Canvas/Pause/Resume", "wait 1");
        Assert.False(game.Shown("Canvas/Pause"));
        Assert.Equal(time - 1, StageManager.Instance._time, 1);
        game.Run("key escape", "wait 1");
        Assert.True(game.Shown("Canvas/Pause"));
        Assert.Equal(time - 1, StageManager.Instance._time, 1);
        game.Run("key escape", "wait 1");
        Assert.Equal(time - 2, StageManager.Instance._time, 1);
        // Exiting from pause returns to the stage select and keeps the 15 coins collected.
        game.Run("click Canvas/InGameUI/Pause", "click Canvas/Pause/Exit");
        Assert.True(game.Shown("Canvas/StageSelect"));
        Assert.False(game.Shown("Canvas/InGame"));
        Assert.Equal(15, GameDataManager.TotalCoinCollect);
    }

    [Fact]
    public void TheFifthWinOpensTheReviewAndItsLinksReturnToTheConfirm()
    {
        using GameSession first = new GameSession();
        // Four wins are stored in the first session and the restart keeps them, so this win is the
        // fifth and Next opens the review screen.
        PlayerPrefs.SetInt("TotalGameWin", 4);
        using GameSession game = StartStage(first);
        ServeUntilTheStageEnds(game);
        game.Run("wait 6", "click Canvas/Result/Next");
        Assert.True(game.Shown("Canvas/Review"));
        // Each review link opens its address and returns to the stage confirm; ChangeScene reopens
        // the review for the next link.
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=", game.Run("click Canvas/Review/RateUs"));
        Assert.False(game.Shown("Canvas/Review"));
        Assert.True(game.Shown("Canvas/StageConfirm"));
        GameController.Instance.ChangeScene(GAME_SCENE.REVIEW);
        Assert.Contains("open url: https://feedback.example/forms/tebakan", game.Run("click Canvas/Review/Feedback"));
        Assert.True(game.Shown("Canvas/StageConfirm"));
        GameController.Instance.ChangeScene(GAME_SCENE.REVIEW);
        // The support mail's subject carries the URL-encoded device model and name.
        string mail = game.Run("click Canvas/Review/Email");
        Assert.Contains("open url: mailto:support@studio.example?subject=", mail);
        Assert.Contains("%20Model%3A%20", mail);
        Assert.Contains(System.Net.WebUtility.UrlEncode(SystemInfo.deviceName), mail);
        Assert.Equal(GAME_SCENE.STAGE_CONFIRM, GameController.CurScene);
    }

    [Fact]
    public void TheShelfTakesOneBowlASlotAndListsWhatItHolds()
    {
        using GameSession game = StartStage();
        // The shelf text lists its bowls between dashes; a slot holds one bowl, so a second one
        // dropped on slot 0 stays in the drag layer until moved to slot 2.
        game.Run("wait 0.1");
        Assert.Equal(" - ", game.Text(Kitchen + "Shelf/Text"));
        game.Run("drag " + Kitchen + "Desks/Desk0/Bowl " + Kitchen + "Shelf/Slots/Slot0");
        Assert.Equal(" - Bowl - ", game.Text(Kitchen + "Shelf/Text"));
        game.Run("drag " + Kitchen + "Desks/Desk1/Bowl " + Kitchen + "Shelf/Slots/Slot0");
        Assert.Equal(1, Host.Find(Kitchen + "Shelf/Slots/Slot0").transform.childCount);
        Assert.True(game.Shown(Kitchen + "DragLayer/Bowl"));
        game.Run("drag " + Kitchen + "DragLayer/Bowl " + Kitchen + "Shelf/Slots/Slot2");
        Assert.Equal(" - Bowl - Bowl - ", game.Text(Kitchen + "Shelf/Text"));

        Assert.Contains("exception: ", game.Run("drag " + Kitchen + "Toppings/Topping0 " + Kitchen + "Shelf/Slots/Slot1"));
        // Desk 2's untouched bowl takes a base from the stove and has no toppings.
        game.Run("drag " + Kitchen + "Stove " + Kitchen + "Desks/Desk2/Bowl");
        ServeItem bowl = Host.Find(Kitchen + "Desks/Desk2/Bowl").GetComponent<ServeItem>();
        Assert.True(bowl._isBaseFoodActive);
        Assert.All(bowl._topping, t => Assert.Equal(FOOD_TYPE.NONE, t));
    }
}
