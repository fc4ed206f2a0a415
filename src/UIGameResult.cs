/*
 * Runs the end-of-stage result screen. OnEnable reads the result from StageManager, decides win or
 * loss against the first goal, pays the stage's gold reward for three stars and subscribes to the
 * rewarded-ad finish event. Update counts the earnings label up from 0 once ShowAnimationFinish
 * resets _t. When the count ends on a win, it saves the stage's stars and high score, unlocks the
 * next stage and offers a doubled reward if an ad is ready. GetRewards pays that doubled reward;
 * ButtonNext and BackButton leave the screen and may show ads.
 */
using TMPro;
using UnityEngine;

public class UIGameResult : MonoBehaviour
{
    /// <summary>
    /// Counter that ShowVideoAds uses to choose between a plain video ad and a rewarded ad.
    /// </summary>
    public int _ac;
    public Animator _anim;
    public TextMeshProUGUI _tStage;
    public TextMeshProUGUI _tPenghasilan;
    public TextMeshProUGUI _tBonusReward;
    public float _goal;
    public float _coinCollected;
    public float _count;
    /// <summary>
    /// Progress of the earnings count-up in Update, running from 0 to 1; any value of 1 or more
    /// stops the count.
    /// </summary>
    public float _t;
    public TextMeshProUGUI _tLanjut;
    public GameObject[] _stars;
    public GAME_STATS _stats = GAME_STATS.LOSE;
    public GameObject _bonusReward;
    public GameObject _doubleCoinReward;
    public TextMeshProUGUI _tCoinBefore;
    public TextMeshProUGUI _tCoinAfter;
    public int _goldReward;

    /// <summary>
    /// Counts ButtonNext presses on this component; every second press shows an ad.
    /// </summary>
    private int stageCompleteCount;

    private void OnEnable()
    {
        _tStage.text = "STAGE " + StageManager.Instance._curStage;
        _goal = StageManager.Instance._goals[0];
        _coinCollected = StageManager.Instance._coinCollected;
        _tPenghasilan.text = "0";
        // Setting _t to 10 keeps Update's count idle until ShowAnimationFinish sets it to 0.
        _t = 10;


        _bonusReward.SetActive(false);
        int stageSelected = StageManager.Instance._curStage;
        // Stage numbers start at 1, so stage n reads item n-1.
        _tBonusReward.text = GameContentManager.Instance._items[stageSelected - 1]._gold_reward.ToString("N0");
        _goldReward = GameContentManager.Instance._items[stageSelected - 1]._gold_reward;

        _anim.SetTrigger("PlayShow");

        _stars[0].SetActive(false);
        _stars[1].SetActive(false);
        _stars[2].SetActive(false);

        // The stage is won when the coins collected reach the first goal, _goals[0].
        if (_coinCollected >= _goal)
        {
            _stats = GAME_STATS.WIN;
            _tLanjut.text = "LANJUT";

        }
        else
        {
            _stats = GAME_STATS.LOSE;
            _tLanjut.text = "SHOP";

        }

        // Three stars pay the stage's gold reward as soon as the screen is enabled.
        if(StageManager.Instance._starCollect >= 3)
        {
            GameDataManager.UpdateGold(_goldReward);
        }

        _doubleCoinReward.SetActive(false);

        // Removed again in OnDisable, so the handler only runs while the screen is showing.
        EventManager.onYouAppiRewardedAdsFinishEvent += EventManager_onYouAppiRewardedAdsFinishEvent;
    }

    private void OnDisable()
    {
        EventManager.onYouAppiRewardedAdsFinishEvent -= EventManager_onYouAppiRewardedAdsFinishEvent;
    }

    private void EventManager_onYouAppiRewardedAdsFinishEvent(REWARDEDADS_TYPE RewardType)
    {
        // Finish events for other reward types are ignored here.
        if (RewardType == REWARDEDADS_TYPE.DOUBLE_COIN)
        {
            GetRewards();
        }
    }

