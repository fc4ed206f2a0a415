/*
 * Static event hub: each event pairs a delegate type with a Method that raises it only when it has
 * subscribers, so senders and listeners never hold references to each other. Handlers run
 * synchronously, in subscription order, inside the raising call. Because the events are static
 * they outlive scenes and objects, so listeners must remove their handlers, as FoodItemRequest
 * does in OnDisable. Per-customer events carry a slot id that each listener compares with its own
 * to decide whether to react.
 */
using UnityEngine;

public class EventManager
{
    #region Game Flow
    public delegate void GameStart();
    public static event GameStart onGameStartEvent;
    /// <summary>
    /// Raising an event with no handlers would throw NullReferenceException, hence the null check
    /// repeated in every Method below.
    /// </summary>
    public static void GameStartMethod()
    {
        if (onGameStartEvent != null)
        {
            onGameStartEvent();
        }
    }

    public delegate void ChangeGameScene(GAME_SCENE gameScene);
    public static event ChangeGameScene onChangeGameSceneEvent;
    public static void ChangeGameSceneMethod(GAME_SCENE gameScene)
    {
        if (onChangeGameSceneEvent != null)
        {
            onChangeGameSceneEvent(gameScene);
        }
    }

    public delegate void ItemShopUpgrade(int id, int level);
    public static event ItemShopUpgrade onItemShopUpgradeEvent;
    public static void ItemShopUpgradeMethod(int id, int level)
    {
        if (onItemShopUpgradeEvent != null)
        {
            onItemShopUpgradeEvent(id, level);
        }
    }

    /// <summary>
    /// Passes which reward the finished ad grants, so one event serves every reward type.
    /// </summary>
    public delegate void YouAppiRewardedAdsFinish(REWARDEDADS_TYPE RewardType);
    public static event YouAppiRewardedAdsFinish onYouAppiRewardedAdsFinishEvent;
    public static void YouAppiRewardedAdsFinishMethod(REWARDEDADS_TYPE RewardType)
    {
        if (onYouAppiRewardedAdsFinishEvent != null)
        {
            onYouAppiRewardedAdsFinishEvent(RewardType);
        }
    }

    public delegate void YouAppiRewardedAdsReady();
    public static event YouAppiRewardedAdsReady onYouAppiRewardedAdsReadyEvent;
    public static void YouAppiRewardedAdsReadyMethod()
    {
        if (onYouAppiRewardedAdsReadyEvent != null)
        {
            onYouAppiRewardedAdsReadyEvent();
        }
    }
    #endregion

    #region Customer Order Game
    public delegate void CustomerRequest(int id);

    public static event CustomerRequest onCustomerRequestEvent;
    /// <summary>
    /// FoodItemRequest answers this for the matching slot by playing its show animation and sound
    /// and restoring the order view.
    /// </summary>
    public static void CustomerRequestMethod(int id)
    {
        if (onCustomerRequestEvent != null)
        {
            onCustomerRequestEvent(id);
        }
    }
    /// <summary>
    /// The default on the delegate lets handlers take the same optional flag; in FoodItemRequest
    /// true restores the order view and false shows the forget balloon.
    /// </summary>
    public delegate void CustomerForget(int id, bool forget = false);
    public static event CustomerForget onCustomerForgetEvent;
    public static void CustomerForgetMethod(int id, bool forget = false)
    {
        if (onCustomerForgetEvent != null)
        {
            onCustomerForgetEvent(id, forget);
        }
    }
    public delegate void CustomerEndRequest(int id, CUSTOMER_STATE state);

    public static event CustomerEndRequest onCustomerEndRequestEvent;
    /// <summary>
    /// For the matching slot, FoodItemRequest recycles its icons, restores container visibility and
    /// hides the balloon; it does not read the state argument.
    /// </summary>
    public static void CustomerEndRequestMethod(int id, CUSTOMER_STATE state)
    {
        if (onCustomerEndRequestEvent != null)
        {
            onCustomerEndRequestEvent(id, state);
        }
    }

    public delegate void CustomerServedCorrect(int id);
    public static event CustomerServedCorrect onCustomerServedCorrectEvent;
    /// <summary>
    /// Raised by FoodItemRequest.CheckRequest once every requested part of that slot's order has
    /// been served.
    /// </summary>
    public static void CustomerServedCorrectMethod(int id)
    {
        if (onCustomerServedCorrectEvent != null)
        {
            onCustomerServedCorrectEvent(id);
        }
    }

