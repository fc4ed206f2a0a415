/// <summary>
/// The screens the game switches between. GAME comes first, so it is the value while the intro
/// plays, and the back key ignores it.
/// </summary>
public enum GAME_SCENE
{
    GAME,
    TITLE_SCREEN,
    STAGE_SELECTION,
    STAGE_CONFIRM,
    SHOP,
    ACHIEVEMENT,
    INGAME,
    PAUSE,
    RESULT,
    REVIEW,
    EXIT_GAMESCENE
}

/// <summary>
/// Every item that has a sprite; the value indexes ItemManager._foodSprites. NONE is 0, so unset
/// order fields mean "nothing"; the noodles and bowl lie below 6, the six toppings are 6 to 11
/// and the eight drinks 12 to 19.
/// </summary>
public enum FOOD_TYPE
{
    NONE = 0,
    MANGKOK = 1,
    MIE = 2,
    MIE_GORENG = 3,
    MIE_REBUS = 4,
    TELUR_CEPLOK = 6
}

/// <summary>
/// The phases of a cooking pot.
/// </summary>
public enum COOK_TYPE
{
    IDLE,
    COOKING_START,
    COOKING,
    COOKING_PROGRESS,
    COOKING_FINISH
}

/// <summary>
/// What the player just did; the tutorial waits for these. NULL is 0, so an unset wait matches
/// nothing the player does.
/// </summary>
public enum ACTION_TYPE
{
    NULL = 0,
    TAP_KOMPOR,
    COOK_FINISH,
    BASE_FOOD_READY,
    TOPPING_READY,
    FOOD_SERVED,
    COIN_COLLECT
}

/// <summary>
/// How a customer's order ended.
/// </summary>
public enum CUSTOMER_STATE
{
    SERVED,
    UNSERVED
}

public enum CUSTOMER_ANIMATION
{
}

/// <summary>
/// Which reward a finished rewarded ad pays.
/// </summary>
public enum REWARDEDADS_TYPE
{
    BONUS_COIN,
    DOUBLE_COIN,
    BONUS_COIN_TABUNG
}

public enum GAME_STATS
{
    LOSE,
    WIN
}

public enum UPGRADE_TYPE
{
    INGREDIENT,
    DRINK,
    TOOL
}

/// <summary>
/// The kinds of order icon; the value indexes CustomerRequestManager._itemRequests.
/// </summary>
public enum ITEM_REQUEST_TYPE
{
    MIE_GORENG,
    MIE_REBUS,
    DRINK
}

/// <summary>
/// A topping's slot in a bowl, 0 to 5.
/// </summary>
public enum TOPPING_FOOD_ITEM
{
}

/// <summary>
/// A drink's place among the eight drinks, 0 to 7.
/// </summary>
public enum DRINK_ITEM
{
}

public enum TUTORIAL_GESTURE
{
    TAP
}
