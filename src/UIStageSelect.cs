/*
 * Runs the stage-select screen: Start spawns one StageButton per stage from content and save data,
 * and later update events redraw single buttons. It also drives the free-coin button, which is
 * shown when a rewarded ad is ready. The reward is granted once an ad finishes, either through the
 * result callback passed to ShowRewardedAds or through the ad-finish event. Handlers are attached
 * in OnEnable and removed in OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class UIStageSelect : MonoBehaviour {
    public StageButton _stageButton;
    public List<StageButton> _lsStageButton;
    public GameObject _freeCoin;
    public Transform _stageButtonContainer;
    /// <summary>
    /// Count of unlocked stages found in Start; UIShop reads it for its analytics event.
    /// </summary>
    public static int totalStageUnlocked;

    private void OnEnable()
    {
        EventManager.onPlayStageEvent += EventManager_OnPlayStageEvent;
        EventManager.onUpdateStageButtonEvent += EventManager_OnUpdateStageButtonEvent;
        EventManager.onChangeGameSceneEvent += EventManager_OnChangeGameSceneEvent;

        EventManager.onYouAppiRewardedAdsFinishEvent += EventManager_onYouAppiRewardedAdsFinishEvent;
        EventManager.onYouAppiRewardedAdsReadyEvent += EventManager_onYouAppiRewardedAdsReadyEvent;
    }

    private void EventManager_onYouAppiRewardedAdsReadyEvent()
    {
        _freeCoin.SetActive(true);

    }

    /// <summary>
    /// Routes by reward type: bonus coin grants gold here, double coin does nothing here, and any
    /// other type hands off to the achievement screen's GetRewards. The ad wrapper's debug text
    /// records each reward.
    /// </summary>
    private void EventManager_onYouAppiRewardedAdsFinishEvent(REWARDEDADS_TYPE RewardType)
    {
        YouappiWrapper.Instance._tDebug.text = "reward youappi " + RewardType.ToString();
        switch (RewardType)
        {

            case REWARDEDADS_TYPE.BONUS_COIN:
                GetRewards();
                break;
            case REWARDEDADS_TYPE.DOUBLE_COIN:
                break;
            default:
                YouappiWrapper.Instance._tDebug.text += "\n dapet Reward " + RewardType.ToString();

                UIAchievement.Instance.GetRewards();

                break;

        }

    }

    private void OnDisable()
    {
        EventManager.onPlayStageEvent -= EventManager_OnPlayStageEvent;
        EventManager.onUpdateStageButtonEvent -= EventManager_OnUpdateStageButtonEvent;
        EventManager.onChangeGameSceneEvent -= EventManager_OnChangeGameSceneEvent;

        EventManager.onYouAppiRewardedAdsFinishEvent -= EventManager_onYouAppiRewardedAdsFinishEvent;
        EventManager.onYouAppiRewardedAdsReadyEvent -= EventManager_onYouAppiRewardedAdsReadyEvent;
    }

    private void EventManager_OnChangeGameSceneEvent(GAME_SCENE gameScene)
    {
        switch (gameScene)
        {
            case GAME_SCENE.STAGE_SELECTION:
                if (AdMobController.Instance.isRewardedAdsReady())
                {
                    _freeCoin.SetActive(true);
                }
                else
                {
                    _freeCoin.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    
    /// <summary>
    /// id is the 0-based stage index, matching both the save list and the order in which Start
    /// added the buttons.
    /// </summary>
    private void EventManager_OnUpdateStageButtonEvent(int id)
    {
        bool isUnlocked = GameDataManager.Instance._stageSaveDataList[id]._isUnlocked;
        int starCount = GameDataManager.Instance._stageSaveDataList[id]._starCount;
        double highscore = GameDataManager.Instance._stageSaveDataList[id]._highScore;
        _lsStageButton[id].SetUp(id, isUnlocked, starCount, highscore);      
    }

  /// <summary>
  /// Unlike ButtonFreeCoin, this leaves the controller's reward type as it was before showing the
  /// ad.
  /// </summary>
  public void ButtonRequestVideoAds()
    {
        if (AdMobController.Instance.isRewardedAdsReady())
        {
            AdMobController.Instance.ShowRewardedAds(HandleShowRewardedVideoAdsResult);
        }
                
    }
    public void ButtonUpgradeMenu()
    {
        AudioManager.Play("sfxButtonOK");
        GameController.Instance.ChangeScene(GAME_SCENE.SHOP);
    }

    public void ButtonAchievement()
    {
        AudioManager.Play("sfxButtonOK");
        GameController.Instance.ChangeScene(GAME_SCENE.ACHIEVEMENT);
    }

    public void ButtonFreeCoin()
    {
        if (AdMobController.Instance.isRewardedAdsReady())
        {
            // Set before the ad is shown so the reward is tagged as bonus coin.
            AdMobController.Instance._rewardedAds = REWARDEDADS_TYPE.BONUS_COIN;
            AdMobController.Instance.ShowRewardedAds(HandleShowRewardedVideoAdsResult);
        }
        
    }

    public void GetRewards()
    {
        Debug.Log("Rewarded Ads Finished");
        // Random.Range with float bounds can return any value from 0 to 10000, so only values
        // above 9998 (about 2 in 10000) give 1500 gold; otherwise 500.
        if(Random.Range(0,10000.0f) > 9998)
        {
            GameDataManager.UpdateGold(1500);
        } else
        {
            GameDataManager.UpdateGold(500);
        }
        
        AudioManager.Play("sfxIngameCoinCollect");
        AudioManager.Play("sfxIngameCoinMove");
    }

    /// <summary>
    /// Only a finished ad grants gold; failed and skipped results are just logged.
    /// </summary>
    public void HandleShowRewardedVideoAdsResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                Debug.Log("Rewarded Ads Failed");
                break;
            case ShowResult.Finished:
                GetRewards();
                break;
            case ShowResult.Skipped:
                Debug.Log("Rewarded Ads Skipped");
                break;
            default:
                break;
        }
    }

    // Use this for initialization
    void Start () {
        ClearContent();

        List<StageDataClass> stageDataClass = GameContentManager.Instance._items;
        List<StageSaveData> saveDataClass = GameDataManager.Instance._stageSaveDataList;

        // Rebuilt from scratch so that button index i matches stage index i.
        _lsStageButton = new List<StageButton>(stageDataClass.Count);
        
            bool isUnlocked = false;            
            int _starCount = 0;
            double highscore = 0;
            // Reset before counting so the total reflects only this pass over the save data.
            totalStageUnlocked = 0;

        for (int i = 0; i < stageDataClass.Count; i++)
        {
            StageButton stageButton = _stageButton.Spawn();
            stageButton.transform.SetParent(_stageButtonContainer);
            stageButton.transform.localScale = Vector3.one;
            // The save list is read at the same index as the content list, so it must hold at
            // least one entry per stage.
            isUnlocked = saveDataClass[i]._isUnlocked;
            _starCount = saveDataClass[i]._starCount;
            highscore = saveDataClass[i]._highScore;
            if (isUnlocked)
            {
                totalStageUnlocked++;
            }
            stageButton.SetUp(i, isUnlocked, _starCount, highscore);
            _lsStageButton.Add(stageButton);

        }
    }
	
    private void EventManager_OnPlayStageEvent(int stageId)
    {
        
    }

    private void ClearContent()
    {
        // Returns existing buttons to the pool before new ones are spawned.
        for(int i =0; i<_stageButtonContainer.childCount; i++)
        {
            _stageButtonContainer.GetChild(i).Recycle();
        }
    }

}
