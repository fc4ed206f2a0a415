/*
 * Checks single stage rules in stage 1, mostly by setting fields of StageManager, CustomerManager,
 * a seat, the stove or a topping slot directly and then playing drags, clicks and waits through a
 * GameSession. Each test starts its own session, whose static reset keeps the fields changed here
 * from leaking into other tests. Kitchen is the scene path prefix every in-stage drag is built
 * from.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules a stage rests on: stars, orders, the stove, the bowl's topping slots, the seats.
/// </summary>
public class PlayRuleTests
{
    const string Kitchen = "Canvas/InGame/";

    /// <summary>
    /// Every test here begins with stage 1 just started, before any wait has run.
    /// </summary>
    static GameSession StartStageOne()
    {
        return new GameSession().StartStageOne();
    }

    [Fact]
    public void StarsComeOneAtATimeEvenWhenCoinsPassSeveralThresholds()
    {
        using GameSession game = StartStageOne();
        // 250 coins pass several star thresholds at once, yet each call raises the star count by
        // at most one; later calls with 0 coins hand out the stars still owed until all three
        // goals are active.
        EventManager.AddCoinMethod(250);
        Assert.Equal(1, StageManager.Instance._starCollect);
        EventManager.AddCoinMethod(0);
        Assert.Equal(2, StageManager.Instance._starCollect);
        EventManager.AddCoinMethod(0);
        EventManager.AddCoinMethod(0);
        Assert.Equal(3, StageManager.Instance._starCollect);
        Assert.Equal(new[] { true, true, true }, StageManager.Instance._activeGoals);
    }

    [Fact]
    public void TheFirstCustomerOfStageOneGetsTheTutorialOrderAndOthersOnlyUnlockedParts()
    {
        using GameSession game = StartStageOne();
        // The first customer of stage 1 gets the tutorial order: only the first topping, on a
        // MANGKOK base.
        FoodItemRequest balloon = CustomerManager.Instance._seats[1]._request;
        balloon.SetupRequestedItem();
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, balloon._toppings);
        Assert.Equal(FOOD_TYPE.MANGKOK, balloon._base);

        // At stage index 3, each of 200 random orders may use only the first three toppings; drink
        // values start at 12, so below 12 + 4 means the first four drink slots, the second drink
        // differs from the first, the third is 0, 18 or 19, and no order is empty.
        StageManager.Instance._curStage = 3;
        for (int i = 0; i < 200; i++)
        {
            balloon.SetupRequestedItem();
            // An order that wants no first drink owes none, whatever the last customer left.
            Assert.True(balloon._drinkItem != FOOD_TYPE.NONE || balloon._drinkItem2 == FOOD_TYPE.NONE && balloon._drinkItem3 == FOOD_TYPE.NONE);
            Assert.All(balloon._toppings.Skip(3), t => Assert.Equal(0, t));
            Assert.True(balloon._drinkItem == FOOD_TYPE.NONE || (int)balloon._drinkItem < 12 + 4);
            Assert.True(balloon._drinkItem2 != balloon._drinkItem || balloon._drinkItem2 == FOOD_TYPE.NONE);
            Assert.Contains((int)balloon._drinkItem3, new[] { 0, 18, 19 });
            Assert.False(balloon._base == FOOD_TYPE.NONE && balloon._drinkItem == FOOD_TYPE.NONE && balloon._drinkItem2 == FOOD_TYPE.NONE && balloon._drinkItem3 == FOOD_TYPE.NONE);
        }
    }

    [Fact]
    public void TheTimerCarriesSecondsThatRoundUpToAMinute()
    {
        using GameSession game = StartStageOne();
        // 59.7 s less the 0.1 s wait is 59.6 s, which the timer rounds up to 60 and carries into
        // the minute as 01:00; once below zero it shows 00:00.
        StageManager.Instance._time = 59.7f;
        game.Run("wait 0.1");
        Assert.Equal("01:00", game.Text("Canvas/InGameUI/Time"));
        StageManager.Instance._time = 0.01f;
        game.Run("wait 0.1");
        Assert.Equal("00:00", game.Text("Canvas/InGameUI/Time"));
    }

    [Fact]
    public void TheStoveCooksOnlyWhenEmptyThroughItsPhases()
    {
        using GameSession game = StartStageOne();
        // The stove starts full, so a click does not restart it; the bin refuses its last portion,
        // which then goes into a bowl and leaves the stove idle.
        FoodSlot stove = Host.Find(Kitchen + "Stove").GetComponent<FoodSlot>();
        game.Run("click " + Kitchen + "Stove");
        Assert.Equal(COOK_TYPE.COOKING_FINISH, stove._cookPhase);
        stove._soupCount = 1;
        game.Run("drag " + Kitchen + "Stove " + Kitchen + "Bin");
        Assert.Equal(1, stove._soupCount);
        game.Run("drag " + Kitchen + "Stove " + Kitchen + "Desks/Desk0/Bowl");
        Assert.Equal(COOK_TYPE.IDLE, stove._cookPhase);
        // An empty stove gives no base to the next bowl.
        game.Run("drag " + Kitchen + "Stove " + Kitchen + "Desks/Desk1/Bowl");
        Assert.False(Host.Find(Kitchen + "Desks/Desk1/Bowl").GetComponent<ServeItem>()._isBaseFoodActive);

        // From empty a click starts cooking: after 1 s it is cooking, after 5.1 s more in
        // progress, a 3 s pause does not advance it, and one more second finishes 5 portions.
        game.Run("click " + Kitchen + "Stove");
        Assert.Equal(COOK_TYPE.COOKING_START, stove._cookPhase);
        game.Run("wait 1");
        Assert.Equal(COOK_TYPE.COOKING, stove._cookPhase);
        game.Run("wait 5.1");
        Assert.Equal(COOK_TYPE.COOKING_PROGRESS, stove._cookPhase);
        game.Run("click Canvas/InGameUI/Pause", "wait 3", "click Canvas/Pause/Resume");
        Assert.Equal(COOK_TYPE.COOKING_PROGRESS, stove._cookPhase);
        game.Run("wait 1");
        Assert.Equal(COOK_TYPE.COOKING_FINISH, stove._cookPhase);
        Assert.Equal(5, stove._soupCount);
    }

    [Fact]
    public void ABowlKeepsTheFirstToppingOfASlotAndNeedsExactlyTheOrderedToppings()
    {
        using GameSession game = StartStageOne();
        // Topping slot 0 is made to hand out value 7 and then TELUR_CEPLOK; the bowl keeps the
        // first in its slot, and the refused second leaves nothing behind in the drag layer.
        game.Run("wait 0.5");
        ServeItem bowl = Host.Find(Kitchen + "Desks/Desk0/Bowl").GetComponent<ServeItem>();
        game.Run("drag " + Kitchen + "Stove " + Kitchen + "Desks/Desk0/Bowl");
        ToppingSlot topping = Host.Find(Kitchen + "Toppings/Topping0").GetComponent<ToppingSlot>();
        topping._foodType = (FOOD_TYPE)7;
        game.Run("drag " + Kitchen + "Toppings/Topping0 " + Kitchen + "Desks/Desk0/Bowl");
        topping._foodType = FOOD_TYPE.TELUR_CEPLOK;
        game.Run("drag " + Kitchen + "Toppings/Topping0 " + Kitchen + "Desks/Desk0/Bowl");
        Assert.Equal((FOOD_TYPE)7, bowl._topping[0]);
        Assert.Equal(0, Host.Find(Kitchen + "DragLayer").transform.childCount);

        // An extra topping from slot 1 makes the bowl differ from the tutorial order, so the
        // customer refuses it and keeps waiting.
        Host.Find(Kitchen + "Toppings/Topping1").SetActive(true);
        game.Run("drag " + Kitchen + "Toppings/Topping1 " + Kitchen + "Desks/Desk0/Bowl", "drag " + Kitchen + "Desks/Desk0/Bowl " + Kitchen + "Seats/Seat0");
        Assert.True(CustomerManager.Instance._seats[0]._isWaiting);
        Assert.Equal(FOOD_TYPE.MANGKOK, CustomerManager.Instance._seats[0]._request._base);
    }

    [Fact]
    public void ADrinkIsTakenOnlyWhenOrderedAndPaysItsPrice()
    {
        using GameSession game = StartStageOne();
        game.Run("wait 0.5");
        Customer seat = CustomerManager.Instance._seats[0];
        // The seat is made to want drink 13: Drink0 is refused at no charge, Drink1 matches,
        // clears the wish and bills 5, and a topping dropped on the seat adds nothing.
        seat._request._drinkItem = (FOOD_TYPE)13;
        game.Run("drag " + Kitchen + "Drinks/Drink0 " + Kitchen + "Seats/Seat0");
        Assert.Equal(FOOD_TYPE.NONE + 13, seat._request._drinkItem);
        Assert.Equal(0, seat._bill);
        Assert.Equal(0, Host.Find(Kitchen + "DragLayer").transform.childCount);
        game.Run("drag " + Kitchen + "Drinks/Drink1 " + Kitchen + "Seats/Seat0");
        Assert.Equal(FOOD_TYPE.NONE, seat._request._drinkItem);
        Assert.Equal(5, seat._bill);
        Assert.True(seat._isWaiting);
        game.Run("drag " + Kitchen + "Toppings/Topping0 " + Kitchen + "Seats/Seat0");
        Assert.Equal(5, seat._bill);
    }

    [Fact]
    public void ACustomerWhoLeavesUnservedTakesTheDrinksStillOwed()
    {
        using GameSession game = StartStageOne();
        game.Run("wait 0.5");
        Customer seat = CustomerManager.Instance._seats[0];
        // A second drink is still owed when this customer leaves unserved; the next customer at
        // seat 0 must not inherit it, so a bowl alone completes the order and shows the coin.
        seat._request._drinkItem2 = (FOOD_TYPE)13;
        game.Run("wait 10");
        // The next customer at seat 0 gets the tutorial order, which sets no drinks.
        CustomerManager._customerId = 0;
        game.Run("wait 30");
        Assert.Equal(4, CustomerManager.Instance._wave);
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, seat._request._toppings);
        game.Run("drag " + Kitchen + "Stove " + Kitchen + "Desks/Desk0/Bowl", "drag " + Kitchen + "Toppings/Topping0 " + Kitchen + "Desks/Desk0/Bowl",
            "drag " + Kitchen + "Desks/Desk0/Bowl " + Kitchen + "Seats/Seat0");
        Assert.True(game.Shown(Kitchen + "Seats/Seat0/Coin"));
    }

    [Fact]
    public void AtTimeUpNoOneNewComesAndTheStageEndsOnceTheWaitingHaveLeft()
    {
        using GameSession game = StartStageOne();
        game.Run("wait 0.5");
        // With time almost out the store closes and no new wave comes, but the stage stays in play
        // until the seated customer has left, within the next 36 s.
        StageManager.Instance._time = 0.1f;
        game.Run("wait 5");
        Assert.True(StageManager._storeClose);
        Assert.Equal(1, CustomerManager.Instance._wave);
        Assert.Equal(GAME_SCENE.INGAME, GameController.CurScene);
        game.Run("wait 36");
        Assert.Equal(GAME_SCENE.RESULT, GameController.CurScene);
        // The seat's balloon ends hidden, and the last customer counts as served.
        Assert.Equal("anim=Hide", game.Run("show " + Kitchen + "Seats/Seat0/Balloon").Split("  ")[1]);
        Assert.True(StageManager.Instance._isLastCutomerServed);
    }
}