    public void GetRewards()
    {
        Debug.Log("Rewarded Ads Finished");
        // Adds the collected coins plus the stage reward, the same sum shown in _tCoinBefore, and
        // then copies the doubled figure shown in _tCoinAfter into the earnings label.
        GameDataManager.UpdateGold(_coinCollected + _goldReward);
        BackFromDoubleADS();

        _tPenghasilan.text = _tCoinAfter.text;
    }

    public void BackToResultScreen()
    {
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_CONFIRM);
    }

    public void BackFromDoubleADS()
    {
        _doubleCoinReward.SetActive(false);
    }

    public void CheckAds()
    {
        // The double-coin panel appears only when a rewarded ad is ready to show.
        if (AdMobController.Instance.isRewardedAdsReady() == true)
        {
            _doubleCoinReward.SetActive(true);
        }
    }

    public void ShowRewardedAds()
    {
        if (AdMobController.Instance.isRewardedAdsReady() == true)
        {
            AudioManager.Play("sfxButtonOK");
            // Sets the reward type before showing the ad, and passes a callback that runs
            // GetRewards when the ad finishes.
            AdMobController.Instance._rewardedAds = REWARDEDADS_TYPE.DOUBLE_COIN;
            AdMobController.Instance.ShowRewardedAds(HandleShowRewardedVideoAdsResult);
        }
    }


    public void ButtonNext()
    {
        Debug.Log("Stage Completed!!!!");
        
        stageCompleteCount++;

        AudioManager.Play("sfxButtonOK");

        if (stageCompleteCount >= 2)
        {
            stageCompleteCount = 0;
            // Range(0, 4) yields 0 to 3: values 2 and 3 trigger the custom ad, and 0 and 1 show an
            // interstitial, an even split.
            int rnd = UnityEngine.Random.Range(0, 4);
            
            if (rnd >= 2)
            {
                CustomEventController.TriggerCustomAds();
            }
            else
            {
                AdMobController.Instance.ShowInterstitial();
            }
        }

        if (_coinCollected >= _goal)
        {
            StageManager.Instance._curStage = StageManager.Instance._curStage + 1;

            // A win moves to the next stage number. The review scene opens exactly at 5 and at 15
            // total wins, and stage confirm opens otherwise; a loss goes to the shop.
            if (GameDataManager.TotalWins == 5)
            {
                GameController.Instance.ChangeScene(GAME_SCENE.REVIEW);
            }
            else if (GameDataManager.TotalWins == 15)
            {
                GameController.Instance.ChangeScene(GAME_SCENE.REVIEW);
            }
            else
            {
                GameController.Instance.ChangeScene(GAME_SCENE.STAGE_CONFIRM);
            }
        }
        else
        {
            GameController.Instance.ChangeScene(GAME_SCENE.SHOP);
        }
    }

    public void ShowVideoAds()
    {
        // The first call shows a video ad if one is ready. Later calls try a rewarded ad first and
        // reset _ac to 0 when one is shown, so with both ad kinds ready the calls alternate video,
        // rewarded, video.
        if (_ac >= 1)
        {
            if (AdMobController.Instance.isRewardedAdsReady())
            {
                AdMobController.Instance.ShowRewardedAds(HandleShowVideoAdsResult);
                _ac = 0;
            }
            else if (AdMobController.Instance.isVideoAdsReady())
            {
                AdMobController.Instance.ShowVideoAds(null);
                _ac++;
            }
            else
            {
                _ac++;
            }
        }
        else
        {
            if (AdMobController.Instance.isVideoAdsReady())
            {
                AdMobController.Instance.ShowVideoAds(null);
            }

            _ac++;
        }


    }

    public void HandleShowVideoAdsResult(UnityEngine.Advertisements.ShowResult result)
    {
        // Only logs the result; this path grants nothing.
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Failed:
                Debug.Log("Rewarded Ads Failed");
                break;
            case UnityEngine.Advertisements.ShowResult.Finished:
                Debug.Log("Rewarded Ads Finished");
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                Debug.Log("Rewarded Ads Skipped");
                break;
        }
    }

    public void HandleShowRewardedVideoAdsResult(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Failed:
                Debug.Log("Rewarded Ads Failed");
                break;
            case UnityEngine.Advertisements.ShowResult.Finished:
                GetRewards();
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                Debug.Log("Rewarded Ads Skipped");
                break;
        }
    }

    public void BackButton()
    {
        // May show an ad before leaving for stage selection.
        ShowVideoAds();
        AudioManager.Play("sfxButtonBack");
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_SELECTION);
    }

    public void ShowAnimationFinish()
    {
        // Restarts the coin count in Update and starts its looping sound, which Update stops when
        // the count ends.
        _t = 0;
        AudioManager.Play("sfxCoinLoop");
    }

    public void ShowStar(int id)
    {
        // Ids 1 to 3 show _stars[id-1] only when at least that many stars were collected; other
        // ids do nothing.
        if(id == 1)
        {
            if(StageManager.Instance._starCollect >= id)
            {
                _stars[0].SetActive(true);
            }
        }
        else if(id == 2)
        {
            if (StageManager.Instance._starCollect >= id)
            {
                _stars[1].SetActive(true);
            }
        }
        else if(id == 3)
        {
            if (StageManager.Instance._starCollect >= id)
            {
                _stars[2].SetActive(true);
            }
        }
    }

    public void CheckBonusReward()
    {
        if(StageManager.Instance._starCollect >= 3)
        {
            _bonusReward.SetActive(true);
            AudioManager.Play("sfxBonusReward");
            // The earnings label shows the collected coins plus the stage reward, e.g. 800 + 200
            // shows 1,000.
            _tPenghasilan.text = (_coinCollected+_goldReward).ToString("N0");
        }
    }


    private void Update()
    {
        if (_t < 1)
        {
            // At 0.5 per second the count takes about two seconds; at _t = 0.5 with 800 coins, the
            // label shows 400.
            _t += 0.5f * Time.deltaTime;
            _count = Mathf.Lerp(0, _coinCollected, _t);

            if (_t >= 1)
            {
                AudioManager.Stop("sfxCoinLoop");
                // Snaps to the exact total, because the last step overshoots 1 and the Lerp clamps
                // there.
                _count = _coinCollected;

                if (_coinCollected >= _goal)
                {
                    _anim.SetTrigger("PlayWin");
                    AudioManager.Play("sfxCrowdYay");


                    // sceneId is the 1-based stage number, so index sceneId-1 is this stage and
                    // index sceneId is the next one.
                    int sceneId = StageManager.Instance._curStage;

                    GameDataManager.Instance._stageSaveDataList[sceneId-1]._isUnlocked = true;

                    // Star count and high score are only ever raised, never lowered.
                    if (GameDataManager.Instance._stageSaveDataList[sceneId-1]._starCount < StageManager.Instance._starCollect)
                    {
                        GameDataManager.Instance._stageSaveDataList[sceneId-1]._starCount = StageManager.Instance._starCollect;
                    }

                    if(StageManager.Instance._coinCollected > GameDataManager.Instance._stageSaveDataList[sceneId - 1]._highScore)
                    {
                        GameDataManager.Instance._stageSaveDataList[sceneId - 1]._highScore = StageManager.Instance._coinCollected;
                    }

                    GameDataManager.Instance.SaveStageGameData(sceneId-1);



                    // Unlocks and saves the next stage, then refreshes both stage buttons.
                    GameDataManager.Instance._stageSaveDataList[sceneId]._isUnlocked = true;
                    GameDataManager.Instance.SaveStageGameData(sceneId);
                    EventManager.UpdateStageButtonMethod(sceneId - 1);
                    EventManager.UpdateStageButtonMethod(sceneId);

                    GameDataManager.UpdateWinCount();

                    _tCoinBefore.text = (_coinCollected + _goldReward).ToString("N0");
                    // Shows the doubled amount that the double-coin ad offers, e.g. 1,000 before
                    // and 2,000 after.
                    _tCoinAfter.text = ((_coinCollected + _goldReward)*2f).ToString("N0");

                    CheckAds();
                }
                else
                {
                    AudioManager.Play("sfxGameOver");
                    AudioManager.Play("sfxCrowdAw");
                    _anim.SetTrigger("PlayLose");
                }
            }

            _tPenghasilan.text = _count.ToString("N0");
        }
    }
}
