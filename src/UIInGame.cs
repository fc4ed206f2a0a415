/*
 * Drives the in-game HUD, listening to five EventManager events while enabled. At game start it
 * resets the goal stars, shows the stage intro and shows topping and drink icons up to the
 * unlocked counts, while the other events update the timer, goal bar and coin labels. Pause and
 * resume set both scene-state fields on GameController and toggle the pause panel.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIInGame : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the HUD that woke last.
    /// </summary>
    public static UIInGame Instance;
    public Animator _animTransition;
    public TextMeshProUGUI _tStageTransition;
    public Image _goalProgress;
    public TextMeshProUGUI _tGold;
    public TextMeshProUGUI _tTime;
    public Animator[] _goalStarAnims;
    public GameObject[] _topping;
    public GameObject[] _drinks;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        EventManager.onGameStartEvent += EventManager_OnGameStartEvent;
        EventManager.onUpdateUICoinEvent += EventManager_OnUpdateUICoinEvent;
        EventManager.onUpdateUITimeEvent += EventManager_OnUpdateUITimeEvent;
        EventManager.onUpdateUIGoalEvent += EventManager_OnUpdateUIGoalEvent;
        EventManager.onActivateStarGoalEvent += EventManager_OnActivateStarGoalEvent;
    }

    private void OnDisable()
    {
        EventManager.onGameStartEvent -= EventManager_OnGameStartEvent;
        EventManager.onUpdateUICoinEvent -= EventManager_OnUpdateUICoinEvent;
        EventManager.onUpdateUITimeEvent -= EventManager_OnUpdateUITimeEvent;
        EventManager.onUpdateUIGoalEvent -= EventManager_OnUpdateUIGoalEvent;
        EventManager.onActivateStarGoalEvent -= EventManager_OnActivateStarGoalEvent;
    }

    private void EventManager_OnActivateStarGoalEvent(int starId)
    {
        // starId indexes _goalStarAnims, so it has to stay within that array.
        _goalStarAnims[starId].SetTrigger("isActivate");
        AudioManager.Play("sfxIngameStarAchieve");
    }

    public void ButtonPause()
    {
        AudioManager.Play("sfxButtonOK");
        // Both the instance field and the static scene state are set together, so readers of
        // either see the same pause state.
        GameController.Instance._curScene = GAME_SCENE.PAUSE;
        GameController.CurScene = GAME_SCENE.PAUSE;
        UIMenu.Instance._gamePause.SetActive(true);
    }

    public void ButtonResume()
    {
        AudioManager.Play("sfxButtonOK");
        GameController.Instance._curScene = GAME_SCENE.INGAME;
        GameController.CurScene = GAME_SCENE.INGAME;
        UIMenu.Instance._gamePause.SetActive(false);
    }

    public void ButtonExit()
    {
        AudioManager.Play("sfxButtonBack");
        StageManager.Instance.ExitIngame();
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_SELECTION);
    }

    private void EventManager_OnGameStartEvent()
    {
        // Requests a new interstitial at the start of every game.
        AdMobController.Instance.RequestInterstitial();

        _animTransition.SetTrigger("SetIntro");

        _goalStarAnims[0].SetTrigger("isIdle");
        _goalStarAnims[1].SetTrigger("isIdle");
        _goalStarAnims[2].SetTrigger("isIdle");

        _tStageTransition.text = "Stage " + StageManager.Instance._curStage;

        // The loop runs over _topping.Length but also indexes _drinks, so _drinks needs at least
        // as many entries.
        for (int i = 0; i < _topping.Length; i++)
        {
            _topping[i].SetActive(false);
            _drinks[i].SetActive(false);
        }

        // The unlocked counts must not exceed the icon array lengths.
        for (int i = 0; i < StageManager.Instance.GetUnlockedToppingsCount(); i++)
        {
            _topping[i].SetActive(true);
        }

        for (int i = 0; i < StageManager.Instance.GetUnlockedDrinksCount(); i++)
        {
            _drinks[i].SetActive(true);
        }

    }

    private void EventManager_OnUpdateUITimeEvent(float value)
    {
        // Negative time is shown as 00:00; e.g. 125.6 shows 02:06 and 59.6 shows 01:00, because the
        // time is rounded to whole seconds before it is split. It is clamped before the rounding,
        // which would turn a time just below zero into a negative zero.
        value = Mathf.Round(Mathf.Clamp(value, 0, 100000));

        float min = Mathf.Floor(value / 60);
        float seconds = value % 60;

        string stringMin = min.ToString("00");
        string stringSec = seconds.ToString("00");

        _tTime.text = stringMin + ":" + stringSec;
    }

    private void EventManager_OnUpdateUIGoalEvent(double value, double maxValue)
    {
        // The fill is the share of the goal reached, clamped to 0..1, so 1500 of 1000 shows a full
        // bar.
        _goalProgress.fillAmount = (float)MathHelper.Clamp(value / maxValue, 0, 1);
    }

    private void EventManager_OnUpdateUICoinEvent(double value)
    {
        // N0 rounds to whole coins and adds the culture's thousands separators, e.g. 12345.6 shows
        // 12,346.
        _tGold.text = value.ToString("N0");
    }
}
