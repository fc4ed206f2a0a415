/*
 * Creates every object, component and wired button that the game's scripts expect, so Host can
 * drive them by path. Build makes the Game root with its managers and the Canvas root with the
 * UIMenu panels, then hands the panel components to one builder per screen. Each builder parents
 * objects under the canvas, fills the components' fields and links each button's click to a method
 * of a component that already exists. Template roots are made with no parent and passed to
 * Engine.MakePrefab. The sprite array made from Foods is shared by index between items, stations,
 * order icons and the tutorial.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds what the game's scene file would hold: the objects, their components, the values set in
/// the inspector, the prefabs and the clip events. The names are the paths the commands use.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// Twenty sprite names read by index: none, bowl and the noodle kinds at 0 to 5, toppings at 6
    /// to 11 and drinks at 12 to 19. BuildInGame casts the same indices to FOOD_TYPE and reads
    /// sprites by FOOD_TYPE values, so this order has to follow that enum's order; inserting a name
    /// shifts every later sprite.
    /// </summary>
    static readonly string[] Foods = { "none", "bowl", "noodles", "fried-noodles", "boiled-noodles", "broth",
        "fried-egg", "meatball", "chicken", "shrimp", "tofu", "fish-cake",
        "iced-tea", "lemonade", "orange-juice", "coconut-water", "iced-coffee", "milk-tea", "avocado-juice", "mango-smoothie" };
    /// <summary>
    /// Both tables hold six non-decreasing entries and are handed to StageManager as they stand;
    /// nothing in this builder reads them.
    /// </summary>
    static readonly int[] ToppingUnlock = { 1, 2, 3, 5, 7, 9 };
    static readonly int[] DrinkUnlock = { 1, 1, 2, 3, 4, 5 };

    /// <summary>
    /// Components that own button handlers are added before the builders run, because each Btn call
    /// takes a method of an existing component as its listener. Object names become path segments,
    /// so renaming one changes the commands that reach it.
    /// </summary>
    public static void Build()
    {
        // Built once and passed down, so the item manager, the station images, the order icons and
        // the tutorial all hold the same Sprite objects.
        Sprite[] foodSprites = Sprites(Foods);

        // The Game object and its managers.
        GameObject game = Obj("Game", null);
        // One text object serves as the debug output of both ad controllers added below.
        Text adLog = Txt("AdLog", game.transform);
        game.AddComponent<AudioManager>();
        game.AddComponent<GameController>();
        game.AddComponent<GameDataManager>();
        game.AddComponent<GameContentManager>();
        StageManager stage = game.AddComponent<StageManager>();
        // Fresh arrays of three: the goals start at 0 and the flags at false.
        stage._goals = new float[3];
        stage._activeGoals = new bool[3];
        stage._toppingUnlock = ToppingUnlock;
        stage._drinkUnlock = DrinkUnlock;
        stage._buttonSelects = Sprites("select-off", "select-on");
        ItemManager items = game.AddComponent<ItemManager>();
        items._foodSprites = foodSprites;
        // Seven names, noodles first and then the six toppings, so entry 1 here is fried-egg, the
        // sprite that Topping0 takes from Foods index 6.
        items._toppingSprites = Sprites("noodles", "fried-egg", "meatball", "chicken", "shrimp", "tofu", "fish-cake");
        items._drinkSprites = Sprites("iced-tea", "lemonade", "orange-juice", "coconut-water", "iced-coffee", "milk-tea", "avocado-juice", "mango-smoothie");
        items._toolsSprites = Sprites("stove", "lantern", "table-cloth", "flower-pot", "sign-board", "wall-clock");
        items._stageButtonSprites = Sprites("stage-locked", "stage-open");
        items._starSprites = Sprites("star-empty", "star-full");
        items._tabsSprites = Sprites("tab", "tab-selected");
        CustomerManager customers = game.AddComponent<CustomerManager>();
        CustomerRequestManager requests = game.AddComponent<CustomerRequestManager>();
        game.AddComponent<AdMobController>()._tDebug = adLog;
        game.AddComponent<YouappiWrapper>()._tDebug = adLog;
        game.AddComponent<GooglePlayServiceController>();

        // The canvas and the panels that UIMenu switches.
        GameObject canvas = Obj("Canvas", null);
        // UIMenu sits on the canvas, so menu.transform, which the builders use as the parent of
        // each panel, is the canvas itself.
        UIMenu menu = canvas.AddComponent<UIMenu>();
        UIAchievement achievement = canvas.AddComponent<UIAchievement>();
        UIShop shop = canvas.AddComponent<UIShop>();
        UIStageSelect stageSelect = canvas.AddComponent<UIStageSelect>();
        UIStageConfirm confirm = canvas.AddComponent<UIStageConfirm>();
        Transform c = canvas.transform;

        menu._intro = Obj("Intro", c);
        UIIntro intro = menu._intro.AddComponent<UIIntro>();
        // The clip event and the Skip button both end in intro.EndIntroAnimation, so the intro can
        // close either way.
        menu._intro.AddComponent<Animator>().AddClipEvent("", 3f, "EndIntroAnimation");
        intro._skipButton = Btn("Skip", menu._intro.transform, intro.EndIntroAnimation).gameObject;

        menu._titleScreen = Obj("Title", c);
        Btn("Play", menu._titleScreen.transform, menu._titleScreen.AddComponent<UITitleScreen>().PlayGame);

        menu._exitScreen = Obj("Exit", c);
        UIExitScreen exit = menu._exitScreen.AddComponent<UIExitScreen>();
        Btn("Quit", menu._exitScreen.transform, exit.ExitGame);
        Btn("Resume", menu._exitScreen.transform, exit.ResumeGame);

        // The only panel given an offset, 500 up from the canvas origin, which Show reports
        // through its position.
        menu._UIGold = Obj("Gold", c, 0, 500);
        canvas.AddComponent<UICoin>()._tCoin = Tmp("Amount", menu._UIGold.transform);

        // The builders fill UIMenu's panel fields; BuildAchievement takes the confirm component so
        // its Back button reuses confirm.BackButton.
        BuildStageSelect(menu, stageSelect, items);
        BuildStageConfirm(menu, confirm);
        BuildShop(menu, shop);
        BuildAchievement(menu, achievement, confirm);
        BuildInGame(menu, stage, items, customers, requests, foodSprites);
        BuildResult(menu);

        // GetComponent needs menu._inGameUI, which BuildInGame sets through BuildInGameUI; moving
        // the pause panel above BuildInGame would throw a NullReferenceException here.
        UIInGame inGameUI = menu._inGameUI.GetComponent<UIInGame>();
        menu._gamePause = Obj("Pause", c);
        Btn("Resume", menu._gamePause.transform, inGameUI.ButtonResume);
        Btn("Exit", menu._gamePause.transform, inGameUI.ButtonExit);

        menu._review = Obj("Review", c);
        // The support component lives on the Review panel itself, and its three buttons call into
        // it.
        SupportManager support = menu._review.AddComponent<SupportManager>();
        Btn("RateUs", menu._review.transform, support.OnRateUs);
        Btn("Feedback", menu._review.transform, support.OnSendEmail);
        Btn("Email", menu._review.transform, support.KirimEmail);
    }

    /// <summary>
    /// The Stages container is left empty; only the StageButton template is made, a root with its
    /// own Image and Button, so a click on a stage button reaches OnStageButtonPressed on that same
    /// object.
    /// </summary>
    static void BuildStageSelect(UIMenu menu, UIStageSelect stageSelect, ItemManager items)
    {
        menu._stageSelect = Obj("StageSelect", menu.transform);
        Transform t = menu._stageSelect.transform;
        stageSelect._stageButtonContainer = Obj("Stages", t).transform;
        stageSelect._freeCoin = Btn("FreeCoin", t, stageSelect.ButtonFreeCoin).gameObject;
        Btn("Shop", t, stageSelect.ButtonUpgradeMenu);
        Btn("Savings", t, stageSelect.ButtonAchievement);
        Btn("Cheat", t, menu.Cit);

        GameObject prefab = Obj("Stage", null);
        StageButton button = prefab.AddComponent<StageButton>();
        button._buttonImage = prefab.AddComponent<Image>();
        prefab.AddComponent<Button>().onClick.AddListener(button.OnStageButtonPressed);
        button._tStage = Tmp("Label", prefab.transform);
        button._newFeature = Obj("NewFeature", prefab.transform);
        // Inactive from the start, so Show skips it and Host.Click refuses it until a script turns
        // it on.
        button._newFeature.SetActive(false);
        button._newFeatureImage = button._newFeature.AddComponent<Image>();
        button._starRoot = Obj("Stars", prefab.transform);
        button._stars = new[] { Img("Star1", button._starRoot.transform), Img("Star2", button._starRoot.transform), Img("Star3", button._starRoot.transform) };
        Engine.MakePrefab(prefab);
        stageSelect._stageButton = button;
    }

    /// <summary>
    /// The three stars of this panel are bare objects with no Image, so Show lists them by name and
    /// position alone.
    /// </summary>
    static void BuildStageConfirm(UIMenu menu, UIStageConfirm confirm)
    {
        menu._stageConfirm = Obj("StageConfirm", menu.transform);
        Transform t = menu._stageConfirm.transform;
        confirm._tStage = Tmp("Stage", t);
        confirm._tTarget = Tmp("Target", t);
        confirm._tReward = Tmp("Reward", t);
        confirm._stars = new[] { Obj("Star1", t), Obj("Star2", t), Obj("Star3", t) };
        Btn("Start", t, confirm.ButtonStart);
        Btn("Back", t, confirm.BackButton);
    }

    static void BuildShop(UIMenu menu, UIShop shop)
    {
        menu._shop = Obj("Shop", menu.transform);
        Transform t = menu._shop.transform;
        // Each lambda captures shop and passes a fixed index, and _tabs keeps the tab buttons'
        // Images in that same order, so entry 1 is the Drinks button that calls ChangeTabs(1).
        shop._tabs = new[] { Btn("IngredientsButton", t, () => shop.ChangeTabs(0)).GetComponent<Image>(),
            Btn("DrinksButton", t, () => shop.ChangeTabs(1)).GetComponent<Image>(),
            Btn("ToolsButton", t, () => shop.ChangeTabs(2)).GetComponent<Image>() };
        shop._ingredientsTab = Obj("Ingredients", t);
        shop._ingredientsContainer = shop._ingredientsTab.transform;
        shop._drinksTab = Obj("Drinks", t);
        shop._drinksContainer = shop._drinksTab.transform;
        shop._toolsTab = Obj("Tools", t);
        shop._toolsContainer = shop._toolsTab.transform;
        Btn("Back", t, shop.BackButton);

        // The upgrade row template: its CanvasGroup makes Host.Click refuse the row's Upgrade
        // button whenever the group is not interactable, since that check walks up from the button
        // through every parent.
        GameObject prefab = Obj("Item", null);
        UpgradeItem row = prefab.AddComponent<UpgradeItem>();
        row._canvasGroup = prefab.AddComponent<CanvasGroup>();
        Transform r = prefab.transform;
        row._itemImage = Img("Icon", r);
        row._tItemName = Tmp("Name", r);
        row._tDescription = Tmp("Description", r);
        row._tLevelBefore = Tmp("Level", r);
        row._tLevelAfter = Tmp("NextLevel", r);
        row._tPriceBefore = Tmp("Price", r);
        row._tPriceAfter = Tmp("NextPrice", r);
        row._tUpgradePrice = Tmp("Cost", r);
        row._UpgradeButton = Btn("Upgrade", r, row.OnUpgradeButtonPressed);
        // UnlockAt is a child of Locked, so hiding Locked hides that text too.
        row._unlock = Obj("Locked", r);
        row._tUnlockAt = Tmp("UnlockAt", row._unlock.transform);
        Engine.MakePrefab(prefab);
        shop._upgradeItemPrefab = row;
    }

    /// <summary>
    /// The Deposit button opens the Confirm box, whose Yes, Close and Bonus buttons call back into
    /// UIAchievement; the Bonus button keeps its Amount text as a child, so both share visibility.
    /// </summary>
    static void BuildAchievement(UIMenu menu, UIAchievement achievement, UIStageConfirm confirm)
    {
        menu._achievement = Obj("Achievement", menu.transform);
        Transform t = menu._achievement.transform;
        achievement._animAchieve = menu._achievement.AddComponent<Animator>();
        achievement._progressBar = Img("ProgressBar", t);
        achievement._progressText = Txt("ProgressText", t);
        achievement._progressBarMicro = Img("MilestoneBar", t);
        achievement._progressTextMicro = Txt("MilestoneText", t);
        achievement._textMicroTitle = Txt("MilestoneReached", t);
        achievement._textMicroTitle2 = Txt("MilestoneNext", t);
        achievement._tAchievementBuff = Txt("Buff", t);
        achievement._tJumlahTabung = Txt("Gold", t);
        achievement._ending = Obj("Ending", t);
        Btn("Deposit", t, achievement.OpenTabungConfirm);
        achievement._confirmTabung = Obj("Confirm", t);
        Transform confirmBox = achievement._confirmTabung.transform;
        Btn("Yes", confirmBox, achievement.ButtonTabung);
        Btn("Close", confirmBox, achievement.HideConfirmation);
        achievement._bonusGo = Btn("Bonus", confirmBox, achievement.ButtonRequestVideoAds).gameObject;
        achievement._tRandomCoin = Txt("Amount", achievement._bonusGo.transform);

        // Here the handler component sits on the button's own object: AddComponent<Button> runs
        // first, then the handler is added and its method registered, all in one statement.
        GameObject signIn = Obj("SignIn", t);
        signIn.AddComponent<Image>();
        signIn.AddComponent<Button>().onClick.AddListener(signIn.AddComponent<Button_GPG>().TryLogin);
        GameObject achievements = Obj("Achievements", t);
        achievements.AddComponent<Image>();
        achievements.AddComponent<Button>().onClick.AddListener(achievements.AddComponent<Button_GPGAchievements>().ShowAchievement);
        // These lambdas read GooglePlayServiceController.Instance when clicked, not while
        // building, so the instance only has to exist by click time.
        Btn("Leaderboard", t, () => GooglePlayServiceController.Instance.SubmitLeaderboard());
        Btn("SignOut", t, () => GooglePlayServiceController.Instance.LogOutGPGS(null));
        Btn("Back", t, confirm.BackButton);
    }

    /// <summary>
    /// Builds the kitchen under InGame with local offsets: stove, stations, desks, bin, seats,
    /// tutorial and shelf, then the in-game HUD and the item prefabs. Host.Drag moves the pointer
    /// to the drop target's world position, so these offsets set where drops land.
    /// </summary>
    static void BuildInGame(UIMenu menu, StageManager stage, ItemManager items, CustomerManager customers,
        CustomerRequestManager requests, Sprite[] foodSprites)
    {
        menu._inGame = Obj("InGame", menu.transform);
        Transform t = menu._inGame.transform;
        // ItemManager gets this layer here, and ServeDesk is given the same transform below.
        items._dragContainer = Obj("DragLayer", t).transform;

        // The stove.
        GameObject stoveObject = Obj("Stove", t, -300, -200);
        // The stove's own Button starts cooking; Refill, Timer with its Gauge, and Broth are
        // children the FoodSlot holds.
        FoodSlot stove = stoveObject.AddComponent<FoodSlot>();
        stoveObject.AddComponent<Image>();
        stove._anim = stoveObject.AddComponent<Animator>();
        stoveObject.AddComponent<Button>().onClick.AddListener(stove.OnCookButtonPressed);
        stove._isiUlang = Obj("Refill", stoveObject.transform);
        stove._cookTimeImage = Obj("Timer", stoveObject.transform);
        stove._cookTimeGauge = Img("Gauge", stove._cookTimeImage.transform);
        stove._santan = Img("Broth", stoveObject.transform).transform;
        // The Ladle, 40 to the right of the stove, gets the Broth image's transform as its pivot.
        Obj("Ladle", stoveObject.transform, 40, 0).AddComponent<UpdatePivot>()._pivot = stove._santan;

        // The topping and drink stations, shown once unlocked.
        UIInGameStations stations = new UIInGameStations();
        // Slot i sits i * 60 along the container, so Topping3 is at world (80, -300): the
        // container's (-100, -300) plus 180.
        Transform toppings = Obj("Toppings", t, -100, -300).transform;
        stations._topping = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject slot = Obj("Topping" + i, toppings, i * 60, 0);
            // Index 6 + i gives fried-egg for Topping0 through fish-cake for Topping5, and the
            // same number cast to FOOD_TYPE becomes the slot's food type.
            slot.AddComponent<Image>().sprite = foodSprites[6 + i];
            ToppingSlot topping = slot.AddComponent<ToppingSlot>();
            topping._foodType = (FOOD_TYPE)(6 + i);
            topping._toppingItemType = (TOPPING_FOOD_ITEM)i;
            stations._topping[i] = slot;
        }
        // Eight drink slots from x 300, so Drink7 lands at 300 + 7 * 60 = 720; each uses Foods
        // index 12 + i, iced-tea through mango-smoothie.
        Transform drinks = Obj("Drinks", t, 300, -300).transform;
        stations._drinks = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject slot = Obj("Drink" + i, drinks, i * 60, 0);
            slot.AddComponent<Image>().sprite = foodSprites[12 + i];
            DrinkSlot drink = slot.AddComponent<DrinkSlot>();
            drink._foodType = (FOOD_TYPE)(12 + i);
            drink._drinkItemType = (DRINK_ITEM)i;
            stations._drinks[i] = slot;
        }

        // The desks with a bowl each, and the bin.
        GameObject desks = Obj("Desks", t, 0, -100);
        ServeDesk serveDesk = desks.AddComponent<ServeDesk>();
        serveDesk._dragContainer = items._dragContainer;
        // Three desks at -100, 0 and 100 along Desks, which itself is at (0, -100); index 0 is the
        // desk the tutorial points at.
        serveDesk._serveDesks = new[] { Obj("Desk0", desks.transform, -100, 0).transform, Obj("Desk1", desks.transform, 0, 0).transform, Obj("Desk2", desks.transform, 100, 0).transform };
        GameObject bin = Obj("Bin", t, 400, -100);
        bin.AddComponent<Image>();
        bin.AddComponent<RecycleBinSlot>();

        // The seats, each with its order balloon and its coin.
        Transform seats = Obj("Seats", t, 0, 200).transform;
        customers._seats = new Customer[3];
        for (int i = 0; i < 3; i++)
        {
            // Seats sit at (i - 1) * 250: Seat0 at x -250, Seat1 at 0, Seat2 at 250, all 200 up;
            // each balloon is 120 above its seat, at world y 320.
            GameObject seatObject = Obj("Seat" + i, seats, (i - 1) * 250, 0);
            Customer seat = seatObject.AddComponent<Customer>();
            seat._seatId = i;
            seat._customerImage = seatObject.AddComponent<Image>();
            GameObject balloon = Obj("Balloon", seatObject.transform, 0, 120);
            FoodItemRequest request = balloon.AddComponent<FoodItemRequest>();
            balloon.AddComponent<Animator>();
            // The balloon's request takes the seat's index as _slotId, matching the _seatId set
            // above.
            request._slotId = i;
            request._baloon = balloon.AddComponent<Image>();
            request._gauge = Img("Patience", balloon.transform);
            request._forgetBaloon = Obj("Forget", balloon.transform);
            request._primaryItemContainer = Obj("Bowl", balloon.transform).transform;
            request._secondaryItemContainer = Obj("Drink", balloon.transform).transform;
            request._secondaryItemContainer2 = Obj("Drink2", balloon.transform).transform;
            request._thirdItemContainer = Obj("Drink3", balloon.transform).transform;
            seat._request = request;
            // The coin is a button calling CollectCoin on its own seat, with its Amount text as a
            // child.
            seat._coin = Btn("Coin", seatObject.transform, seat.CollectCoin).gameObject;
            seat._tCoin = Tmp("Amount", seat._coin.transform);
            customers._seats[i] = seat;
        }

        // The tutorial's hand.
        GameObject tutorialObject = Obj("Tutorial", t);
        // The tutorial is given transforms of objects built above, so this block must stay after
        // the stove, stations, desks, bin and seats; seat 0 and its coin are the targets it uses.
        UITutorial tutorial = tutorialObject.AddComponent<UITutorial>();
        tutorial._anim = tutorialObject.AddComponent<Animator>();
        GameObject hand = Obj("Hand", tutorialObject.transform);
        tutorial._tutorialHand = hand.AddComponent<TutorialHand>();
        tutorial._tutorialHand._dragObjectImage = Img("Carry", hand.transform);
        tutorial._kompor = stoveObject.transform;
        tutorial._topping = stations._topping[0].transform;
        tutorial._mangkok = serveDesk._serveDesks[0];
        tutorial._tempatSampah = bin.transform;
        tutorial._customer = customers._seats[0].transform;
        tutorial._coinTap = customers._seats[0]._coin.transform;
        // These sprites are read from Foods by FOOD_TYPE value, so they match only while the enum
        // and Foods keep the same order; index 6 is fried-egg, the first topping.
        tutorial._noodleImage = foodSprites[(int)FOOD_TYPE.MIE_REBUS];
        tutorial._toppingImage = foodSprites[6];
        tutorial._foodImage = foodSprites[(int)FOOD_TYPE.MANGKOK];

        // The bowl shelf.
        GameObject shelf = Obj("Shelf", t, -400, 100);
        // The Inventory's slot parent and text are set by reflection below, as non-public fields.
        Inventory inventory = shelf.AddComponent<Inventory>();
        Transform shelfSlots = Obj("Slots", shelf.transform).transform;
        for (int i = 0; i < 3; i++)
        {
            Obj("Slot" + i, shelfSlots, i * 80, 0).AddComponent<Slot>();
        }
        // The field names are strings, so renaming them in Inventory still compiles but makes
        // Build fail at this call.
        SetField(inventory, "slots", shelfSlots);
        SetField(inventory, "inventoryText", Txt("Text", shelf.transform));

        // BuildInGameUI takes the station arrays gathered above, and BuildItemPrefabs needs the
        // shared food sprites.
        BuildInGameUI(menu, stations);
        BuildItemPrefabs(items, requests, foodSprites);
    }

    /// <summary>
    /// The HUD panel gets UIInGame, the component Build later looks up for the pause buttons; its
    /// topping and drink arrays are the station objects made in BuildInGame.
    /// </summary>
    static void BuildInGameUI(UIMenu menu, UIInGameStations stations)
    {
        menu._inGameUI = Obj("InGameUI", menu.transform);
        Transform t = menu._inGameUI.transform;
        UIInGame ui = menu._inGameUI.AddComponent<UIInGame>();
        ui._animTransition = Obj("Transition", t).AddComponent<Animator>();
        ui._tStageTransition = Tmp("Text", ui._animTransition.transform);
        ui._goalProgress = Img("GoalBar", t);
        ui._tGold = Tmp("Coins", t);
        ui._tTime = Tmp("Time", t);
        Transform stars = Obj("Stars", t).transform;
        ui._goalStarAnims = new[] { Obj("Star1", stars).AddComponent<Animator>(), Obj("Star2", stars).AddComponent<Animator>(), Obj("Star3", stars).AddComponent<Animator>() };
        ui._topping = stations._topping;
        ui._drinks = stations._drinks;
        Btn("Pause", t, ui.ButtonPause);
    }

    /// <summary>
    /// Makes the templates with no parent: the bowl with noodle and six topping images, the loose
    /// topping, drink and noodle items, and three order icons.
    /// </summary>
    static void BuildItemPrefabs(ItemManager items, CustomerRequestManager requests, Sprite[] foodSprites)
    {
        GameObject bowlObject = Obj("Bowl", null);
        ServeItem bowl = bowlObject.AddComponent<ServeItem>();
        bowl._piringImage = bowlObject.AddComponent<Image>();
        bowl._mieImage = Img("Noodles", bowlObject.transform);
        bowl._toppingImage = new Image[6];
        for (int i = 0; i < 6; i++)
        {
            bowl._toppingImage[i] = Img("Topping" + i, bowlObject.transform);
        }
        // Six topping entries, all at the enum's default value, one per topping image above.
        bowl._topping = new FOOD_TYPE[6];
        Engine.MakePrefab(bowlObject);
        // All three entries refer to the same bowl template.
        items._serveItems = new[] { bowl, bowl, bowl };

        GameObject toppingObject = Obj("ToppingItem", null);
        toppingObject.AddComponent<Image>();
        items._toppingItem = toppingObject.AddComponent<ToppingItem>();
        Engine.MakePrefab(toppingObject);
        GameObject drinkObject = Obj("DrinkItem", null);
        drinkObject.AddComponent<Image>();
        items._drinkItem = drinkObject.AddComponent<DrinkItem>();
        Engine.MakePrefab(drinkObject);
        GameObject foodObject = Obj("NoodleItem", null);
        foodObject.AddComponent<Image>();
        items._foodItem = foodObject.AddComponent<FoodItem>();
        Engine.MakePrefab(foodObject);

        // One order icon per ITEM_REQUEST_TYPE: two bowls with the six toppings, and a drink.
        requests._itemRequests = new ItemRequest[3];
        // k = 0 builds the fried-noodle order and k = 1 the noodle order; both get six topping
        // images preset to Foods 6 to 11 and differ only in name and main sprite.
        for (int k = 0; k < 2; k++)
        {
            GameObject order = Obj(k == 0 ? "FriedNoodleOrder" : "NoodleOrder", null);
            order.AddComponent<Image>().sprite = foodSprites[k == 0 ? (int)FOOD_TYPE.MIE_GORENG : (int)FOOD_TYPE.MIE_REBUS];
            ItemRequest request = order.AddComponent<ItemRequest>();
            request._itemImageList = new Image[6];
            for (int i = 0; i < 6; i++)
            {
                request._itemImageList[i] = Img("Topping" + i, order.transform, foodSprites[6 + i]);
            }
            Engine.MakePrefab(order);
            requests._itemRequests[k] = request;
        }
        GameObject drinkOrder = Obj("DrinkOrder", null);
        ItemRequest drinkRequest = drinkOrder.AddComponent<ItemRequest>();
        // The drink order's list holds a single entry, the Image on the order root itself, where
        // the bowl orders hold six child images.
        drinkRequest._itemImageList = new[] { drinkOrder.AddComponent<Image>() };
        Engine.MakePrefab(drinkOrder);
        requests._itemRequests[2] = drinkRequest;
    }

    static void BuildResult(UIMenu menu)
    {
        menu._gameResult = Obj("Result", menu.transform);
        Transform t = menu._gameResult.transform;
        UIGameResult result = menu._gameResult.AddComponent<UIGameResult>();
        result._anim = menu._gameResult.AddComponent<Animator>();
        // PlayShow gets one event calling ShowAnimationFinish; PlayWin gets four: ShowStar with 1,
        // 2 and 3 at 0.5, 1 and 1.5, then CheckBonusReward at 2.
        result._anim.AddClipEvent("PlayShow", 1f, "ShowAnimationFinish");
        result._anim.AddClipEvent("PlayWin", 0.5f, "ShowStar", 1);
        result._anim.AddClipEvent("PlayWin", 1f, "ShowStar", 2);
        result._anim.AddClipEvent("PlayWin", 1.5f, "ShowStar", 3);
        result._anim.AddClipEvent("PlayWin", 2f, "CheckBonusReward");
        result._tStage = Tmp("Stage", t);
        result._tPenghasilan = Tmp("Earnings", t);
        Transform stars = Obj("Stars", t).transform;
        result._stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            result._stars[i] = Obj("Star" + (i + 1), stars);
            // StarAnimation ids run 0 to 2, while the object names and the ShowStar arguments run
            // 1 to 3.
            result._stars[i].AddComponent<StarAnimation>()._starId = i;
            result._stars[i].AddComponent<Animator>().AddClipEvent("", 0.2f, "PlaySound");
        }
        result._bonusReward = Obj("Bonus", t);
        result._tBonusReward = Tmp("Amount", result._bonusReward.transform);
        // The Next button is built inline, so its Label text becomes a child of it and is stored
        // as _tLanjut.
        result._tLanjut = Tmp("Label", Btn("Next", t, result.ButtonNext).transform);
        Btn("Back", t, result.BackButton);
        result._doubleCoinReward = Obj("DoubleCoin", t);
        Transform d = result._doubleCoinReward.transform;
        result._tCoinBefore = Tmp("Before", d);
        result._tCoinAfter = Tmp("After", d);
        Btn("Watch", d, result.ShowRewardedAds);
        Btn("Close", d, result.BackFromDoubleADS);
    }

    /// <summary>
    /// The stations that UIInGame shows by unlock, gathered while the kitchen is built.
    /// </summary>
    class UIInGameStations
    {
        /// <summary>
        /// Carries the topping and drink station arrays from BuildInGame to BuildInGameUI and the
        /// tutorial; it is a plain object, not a component, and is never placed in the scene.
        /// </summary>
        public GameObject[] _topping;
        public GameObject[] _drinks;
    }

    /// <summary>
    /// A null parent leaves the object unparented; the panel roots and every template are made this
    /// way.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        // Set after SetParent, so x and y are offsets from the parent; for an unparented object
        // they are its world position.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Adds an Image before the Button, so every button built here also gets an image entry in
    /// Show, printed as "-" while it has no sprite.
    /// </summary>
    static Button Btn(string name, Transform parent, UnityAction onClick)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// A null sprite is allowed and leaves the image blank, which Show prints as "-".
    /// </summary>
    static Image Img(string name, Transform parent, Sprite sprite = null)
    {
        Image image = Obj(name, parent).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    static Text Txt(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    static TextMeshProUGUI Tmp(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Each call creates new Sprite objects even for names used before, so sprites from different
    /// calls are separate objects that share only a name.
    /// </summary>
    static Sprite[] Sprites(params string[] names)
    {
        Sprite[] sprites = new Sprite[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            sprites[i] = new Sprite(names[i]);
        }
        return sprites;
    }

    /// <summary>
    /// With these flags GetField finds only non-public instance fields and returns null for
    /// anything else, so SetValue then throws a NullReferenceException.
    /// </summary>
    static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
