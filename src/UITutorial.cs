/*
 * Guides the player through the first stage with an animated hand. A step counter, _tutorialId,
 * advances as gameplay actions arrive. Each step names the action that ends it (_stopAction) or
 * the one that starts the next hint (_startAction). Each hint places the hand as a tap on one
 * object or a drag from one object to another. The sequence starts only on stage 1 with the
 * counter at 0 and runs to 7, where both actions are cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class UITutorial : MonoBehaviour
{

    /// <summary>
    /// Seconds the drag hint waits at its start point before moving.
    /// </summary>
    private float _longWait = 1;

    public TutorialHand _tutorialHand;

    public Transform _startDragPos;
    public Transform _endDragPos;
    public TUTORIAL_GESTURE _gestures;
    public Animator _anim;
    public Transform _mt;

    public int _tutorialId;

    public Transform _kompor;
    public Transform _topping;
    public Transform _mangkok;
    public Transform _tempatSampah;
    public Transform _customer;
    public Transform _coinTap;

    public Sprite _noodleImage;
    public Sprite _toppingImage;
    public Sprite _foodImage;

    public ACTION_TYPE _startAction;
    public ACTION_TYPE _stopAction;

    // Use this for initialization
    void Awake()
    {
        _mt = _tutorialHand.transform;
        _tutorialHand.gameObject.SetActive(false);
    }


    private void OnEnable()
    {        
        EventManager.onGameStartEvent += EventManager_OnGameStartEvent;
        EventManager.onUpdateActionEvent += EventManager_OnUpdateActionEvent;
    }

    private void OnDisable()
    {
        EventManager.onGameStartEvent -= EventManager_OnGameStartEvent;
        EventManager.onUpdateActionEvent -= EventManager_OnUpdateActionEvent;
    }

    private void EventManager_OnGameStartEvent()
    {
        _tutorialHand.gameObject.SetActive(false);

        // Step 1: tapping _kompor is the action that ends this hint.
        if(StageManager.Instance._curStage == 1 && _tutorialId == 0)
        {
            _tutorialId += 1;
            _tutorialHand.RemoveImage();
            _tutorialHand.gameObject.SetActive(true);
            
            _stopAction = ACTION_TYPE.TAP_KOMPOR;
            StartTapGesture(_kompor);
        }               
    }

    /// <summary>
    /// Both checks run on the same action, stop first; after step 1 ends, _startAction becomes
    /// COOK_FINISH, which does not equal TAP_KOMPOR, so the same call cannot also start step 2.
    /// </summary>
    private void EventManager_OnUpdateActionEvent(ACTION_TYPE action)
    {
        if (StageManager.Instance._curStage == 1)
        {
            if (action == _stopAction)
            {
                switch (_tutorialId)
                {
                    case 1:
                        _tutorialId += 1;
                        _tutorialHand.RemoveImage();
                        _tutorialHand.gameObject.SetActive(false);
                        
                        _startAction = ACTION_TYPE.COOK_FINISH;
                        _stopAction = ACTION_TYPE.NULL;
                        
                        break;

                    // Step 6 ends when COIN_COLLECT arrives; setting both actions to NULL ends the
                    // tutorial.
                    case 6:
                        _tutorialId += 1;
                        _tutorialHand.RemoveImage();
                        _tutorialHand.gameObject.SetActive(false);

                        _startAction = ACTION_TYPE.NULL;
                        _stopAction = ACTION_TYPE.NULL;

                        break;
                }
            }

            if (action == _startAction)
            {
                switch (_tutorialId)
                {
                    // Steps 2 to 5 chain: COOK_FINISH shows a drag from _kompor to _mangkok,
                    // BASE_FOOD_READY one from _topping to _mangkok, TOPPING_READY one from
                    // _mangkok to _customer, and FOOD_SERVED a tap on _coinTap.
                    case 2:
                        _tutorialId += 1;
                        _tutorialHand.RemoveImage();
                        _tutorialHand.gameObject.SetActive(true);
                        

                        _startAction = ACTION_TYPE.BASE_FOOD_READY;
                        _stopAction = ACTION_TYPE.NULL;

                        _tutorialHand.SetImage(_noodleImage);
                        StartDragGesture(_kompor, _mangkok);

                        break;
                    case 3:
                        _tutorialId += 1;
                        _tutorialHand.RemoveImage();
                        _tutorialHand.gameObject.SetActive(true);

                        _startAction = ACTION_TYPE.TOPPING_READY;
                        _tutorialHand.SetImage(_toppingImage);
                        StartDragGesture(_topping, _mangkok);

                        break;
                    case 4:
                        _tutorialId += 1;
                        _tutorialHand.RemoveImage();
                        _tutorialHand.gameObject.SetActive(true);

                        _startAction = ACTION_TYPE.FOOD_SERVED;
                        _tutorialHand.SetImage(_foodImage);
                        StartDragGesture(_mangkok, _customer);

                        break;
                    case 5:
                        _tutorialId += 1;
                        _tutorialHand.RemoveImage();
                        _tutorialHand.gameObject.SetActive(true);

                        // _startAction stays FOOD_SERVED, but the start check has no case for step
                        // 6, so only COIN_COLLECT can move on from here.
                        _startAction = ACTION_TYPE.FOOD_SERVED;
                        _stopAction = ACTION_TYPE.COIN_COLLECT;
                        _tutorialHand.SetImage(_foodImage);
                        StartTapGesture(_coinTap);

                        break;
                    default:
                        break;
                }
            }
        }        
    }

    /// <summary>
    /// Moves the hand (_mt) straight to the target and triggers the tap animation.
    /// </summary>
    public void StartTapGesture(Transform target)
    {
        _anim.SetTrigger("SetTap");
        _gestures = TUTORIAL_GESTURE.TAP;
        _mt.position = target.position;
    }

    /// <summary>
    /// Places the hand on the start object, triggers the drag animation and records both ends for
    /// PerformDrag.
    /// </summary>
    public void StartDragGesture(Transform target, Transform endTarget)
    {
        _gestures = TUTORIAL_GESTURE.TAP;
        _anim.SetTrigger("SetDrag");
        _mt.position = target.position;
        _startDragPos = target;
        _endDragPos = endTarget;
        StartCoroutine(PerformDrag());

    }

    /// <summary>
    /// Yields Yielders.Get(_longWait), then tweens the hand to the end object over 2 seconds; when
    /// the tween completes, OnEndDrag plays the drop animation there.
    /// </summary>
    IEnumerator PerformDrag()
    {
        yield return Yielders.Get(_longWait);
        _mt.DOMove(_endDragPos.position, 2).OnComplete(OnEndDrag);
    }

    public void OnEndDrag()
    {
        StartDropGesture(_endDragPos);
    }

    public void StartDropGesture(Transform pos)
    {
        _gestures = TUTORIAL_GESTURE.TAP;
        _anim.SetTrigger("SetEndDrag");
        _mt.position = pos.position;
    }

}
