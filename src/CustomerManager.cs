using UnityEngine;

/// <summary>
/// Brings the customers of a stage to the free seats, one per wave, while the store is open, and
/// ends the stage once nobody waits and the time is up or the last wave has come.
/// </summary>
public class CustomerManager : MonoBehaviour
{
    public static CustomerManager Instance;

    /// <summary>
    /// Counts the customers of the stage so far; the first one of stage 1 gets the tutorial order.
    /// </summary>
    public static int _customerId;
    public int _maxWave;
    public int _wave;
    public Customer[] _seats;
    public float _arrivalSeconds = 4;
    public float _patienceSeconds = 40;

    private float _nextArrival;
    private bool _stageEnded;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        EventManager.onGameStartEvent += EventManager_OnGameStartEvent;
    }

    void OnDisable()
    {
        EventManager.onGameStartEvent -= EventManager_OnGameStartEvent;
    }

    void EventManager_OnGameStartEvent()
    {
        _customerId = 0;
        _nextArrival = 0;
        _stageEnded = false;
        for (int i = 0; i < _seats.Length; i++)
        {
            _seats[i].ClearSeat();
        }
    }

    /// <summary>
    /// Runs only in the INGAME scene, so a pause stops arrivals as well as the timer.
    /// </summary>
    void Update()
    {
        if (GameController.CurScene != GAME_SCENE.INGAME || _stageEnded)
        {
            return;
        }

        _nextArrival -= Time.deltaTime;
        if (!StageManager._storeClose && _wave < _maxWave && _nextArrival <= 0)
        {
            Customer seat = GetFreeSeat();
            if (seat != null)
            {
                seat.Arrive(_patienceSeconds);
                _wave++;
                _nextArrival = _arrivalSeconds;
            }
        }

        if (!IsAnyoneWaiting() && (StageManager.Instance._isTimesUp || _wave >= _maxWave))
        {
            // Coins still on the tables count for the stage before it ends.
            for (int i = 0; i < _seats.Length; i++)
            {
                _seats[i].AddLeftCoin();
            }
            _stageEnded = true;
            StageManager.Instance._isLastCutomerServed = true;
            StageManager.Instance._isLastCutomerComplete = true;
            StageManager.Instance.CheckIfGameFinish();
        }
    }

    Customer GetFreeSeat()
    {
        for (int i = 0; i < _seats.Length; i++)
        {
            if (_seats[i].IsFree())
            {
                return _seats[i];
            }
        }
        return null;
    }

    bool IsAnyoneWaiting()
    {
        for (int i = 0; i < _seats.Length; i++)
        {
            if (_seats[i]._isWaiting)
            {
                return true;
            }
        }
        return false;
    }
}
