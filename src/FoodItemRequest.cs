/*
 * Drives one customer's order balloon: it rolls a random order of one food item and up to three
 * drinks, puts a request icon for each part into its own container, and tracks which parts remain.
 * SetupRequestedItem builds the order, the RequestServed methods mark parts NONE and hide them,
 * and CheckRequest raises CustomerServedCorrect once none remain. Static EventManager events,
 * filtered by _slotId, drive showing, hiding, the wait gauge and the forget state.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodItemRequest : MonoBehaviour
{
    public FOOD_TYPE _base = FOOD_TYPE.MANGKOK;
    public FOOD_TYPE _foodItem = FOOD_TYPE.MIE_REBUS;

    /// <summary>
    /// Requested drink for each of the three drink containers, or NONE when that part is not wanted
    /// or already served.
    /// </summary>
    public FOOD_TYPE _drinkItem;
    public FOOD_TYPE _drinkItem2;
    public FOOD_TYPE _drinkItem3;

    /// <summary>
    /// Six 0/1 flags, one per topping slot, handed to the request icon's SetUpEnableToppingImage.
    /// </summary>
    public int[] _toppings;
    /// <summary>
    /// Drink indices; the FOOD_TYPE requested is index + 12, e.g. index 2 becomes (FOOD_TYPE)14.
    /// </summary>
    public int _drink;
    public int _drink2;
    public int _drink3;
    public Transform _primaryItemContainer;
    public Transform _secondaryItemContainer;
    public Transform _secondaryItemContainer2;
    public Transform _thirdItemContainer;
    Animator _anim;

    public Image _gauge;
    public Image _baloon;
    public GameObject _forgetBaloon;
    /// <summary>
    /// Customer slot this balloon belongs to; every event handler ignores ids that differ.
    /// </summary>
    public int _slotId;

    private void Awake()
    {
        _anim = GetComponent<Animator>();
        // HideForgetImage touches the balloon and all four containers, so those references must
        // already be assigned when Awake runs.
        HideForgetImage();
    }

    private void OnEnable()
    {
        HideForgetImage();
        // Static events keep handlers alive, so each subscription made here is undone in
        // OnDisable.
        EventManager.onGameStartEvent += EventManager_OnGameStartEvent;
        EventManager.onCustomerRequestEvent += EventManager_OnCustomerRequestEvent;
        EventManager.onCustomerEndRequestEvent += EventManager_OnCustomerEndRequestEvent;
        EventManager.onUpdateCustomerWaitingUIEvent += EventManager_OnUpdateCustomerWaitingUIEvent;
        EventManager.onCustomerForgetEvent += EventManager_onCustomerForgetEvent;
    }

    private void OnDisable()
    {
        EventManager.onGameStartEvent -= EventManager_OnGameStartEvent;
        EventManager.onCustomerRequestEvent -= EventManager_OnCustomerRequestEvent;
        EventManager.onCustomerEndRequestEvent -= EventManager_OnCustomerEndRequestEvent;
        EventManager.onUpdateCustomerWaitingUIEvent -= EventManager_OnUpdateCustomerWaitingUIEvent;
        EventManager.onCustomerForgetEvent -= EventManager_onCustomerForgetEvent;
    }

    private void EventManager_OnGameStartEvent()
    {
        Debug.Log("Disable Balloon");
        _anim.SetTrigger("Disable");
        ClearContainer();
        HideForgetImage();
    }

    void ShowForgetImage()
    {
        // Alpha 0 hides the normal balloon while keeping its object active.
        _baloon.color = new Color(1, 1, 1, 0);
        _forgetBaloon.SetActive(true);
        _primaryItemContainer.gameObject.SetActive(false);
        _secondaryItemContainer.gameObject.SetActive(false);
        _secondaryItemContainer2.gameObject.SetActive(false);
        _thirdItemContainer.gameObject.SetActive(false);
    }

    void HideForgetImage()
    {
        _baloon.color = new Color(1, 1, 1, 1);
        _forgetBaloon.SetActive(false);

        // Each container is shown only while its part is still wanted, so parts already served
        // stay hidden when the view is restored.
        if (_base == FOOD_TYPE.NONE)
        {
            _primaryItemContainer.gameObject.SetActive(false);
        }
        else
        {
            _primaryItemContainer.gameObject.SetActive(true);
        }

        if (_drinkItem == FOOD_TYPE.NONE)
        {
            _secondaryItemContainer.gameObject.SetActive(false);
        }
        else
        {
            _secondaryItemContainer.gameObject.SetActive(true);
        }

        if (_drinkItem2 == FOOD_TYPE.NONE)
        {
            _secondaryItemContainer2.gameObject.SetActive(false);
        }
        else
        {
            _secondaryItemContainer2.gameObject.SetActive(true);
        }

        if (_drinkItem3 == FOOD_TYPE.NONE)
        {
            _thirdItemContainer.gameObject.SetActive(false);
        }
        else
        {
            _thirdItemContainer.gameObject.SetActive(true);
        }
    }

    private void EventManager_onCustomerForgetEvent(int id, bool forget = false)
    {
        if (id == _slotId)
        {
            // A true flag restores the order view; false, the default, shows the forget balloon
            // instead.
            if (forget)
            {
                HideForgetImage();
            }
            else
            {
                ShowForgetImage();
            }
        }
    }

    private void EventManager_OnUpdateCustomerWaitingUIEvent(int id, float value, float maxValue)
    {
        if (id == _slotId)
        {
            // Clamped so a value above maxValue still fills at most 1, e.g. 15 of 12 gives 1.
            _gauge.fillAmount = Mathf.Clamp(value / maxValue, 0, 1);
        }
    }

    private void EventManager_OnCustomerRequestEvent(int id)
    {
        if (_slotId == id)
        {
            AudioManager.Play("sfxMenuFadeIn");
            _anim.SetTrigger("Show");
            // Called after the show trigger so a new request never opens in the forget state.
            HideForgetImage();
        }
    }

    private void EventManager_OnCustomerEndRequestEvent(int id, CUSTOMER_STATE state)
    {
        Debug.Log("Ballon " + _slotId + " Hide Baloon " + id);
        if (_slotId == id)
        {
            // Icons are recycled and the forget view undone before the hide animation, so the next
            // order starts from a clear balloon.
            ClearContainer();
            HideForgetImage();
            _anim.SetTrigger("Hide");
        }
    }

    void Start()
    {

    }

    void ClearContainer()
    {
        // Passes every child icon of the four containers to Recycle; SetupRequestedItem and the
        // end-request and game-start handlers call it before reuse.
        int i = 0;
        for (i = 0; i < _primaryItemContainer.childCount; i++)
        {
            _primaryItemContainer.GetChild(i).Recycle();
        }

        for (i = 0; i < _secondaryItemContainer.childCount; i++)
        {
            _secondaryItemContainer.GetChild(i).Recycle();
        }

        for (i = 0; i < _secondaryItemContainer2.childCount; i++)
        {
            _secondaryItemContainer2.GetChild(i).Recycle();
        }

        for (i = 0; i < _thirdItemContainer.childCount; i++)
        {
            _thirdItemContainer.GetChild(i).Recycle();
        }
    }

    public void PrimaryRequestServed()
    {
        // Setting NONE is what CheckRequest and HideForgetImage read as served.
        _base = FOOD_TYPE.NONE;
        _primaryItemContainer.gameObject.SetActive(false);
    }

    public void SecondaryRequestServed()
    {
        _drinkItem = FOOD_TYPE.NONE;
        _secondaryItemContainer.gameObject.SetActive(false);
    }

    public void Secondary2RequestServed()
    {
        _drinkItem2 = FOOD_TYPE.NONE;
        _secondaryItemContainer2.gameObject.SetActive(false);
    }

    public void ThirdRequestServed()
    {
        _drinkItem3 = FOOD_TYPE.NONE;
        _thirdItemContainer.gameObject.SetActive(false);
    }

    public bool CheckRequest()
    {
        // Only _base stands for the food part here; the event is raised on every call that finds
        // all four parts NONE.
        if (_drinkItem == FOOD_TYPE.NONE && _drinkItem2 == FOOD_TYPE.NONE && _drinkItem3 == FOOD_TYPE.NONE && _base == FOOD_TYPE.NONE)
        {
            EventManager.CustomerServedCorrectMethod(_slotId);
            return true;
        }
        else
        {
            return false;
        }
    }

    public void OrderFood(bool forceOrder = false)
    {
        int i = 0;
        // A roll below 100 out of 0..999 (10%) means no food; forceOrder draws from 100..999, so a
        // food order is certain.
        int roll = Random.Range(0, 1000);
        if(forceOrder)
        {
            roll = Random.Range(100, 1000);
        }

        if (roll < 100)
        {
            _base = FOOD_TYPE.NONE;
            _foodItem = FOOD_TYPE.NONE;
        }
        else if (roll < 1000)
        {
            // Every remaining roll is below 1000, so this branch always orders MANGKOK with
            // MIE_REBUS.
            _base = FOOD_TYPE.MANGKOK;
            _foodItem = FOOD_TYPE.MIE_REBUS;
        }

        if (_base != FOOD_TYPE.NONE)
        {
            int[] toppingUnlock = StageManager.Instance._toppingUnlock;
            _toppings = new int[6];
            // Each topping is 0 unless the current stage has reached its unlock stage, and then 0
            // or 1 at random; e.g. unlocks {1,3} at stage 2 give topping 0 a coin flip and topping
            // 1 a 0. Entries past toppingUnlock's length stay 0.
            _toppings[0] = Random.Range(0, 2);
            for (i = 0; i < toppingUnlock.Length; i++)
            {
                _toppings[i] = 0;
                if (StageManager.Instance._curStage >= toppingUnlock[i])
                {
                    _toppings[i] = Random.Range(0, 2);
                }
            }

            // With _foodItem set to MIE_REBUS above, the type becomes MIE_REBUS; MIE_GORENG is the
            // fallback for any other food.
            ITEM_REQUEST_TYPE type = ITEM_REQUEST_TYPE.MIE_GORENG;
            if (_foodItem == FOOD_TYPE.MIE_GORENG)
            {
                type = ITEM_REQUEST_TYPE.MIE_GORENG;
            }
            else if(_foodItem == FOOD_TYPE.MIE_REBUS)
            {
                type = ITEM_REQUEST_TYPE.MIE_REBUS;
            }

            ItemRequest itemRequest = CustomerRequestManager.Instance.SpawnItemRequest(type);
            itemRequest.transform.SetParent(_primaryItemContainer);
            // Scale and position are reset after parenting so the spawned icon sits centred at
            // unit size in its container.
            itemRequest.transform.localScale = Vector3.one;
            itemRequest.transform.localPosition = Vector3.zero;
            itemRequest.SetUpEnableToppingImage(_toppings);
        }
    }

    public void SetTutorialOrder()
    {
        int i = 0;
        _base = FOOD_TYPE.MANGKOK;
        _foodItem = FOOD_TYPE.MIE_REBUS;

        _toppings = new int[6];
        for (i = 0; i < 6; i++)
        {
            _toppings[i] = 0;
        }

        _toppings[0] = 1;

        ITEM_REQUEST_TYPE type = ITEM_REQUEST_TYPE.MIE_REBUS;


        ItemRequest itemRequest = CustomerRequestManager.Instance.SpawnItemRequest(type);
        itemRequest.transform.SetParent(_primaryItemContainer);
        itemRequest.transform.localScale = Vector3.one;
        itemRequest.transform.localPosition = Vector3.zero;
        itemRequest.SetUpEnableToppingImage(_toppings);
    }

    public void OrderDrink(bool forceOrder = false)
    {
        int roll = Random.Range(0, 1000);
        if(_foodItem == FOOD_TYPE.NONE)
        {
            // With no food wanted, the roll is pinned to 500, which skips the no-drink branch.
            roll = 500;
        }

        // Every slot starts empty, so nothing an earlier customer still owed carries over.
        _drinkItem = FOOD_TYPE.NONE;
        _drinkItem2 = FOOD_TYPE.NONE;
        _drinkItem3 = FOOD_TYPE.NONE;

        // Below 300 (30%) no drink is wanted.
        if (roll < 300)
        {
            _drinkItem = FOOD_TYPE.NONE;
        }
        else if (roll < 1000)
        {
            // _drink3 is 6 or 7, so the third container can request FOOD_TYPE 18 or 19.
            _drink3 = Random.Range(6, 8);
            _drinkItem3 = FOOD_TYPE.NONE;

            // Values 61..99 pass, so the third drink appears 39% of the time.
            if (Random.Range(0, 100) > 60)
            {
                ItemRequest itemRequest3 = CustomerRequestManager.Instance.SpawnItemRequest(ITEM_REQUEST_TYPE.DRINK);
                itemRequest3.transform.SetParent(_thirdItemContainer);
                itemRequest3.transform.localScale = Vector3.one;
                itemRequest3.transform.localPosition = Vector3.zero;
                itemRequest3.SetUpDrinkItemImage((FOOD_TYPE)(_drink3 + 12));
                _drinkItem3 = (FOOD_TYPE)(_drink3 + 12);
            }

            // With no unlocked drink the two drink containers stay empty even when food is absent;
            // SetupRequestedItem then forces a food order if nothing at all was requested.
            int unlocked = StageManager.Instance.GetUnlockedDrinksCount();
            if(unlocked > 0)
            {
                _drink = Random.Range(0, unlocked);
                ItemRequest itemRequest = CustomerRequestManager.Instance.SpawnItemRequest(ITEM_REQUEST_TYPE.DRINK);
                itemRequest.transform.SetParent(_secondaryItemContainer);
                itemRequest.transform.localScale = Vector3.one;
                itemRequest.transform.localPosition = Vector3.zero;
                itemRequest.SetUpDrinkItemImage((FOOD_TYPE)(_drink + 12));
                _drinkItem = (FOOD_TYPE)(_drink + 12);

                if (unlocked > 1)
                {
                    _drink2 = Random.Range(0, unlocked);
                    // A repeated index drops the second drink, so the two never match; with 3
                    // unlocked drinks a second one appears two times in three.
                    if (_drink2 == _drink)
                    {
                        _drinkItem2 = FOOD_TYPE.NONE;
                        // No Item
                    }
                    else
                    {
                        ItemRequest itemRequest2 = CustomerRequestManager.Instance.SpawnItemRequest(ITEM_REQUEST_TYPE.DRINK);

                        itemRequest2.transform.SetParent(_secondaryItemContainer2);
                        itemRequest2.transform.localScale = Vector3.one;
                        itemRequest2.transform.localPosition = Vector3.zero;
                        itemRequest2.SetUpDrinkItemImage((FOOD_TYPE)(_drink2 + 12));
                        _drinkItem2 = (FOOD_TYPE)(_drink2 + 12);
                    }
                }
            }
        }
    }

    public void SetupRequestedItem()
    {
        // Old icons are recycled and all containers shown before the new order fills them.
        ClearContainer();
        _primaryItemContainer.gameObject.SetActive(true);
        _secondaryItemContainer.gameObject.SetActive(true);
        _secondaryItemContainer2.gameObject.SetActive(true);
        _thirdItemContainer.gameObject.SetActive(true);

        // The first customer of stage 1 gets the fixed tutorial order; _customerId is static, so
        // one count is shared by every slot.
        if (CustomerManager._customerId == 0 && StageManager.Instance._curStage == 1)
        {
            SetTutorialOrder();
            CustomerManager._customerId++;
        }
        else
        {
            // OrderFood must run first because OrderDrink reads the _foodItem it sets.
            OrderFood();
            OrderDrink();
            CustomerManager._customerId++;

            // If the rolls produced nothing at all, a forced food roll makes sure the customer
            // orders something.
            if (_drinkItem == FOOD_TYPE.NONE && _foodItem == FOOD_TYPE.NONE && _drinkItem2 == FOOD_TYPE.NONE && _drinkItem3 == FOOD_TYPE.NONE)
            {
                OrderFood(true);
            }
        }
    }
}
