/*
 * Switches the menu's panels to match the current game scene. Awake registers the static Instance
 * and shows only the intro and gold panels. After that, each scene-change event raised through
 * EventManager first hides every panel and then turns on the set that scene needs. Overlays such
 * as pause, result, confirm, review and exit therefore appear on top of the panel they belong to.
 * The handler is subscribed only while this component is enabled.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class UIMenu : MonoBehaviour
{
    public static UIMenu Instance;
    

    
    public GameObject _intro;
    public GameObject _titleScreen;
    public GameObject _stageSelect;
    public GameObject _achievement;
    public GameObject _shop;
    public GameObject _inGame;
    public GameObject _inGameUI;
    public GameObject _UIGold;
    
    public GameObject _stageConfirm;
    public GameObject _gameResult;
    public GameObject _gamePause;
    public GameObject _exitScreen;
    public GameObject _review;
    

    public void Awake()
    {
        Instance = this;

        _intro.SetActive(true);
        _titleScreen.SetActive(false);
        _stageSelect.SetActive(false);
        _achievement.SetActive(false);
        _shop.SetActive(false);
        _inGame.SetActive(false);
        _inGameUI.SetActive(false);
        _stageConfirm.SetActive(false);
        _gameResult.SetActive(false);
        _gamePause.SetActive(false);
        _UIGold.SetActive(true);
        _exitScreen.SetActive(false);
        _review.SetActive(false);
    }

    private void OnEnable()
    {
        EventManager.onChangeGameSceneEvent += EventManager_OnChangeGameSceneEvent;
    }

    private void OnDisable()
    {
        EventManager.onChangeGameSceneEvent -= EventManager_OnChangeGameSceneEvent;
    }

    /// <summary>
    /// Calls CitActive on the data manager, then raises the stage-button update for every stage
    /// index from 0 to one less than the stage count, so each button redraws from the save data it
    /// now reads.
    /// </summary>
    public void Cit()
    {
        GameDataManager.Instance.CitActive();
        for (int i = 0; i < GameContentManager.Instance._items.Count; i++)
        {
            EventManager.UpdateStageButtonMethod(i);
        }
    }

    /// <summary>
    /// Hiding everything first means only the panels switched on below stay visible; a scene value
    /// that reaches the default case leaves every panel hidden, gold included.
    /// </summary>
    private void EventManager_OnChangeGameSceneEvent(GAME_SCENE gameScene)
    {
        _intro.SetActive(false);
        _titleScreen.SetActive(false);
        _stageSelect.SetActive(false);
        _achievement.SetActive(false);
        _shop.SetActive(false);
        _inGame.SetActive(false);
        _inGameUI.SetActive(false);
        _UIGold.SetActive(false);

        _stageConfirm.SetActive(false);
        _gameResult.SetActive(false);
        _gamePause.SetActive(false);
        _exitScreen.SetActive(false);
        _review.SetActive(false);

        switch (gameScene)
        {
            case GAME_SCENE.INGAME:
                _inGame.SetActive(true);
                _inGameUI.SetActive(true);
                break;
            case GAME_SCENE.TITLE_SCREEN:
                _titleScreen.SetActive(true);
                break;
            case GAME_SCENE.ACHIEVEMENT:
                _UIGold.SetActive(true);
                _achievement.SetActive(true);
                // Needs a UIAchievement component on this same GameObject; its progress bar is
                // refreshed each time the achievement panel opens.
                GetComponent<UIAchievement>().UpdateProgressBar();
                break;

            // The shop opens over the stage-select panel rather than replacing it.
            case GAME_SCENE.SHOP:
                _UIGold.SetActive(true);
                _stageSelect.SetActive(true);
                _shop.SetActive(true);
                break;
            case GAME_SCENE.STAGE_SELECTION:
                _UIGold.SetActive(true);
                _stageSelect.SetActive(true);
                break;
            case GAME_SCENE.STAGE_CONFIRM:
                _UIGold.SetActive(true);
                _stageSelect.SetActive(true);
                _stageConfirm.SetActive(true);
                break;
            // Pause and result keep the in-game panels visible underneath their own panel.
            case GAME_SCENE.PAUSE:
                _inGame.SetActive(true);
                _inGameUI.SetActive(true);
                _gamePause.SetActive(true);
                break;
            case GAME_SCENE.RESULT:
                _inGame.SetActive(true);
                _inGameUI.SetActive(true);
                _gameResult.SetActive(true);
                break;
            case GAME_SCENE.EXIT_GAMESCENE:
                _titleScreen.SetActive(true);
                _exitScreen.SetActive(true);
                break;
            case GAME_SCENE.REVIEW:
                _UIGold.SetActive(true);
                _stageSelect.SetActive(true);
                _stageConfirm.SetActive(true);
                _review.SetActive(true);
                break;
            default:
                break;
        }
    }
}
