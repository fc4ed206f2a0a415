/*
 * Holds the state of the stage being played and runs its round. A play-stage event loads goals,
 * time and rewards from GameContentManager, switches to the in-game scene and raises game start.
 * Game start clears the star flags and pushes starting values to the UI. Add-coin events grow the
 * stage's coin total and grant stars, Update counts the timer down during the in-game scene, and
 * ExitIngame banks the coins as gold.
 */
using UnityEngine;


public class StageManager : MonoBehaviour
{
    /// <summary>
    /// Goal shown on the progress bar at game start; coin updates measure against _max3StarGoal
    /// instead.
    /// </summary>
    public float _maxGoal = 100000;
    public float _max3StarGoal = 100000;
    public int _curStage;
    /// <summary>
    /// Coin thresholds for one, two and three stars, in that order; three entries are expected here
    /// and in _activeGoals.
    /// </summary>
    public float[] _goals;
    public float _time = 1000;
    public bool[] _activeGoals;
    public float _gold_reward;
    public float _diamond_reward;
    /// <summary>
    /// 1-based stage numbers at which each topping and each drink become available; StageButton and
    /// the count methods read them.
    /// </summary>
    public int[] _toppingUnlock;
    public int[] _drinkUnlock;

    public static StageManager Instance;

    public Transform _coinCollector;
    public Sprite[] _buttonSelects;

    public float _coinCollected; //this is coin for this stage
    public bool _isTimesUp;
    /// <summary>
    /// Static, so it can be read without a StageManager reference; set when the timer runs out and
    /// cleared when a stage starts.
    /// </summary>
    public static bool _storeClose;
    public bool _isLastCutomerServed;
    public bool _isLastCutomerComplete;
    public int _starCollect;


    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        EventManager.onGameStartEvent += EventManager_OnGameStartEvent;
        EventManager.onAddCoinEvent += EventManager_OnAddCoinEvent;
        EventManager.onPlayStageEvent += EventManager_OnPlayStageEvent;
    }



    void OnDisable()
    {
        EventManager.onAddCoinEvent -= EventManager_OnAddCoinEvent;
        EventManager.onGameStartEvent -= EventManager_OnGameStartEvent;
        EventManager.onPlayStageEvent -= EventManager_OnPlayStageEvent;
    }


    private void EventManager_OnPlayStageEvent(int stageId)
    {
        // The event argument is not used; the stage comes from _curStage, which StageButton set to
        // id + 1, hence the minus one.
        StageDataClass stage = GameContentManager.Instance._items[_curStage-1];

        _isTimesUp = false;
        _storeClose = false;
        _isLastCutomerServed = false;
        _isLastCutomerComplete = false;

        _maxGoal = stage._goal;

        _starCollect = 0;
        _goals[0] = stage._star1;
        _goals[1] = stage._star2;
        _goals[2] = stage._star3;
        _max3StarGoal = stage._star3;
        // The stage time is extended by element 5 of GameContentManager's tool price array.
        _time = stage._time + GameContentManager.Instance._toolPrice[5];

        _coinCollected = 0;
        CustomerManager.Instance._maxWave = stage._wave;
        CustomerManager.Instance._wave = 0;
       

        _gold_reward = stage._gold_reward;
        _diamond_reward = stage._diamond_reward;

        GameController.Instance.ChangeScene(GAME_SCENE.INGAME);

        // Game start is raised last, after the scene change, so its handlers see the values loaded
        // above.
        EventManager.GameStartMethod();
    }

    void EventManager_OnGameStartEvent()
    {
        AudioManager.PlayMusic("mskIngameLoop");

        _activeGoals[0] = false;
        _activeGoals[1] = false;
        _activeGoals[2] = false;
        CheckToppingUnlock();
        EventManager.UpdateUICoinMethod(0);
        EventManager.UpdateUIGoalMethod(0, _maxGoal);
        EventManager.UpdateUITimeMethod(_time);
    }

    void CheckToppingUnlock()
    {
    }

    void EventManager_OnAddCoinEvent(float value)
    {

            //update coin
            _coinCollected += value;
            EventManager.UpdateUICoinMethod(_coinCollected);
            // The goal bar is measured against the three-star goal. The else-if chain below grants
            // at most one star per call: with goals 100, 200 and 300 and a jump from 0 to 250
            // coins, this call grants star one only, and the next coin event of any size grants
            // star two.
            EventManager.UpdateUIGoalMethod(_coinCollected, _max3StarGoal);

            //cek goal
            if (!_activeGoals[0] && _coinCollected >= _goals[0])
            {
                _activeGoals[0] = true;
                _starCollect = 1;
                EventManager.ActivateStarGoalMethod(0);
            }
            else if (!_activeGoals[1] && _coinCollected >= _goals[1])
            {
                _activeGoals[1] = true;
                 _starCollect = 2;
                EventManager.ActivateStarGoalMethod(1);
            }
            else if (!_activeGoals[2] && _coinCollected >= _goals[2])
            {
                _activeGoals[2] = true;
                 _starCollect = 3;
                EventManager.ActivateStarGoalMethod(2);
            }
        
      
    }

    public void ExitIngame()
    {
        AudioManager.StopMusic();
        GameDataManager.UpdateGold(_coinCollected);
        StopLoopingSound();
    }

    public void StopLoopingSound()
    {
        AudioManager.Stop("sfxIngameCookingLoop");
        AudioManager.Stop("sfxCookTimerLoop");
    }

    public int GetUnlockedToppingsCount()
    {
        int count = 0;
        for (int i = 0; i < _toppingUnlock.Length; i++)
        {
            // Counts unlock stages at or below the current stage; unlocks 1, 3 and 5 on stage 4
            // give 2.
            if (_curStage >= _toppingUnlock[i])
            {
                count+=1;
                
            }
        }

        return count;
    }

    public int GetUnlockedDrinksCount()
    {
        int count = 0;

        for (int i = 0; i < _drinkUnlock.Length; i++)
        {
            // Uses the same rule as the topping count.
            if (_curStage >= _drinkUnlock[i])
            {
                count += 1;

            }
        }

        return count;
    }

    public void CheckIfGameFinish()
    {
        // Gold is banked and the loops stopped before the result scene appears.
        ExitIngame();
        GameController.Instance.ChangeScene(GAME_SCENE.RESULT);
    }

    // Update is called once per frame
    void Update()
    {
        // The timer only runs during the in-game scene.
        if (GameController.CurScene != GAME_SCENE.INGAME)
        {
            return;
        }

        //TIMER
        if (_time > 0)
        {
            _time -= Time.deltaTime;
            // Entered once per stage, on the frame the timer crosses zero, because the outer test
            // fails from then on.
            if (_time <= 0)
            {
                _storeClose = true;
                AudioManager.Play("sfxIngameStoreClose2");
                _isTimesUp = true;

                //time's up no more customer will be spawn
            }
            // The UI is updated every frame while time remains, including the frame it drops to
            // zero or below.
            EventManager.UpdateUITimeMethod(_time);
        }

    }
}
