using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One seat: the customer's order balloon, patience and payment. Bowls and drinks are dropped on
/// it; a part of the order is taken only when it matches, and the full order leaves a coin on the
/// seat to be tapped.
/// </summary>
public class Customer : MonoBehaviour, IDropHandler
{
    /// <summary>
    /// The id used in the customer events; it must match the balloon's _slotId.
    /// </summary>
    public int _seatId;
    public FoodItemRequest _request;
    public Image _customerImage;
    public GameObject _coin;
    public TextMeshProUGUI _tCoin;

    public bool _isWaiting;
    public float _patience;
    public float _patienceLeft;
    /// <summary>
    /// Sale price of the parts served so far.
    /// </summary>
    public float _bill;
    public float _coinValue;

    public bool IsFree()
    {
        return !_isWaiting && !_coin.activeSelf;
    }

    public void ClearSeat()
    {
        _isWaiting = false;
        _bill = 0;
        _coinValue = 0;
        _coin.SetActive(false);
        _customerImage.enabled = false;
        DropOwedParts();
    }

    /// <summary>
    /// The tutorial order sets no drinks, so a customer who goes unserved, or is still waiting when
    /// the seats are cleared, takes the drinks still owed with them.
    /// </summary>
    void DropOwedParts()
    {
        _request._drinkItem = FOOD_TYPE.NONE;
        _request._drinkItem2 = FOOD_TYPE.NONE;
        _request._drinkItem3 = FOOD_TYPE.NONE;
    }

    public void Arrive(float patience)
    {
        _patience = patience;
        _patienceLeft = patience;
        _bill = 0;
        _isWaiting = true;
        _customerImage.enabled = true;
        _request.SetupRequestedItem();
        EventManager.CustomerRequestMethod(_seatId);
    }

    void Update()
    {
        if (GameController.CurScene != GAME_SCENE.INGAME || !_isWaiting)
        {
            return;
        }
        _patienceLeft -= Time.deltaTime;
        EventManager.UpdateCustomerWaitingUIMethod(_seatId, Mathf.Clamp(_patienceLeft, 0, _patience), _patience);
        if (_patienceLeft <= 0)
        {
            _isWaiting = false;
            _customerImage.enabled = false;
            AudioManager.Play("sfxCustomerLeave");
            DropOwedParts();
            EventManager.CustomerEndRequestMethod(_seatId, CUSTOMER_STATE.UNSERVED);
        }
    }

    /// <summary>
    /// A bowl is taken when noodles are owed, it holds noodles and exactly the ordered toppings; a
    /// drink when it is one of the drinks still owed. Anything else is refused and goes back.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        if (_isWaiting && ServeItem.itemBeingDragged != null)
        {
            ServeItem bowl = ServeItem.itemBeingDragged.GetComponent<ServeItem>();
            if (_request._base != FOOD_TYPE.NONE && bowl._isBaseFoodActive && HasOrderedToppings(bowl))
            {
                _request.PrimaryRequestServed();
                _bill += GetBowlPrice(bowl);
                EventManager.ServeItemDeskMethod(bowl._deskPosition);
                bowl.Recycle();
                AudioManager.Play("sfxIngameServeFood");
                EventManager.UpdateActionMethod(ACTION_TYPE.FOOD_SERVED);
                CheckOrderComplete();
                return;
            }
        }
        else if (_isWaiting && DrinkSlot._drinkBeingDragged != null)
        {
            FOOD_TYPE drink = DrinkSlot._drinkBeingDragged._itemType;
            bool taken = true;
            if (drink == _request._drinkItem)
            {
                _request.SecondaryRequestServed();
            }
            else if (drink == _request._drinkItem2)
            {
                _request.Secondary2RequestServed();
            }
            else if (drink == _request._drinkItem3)
            {
                _request.ThirdRequestServed();
            }
            else
            {
                taken = false;
            }

            if (taken)
            {
                _bill += GameContentManager.Instance._drinkPrice[(int)drink - 12];
                DrinkSlot._drinkBeingDragged.Recycle();
                DrinkSlot._drinkBeingDragged = null;
                AudioManager.Play("sfxIngameServeDrink");
                CheckOrderComplete();
                return;
            }
        }

        AudioManager.Play("sfxIngameWrongItem");
        EventManager.CustomerServedFalseMethod(_seatId);
    }

    bool HasOrderedToppings(ServeItem bowl)
    {
        for (int i = 0; i < bowl._topping.Length; i++)
        {
            bool ordered = _request._toppings != null && i < _request._toppings.Length && _request._toppings[i] == 1;
            if ((bowl._topping[i] != FOOD_TYPE.NONE) != ordered)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Noodles sell at _foodPrice[0] and topping slot i at _foodPrice[1 + i], the prices the shop
    /// sets from the upgrade levels.
    /// </summary>
    float GetBowlPrice(ServeItem bowl)
    {
        float price = GameContentManager.Instance._foodPrice[0];
        for (int i = 0; i < bowl._topping.Length; i++)
        {
            if (bowl._topping[i] != FOOD_TYPE.NONE)
            {
                price += GameContentManager.Instance._foodPrice[1 + i];
            }
        }
        return price;
    }

    /// <summary>
    /// A complete order ends the balloon and leaves a coin worth the bill plus the tips buff in
    /// percent.
    /// </summary>
    void CheckOrderComplete()
    {
        if (_request.CheckRequest())
        {
            _isWaiting = false;
            EventManager.CustomerEndRequestMethod(_seatId, CUSTOMER_STATE.SERVED);
            _coinValue = _bill * (1 + GameDataManager.TotalTipsBuff / 100f);
            _tCoin.text = _coinValue.ToString("N0");
            _coin.SetActive(true);
        }
    }

    /// <summary>
    /// The coin's button: adds the coin to the stage and frees the seat.
    /// </summary>
    public void CollectCoin()
    {
        AudioManager.Play("sfxIngameCoinCollect");
        AddLeftCoin();
        EventManager.UpdateActionMethod(ACTION_TYPE.COIN_COLLECT);
    }

    public void AddLeftCoin()
    {
        if (_coin.activeSelf)
        {
            _coin.SetActive(false);
            _customerImage.enabled = false;
            EventManager.AddCoinMethod(_coinValue);
        }
    }
}
