/*
 * Runs one stove slot. A tap starts a timed cook, but only once the pot is empty, and Update then
 * moves the cook through its phases. When the pot is finished it can be dragged to take out a
 * serving. Each drag spawns a food item and keeps it in a static field that every slot shares. On
 * the drop, the item is either returned or, if that field has been cleared, one unit of soup is
 * used. The soup level is shown by moving _santan. The game start event resets all of this state.
 */
using Michsky.UI.ModernUIPack;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class FoodSlot : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public FOOD_TYPE _foodType = FOOD_TYPE.MIE_GORENG;
    public COOK_TYPE _cookPhase;

    public float _cookTimeMax = 5.0f;
    /// <summary>
    /// This field is static, so there is only one dragged item across all slots. OnEndDrag treats a
    /// null value here as the item having been taken.
    /// </summary>
    public static FoodItem _foodBeingDragged; // A static field to access the item being dragged.
    private Vector3 startPosition;
    private Transform startParent;
    public float _cookTime;
    /// <summary>
    /// Servings left in the pot. Cooking can start only when this is zero, and a finished cook
    /// refills it to _soupMax.
    /// </summary>
    public float _soupCount = 5;
    public float _soupMax = 5;
    public float _minYpos;
    public float _maxYpos = -100;
    public GameObject _isiUlang;
    public float _t;
    public bool _grabFood;
    public Animator _anim;
    public GameObject _cookTimeImage;
    public Image _cookTimeGauge;

    public Transform _santan;

    public void Awake()
    {
        _cookTimeImage.SetActive(false);
        _cookTimeGauge.fillAmount = 0;
        _isiUlang.SetActive(false);
    }

    private void OnEnable()
    {
        EventManager.onGameStartEvent += EventManager_OnGameStartEvent;
    }

    private void OnDisable()
    {
        EventManager.onGameStartEvent -= EventManager_OnGameStartEvent;
    }

    /// <summary>
    /// Resets the slot to a full, finished pot whenever a game starts.
    /// </summary>
    private void EventManager_OnGameStartEvent()
    {
        _isiUlang.SetActive(false);
        _cookTimeImage.SetActive(false);
        _cookTimeGauge.fillAmount = 0;
        _cookTime = 0;
        // The cook length is read again on every game start, from index 0 of the content manager's
        // tool price list. If that value is zero, the COOKING stage ends on its first frame.
        _cookTimeMax = GameContentManager.Instance._toolPrice[0];
        _t = 0;
        _grabFood = false;
        _cookPhase = COOK_TYPE.COOKING_FINISH;
        _anim.SetTrigger("IsFinish");
        _soupCount = _soupMax;
        UpdateSantanPos();
    }

    private void UpdateSantanPos()
    {
        Vector3 pos = _santan.localPosition;
        // The fraction of the pot that is left. For example, 3 of 5 gives 0.6, so y = -120 + 120 ×
        // 0.6 = -48. An empty pot sits at -120.
        float soupValue = _soupCount / _soupMax;

        Debug.Log("soupValue " + soupValue + "  " + _soupCount + " / " + _soupMax);
        pos.y = Mathf.Lerp(-120, 0, soupValue);

        Debug.Log("Lerp " + Mathf.Lerp(-100, 0, soupValue));

        // An empty pot hides the soup image and shows _isiUlang. Any soup left does the reverse.
        if (_soupCount <= 0)
        {
            _santan.GetComponent<Image>().enabled = false;
            _isiUlang.SetActive(true);
        }
        else
        {
            _santan.GetComponent<Image>().enabled = true;
            _isiUlang.SetActive(false);
        }

        _santan.localPosition = pos;
    }

    public void OnCookButtonPressed()
    {
        // A cook starts only when the pot is empty and the slot is in the IDLE phase. OnEndDrag
        // sets that phase when the last serving is taken.
        if (_soupCount > 0)
        {
            return;
        }
        if (_cookPhase != COOK_TYPE.IDLE)
        {
            return;
        }
        _grabFood = false;
        _cookTime = 0;
        _isiUlang.SetActive(false);
        _t = 0;
        _cookTimeImage.SetActive(true);
        _cookTimeGauge.fillAmount = 0;
        AudioManager.Play("sfxIngameNoodleDropIntoPan");
        _cookPhase = COOK_TYPE.COOKING_START;
        _anim.SetTrigger("IsStart");
        AudioManager.Play("sfxIngameCookingLoop");
        AudioManager.Play("sfxCookTimerLoop");
        EventManager.UpdateActionMethod(ACTION_TYPE.TAP_KOMPOR);
    }

    /// <summary>
    /// Update calls this once the final one-second wait is over. It refills the pot and stops the
    /// two loop sounds started by OnCookButtonPressed.
    /// </summary>
    public void CookFinished()
    {
        _soupCount = _soupMax;
        _cookPhase = COOK_TYPE.COOKING_FINISH;
        AudioManager.Stop("sfxIngameCookingLoop");
        AudioManager.Stop("sfxCookTimerLoop");
        AudioManager.Play("sfxCookTimerEnd");
        AudioManager.Play("sfxIngameCookFinish");
        EventManager.UpdateActionMethod(ACTION_TYPE.COOK_FINISH);
        UpdateSantanPos();
    }

    /// <summary>
    /// Only runs while the scene is in game. COOKING_START waits one second, COOKING fills the
    /// gauge over _cookTimeMax seconds, COOKING_PROGRESS waits one more second, and then
    /// CookFinished runs. Because COOKING is checked before COOKING_START, a slot that has just
    /// entered COOKING waits until the next frame. A slot that has just entered COOKING_PROGRESS
    /// starts counting in the same frame.
    /// </summary>
    public void Update()
    {
        if (GameController.CurScene != GAME_SCENE.INGAME)
        {
            return;
        }
        if (_cookPhase == COOK_TYPE.COOKING)
        {
            _cookTime += Time.deltaTime;
            // The clamp is needed because the last frame can push _cookTime past the maximum.
            _cookTimeGauge.fillAmount = Mathf.Clamp(_cookTime / _cookTimeMax, 0.0f, 1.0f);

            if (_cookTime >= _cookTimeMax)
            {
                _cookTime = 0;
                _anim.SetTrigger("IsProgress");
                _cookPhase = COOK_TYPE.COOKING_PROGRESS;
            }
        }
        if (_cookPhase == COOK_TYPE.COOKING_START)
        {
            _cookTime += Time.deltaTime;
            if (_cookTime >= 1)
            {
                _cookTime = 0;
                _cookPhase = COOK_TYPE.COOKING;
            }
        }
        if (_cookPhase == COOK_TYPE.COOKING_PROGRESS)
        {
            _cookTime += Time.deltaTime;
            if (_cookTime >= 1)
            {
                CookFinished();
            }
        }
    }


    /// <summary>
    /// A drag can begin only on a finished pot. It spawns an item set up as FOOD_TYPE.MIE at the
    /// slot's position.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (_cookPhase != COOK_TYPE.COOKING_FINISH)
        {
            return;
        }
        _grabFood = true;
        AudioManager.Play("sfxIngameGrabFood");
        Debug.Log("Drag");
        _anim.SetTrigger("IsIdle");

        _foodBeingDragged = ItemManager.Instance._foodItem.Spawn(transform.position);
        _foodBeingDragged.SetUp(FOOD_TYPE.MIE);
        _foodBeingDragged.transform.parent = ItemManager.Instance._dragContainer; // Optional parent of dragged items

        startPosition = transform.position;
        // This is read after the reparent, so it holds the drag container. OnEndDrag compares
        // against it to see whether the item was left in the container.
        startParent = _foodBeingDragged.transform.parent;

        // Turns off raycasts on this slot's image so it does not catch the drop. OnEndDrag turns
        // them back on.
        GetComponent<Image>().raycastTarget = false;
    }
    Vector3 dragPos;
    public void OnDrag(PointerEventData eventData)
    {
        if (_cookPhase != COOK_TYPE.COOKING_FINISH)
        {
            return;
        }
        if (_foodBeingDragged)
        {
            dragPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            dragPos.z = _foodBeingDragged.transform.position.z;
            _foodBeingDragged.transform.position = dragPos;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // _grabFood stops an end-drag that has no matching begin, such as a drag started while the
        // pot was not finished.
        if (!_grabFood)
        {
            return;
        }
        if (_cookPhase != COOK_TYPE.COOKING_FINISH)
        {
            return;
        }
        Debug.Log("Topping Droped");

        GetComponent<Image>().raycastTarget = true;
        if (_foodBeingDragged != null)
        {
            // If the item is still in the drag container, it is recycled and the pot shows as
            // finished again, with no soup used.
            if (_foodBeingDragged.transform.parent == startParent)
            {
                AudioManager.Play("sfxIngameReturnItem");
                _foodBeingDragged.transform.position = startPosition;
                _foodBeingDragged.Recycle();
                _foodBeingDragged = null;

                _anim.SetTrigger("IsFinish");
                _grabFood = false;

                UpdateSantanPos();
            }

        }
        else
        {
            // A null field means the item was taken, so one serving is used. Taking the last
            // serving puts the slot into IDLE, so it can be cooked again.
            _soupCount--;


            if (_soupCount <= 0)
            {
                _anim.SetTrigger("IsIdle");
                _cookPhase = COOK_TYPE.IDLE;
                _cookTimeImage.SetActive(false);
                _cookTimeGauge.fillAmount = 0;
                _grabFood = false;
            }
            else
            {
                AudioManager.Play("sfxIngameReturnItem");
                _anim.SetTrigger("IsFinish");
                _cookTimeImage.SetActive(false);
                _cookTimeGauge.fillAmount = 0;
                _grabFood = false;
            }

            UpdateSantanPos();
        }
    }
}