    /// <summary>
    /// Addresses a customer by id together with an animation kind, so this single event drives all
    /// customer animations.
    /// </summary>
    public delegate void PlayCustomerAnimation(int customerID, CUSTOMER_ANIMATION animType);
    public static event PlayCustomerAnimation onPlayCustomerAnimationEvent;
    public static void PlayCustomerAnimationMethod(int customerID, CUSTOMER_ANIMATION animType)
    {
        if (onPlayCustomerAnimationEvent != null)
        {
            onPlayCustomerAnimationEvent(customerID, animType);
        }
    }

    public delegate void CustomerServedFalse(int id);
    public static event CustomerServedFalse onCustomerServedFalseEvent;
    public static void CustomerServedFalseMethod(int id)
    {
        if (onCustomerServedFalseEvent != null)
        {
            onCustomerServedFalseEvent(id);
        }
    }

    public delegate void ServeItemDesk(int id);
    public static event ServeItemDesk onServeItemDeskEvent;
    public static void ServeItemDeskMethod(int id)
    {
        if (onServeItemDeskEvent != null)
        {
            onServeItemDeskEvent(id);
        }
    }

    /// <summary>
    /// Coin amounts here travel as double, while AddCoin below uses float.
    /// </summary>
    public delegate void UpdateUICoin(double value);
    public static event UpdateUICoin onUpdateUICoinEvent;
    public static void UpdateUICoinMethod(double value)
    {
        if (onUpdateUICoinEvent != null)
        {
            onUpdateUICoinEvent(value);
        }
    }
    /// <summary>
    /// Unlike UpdateUICoin it carries no value, so listeners must get the total themselves.
    /// </summary>
    public delegate void UpdateTotalUICoin();
    public static event UpdateTotalUICoin onUpdateTotalUICoinEvent;
    public static void UpdateTotalUICoinMethod()
    {
        if (onUpdateTotalUICoinEvent != null)
        {
            onUpdateTotalUICoinEvent();
        }
    }
    public delegate void UpdateUITime(float value);
    public static event UpdateUITime onUpdateUITimeEvent;
    public static void UpdateUITimeMethod(float value)
    {
        if (onUpdateUITimeEvent != null)
        {
            onUpdateUITimeEvent(value);
        }
    }

    public delegate void UpdateUIGoal(double value, double maxValue);
    public static event UpdateUIGoal onUpdateUIGoalEvent;
    /// <summary>
    /// Sends both the current and the target value so a listener can draw progress, e.g. 150 of 600
    /// is a quarter.
    /// </summary>
    public static void UpdateUIGoalMethod(double value, double maxValue)
    {
        if (onUpdateUIGoalEvent != null)
        {
            onUpdateUIGoalEvent(value, maxValue);
        }
    }

    public delegate void UpdateCustomerWaitingUI(int id, float value, float maxValue);
    public static event UpdateCustomerWaitingUI onUpdateCustomerWaitingUIEvent;
    /// <summary>
    /// FoodItemRequest turns this into a gauge fill of value/maxValue clamped to 0..1, e.g. 3 of 12
    /// gives 0.25.
    /// </summary>
    public static void UpdateCustomerWaitingUIMethod(int id, float value, float maxValue)
    {
        if (onUpdateCustomerWaitingUIEvent != null)
        {
            onUpdateCustomerWaitingUIEvent(id, value, maxValue);
        }
    }
    #endregion

    #region Spend Coin
    public delegate void AddCoin(float value);

    public static event AddCoin onAddCoinEvent;
    public static void AddCoinMethod(float value)
    {
        if (onAddCoinEvent != null)
        {
            onAddCoinEvent(value);
        }
    }
    #endregion 

    #region Stage
    public delegate void PlayStage(int stageId);

    public static event PlayStage onPlayStageEvent;
    public static void PlayStageMethod(int stageId)
    {
        if (onPlayStageEvent != null)
        {
            onPlayStageEvent(stageId);
        }
    }

    public delegate void ActivateStarGoal(int starId);

    public static event ActivateStarGoal onActivateStarGoalEvent;
    public static void ActivateStarGoalMethod(int starId)
    {
        if (onActivateStarGoalEvent != null)
        {
            onActivateStarGoalEvent(starId);
        }
    }

    public delegate void UpdateStageButton(int buttonId);

    public static event UpdateStageButton onUpdateStageButtonEvent;
    public static void UpdateStageButtonMethod(int buttonId)
    {
        if (onUpdateStageButtonEvent != null)
        {
            onUpdateStageButtonEvent(buttonId);
        }
    } 

    public delegate void UpdateAction(ACTION_TYPE action);

    public static event UpdateAction onUpdateActionEvent;
    /// <summary>
    /// Passes an ACTION_TYPE so one event covers every kind of action.
    /// </summary>
    public static void UpdateActionMethod(ACTION_TYPE action)
    {
        if (onUpdateActionEvent != null)
        {
            onUpdateActionEvent(action);
        }
    }
    #endregion
}
