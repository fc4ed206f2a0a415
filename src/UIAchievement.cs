/*
 * Shows one saved achievement's progress toward its goal and lets the player add to it, by
 * depositing collected gold in ButtonTabung or, after a finished rewarded ad, a bonus rolled by
 * CheckBonus in GetRewards. Both paths reload progress, cap the amount at what is left of the
 * goal, start PerformUpdateMicroProgress, then add and save the progress, set _achieved to 1 when
 * nothing is left and redraw the main bar. The coroutine animates the milestone-tier bar and, two
 * seconds later, calls UpdateProgressBar, which reloads saved progress, redraws both bars and
 * opens the ending panel once the goal is met.
 */
using UnityEngine.UI;
using System.Collections;
using UnityEngine;

public class UIAchievement : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it gives static access to whichever UIAchievement woke last.
	/// </summary>
	public static UIAchievement Instance;
	/// <summary>
	/// Index into GameContentManager's _achievementDataItems for the achievement this screen shows,
	/// loads and saves.
	/// </summary>
	public int _achievementTargetId;
	public Image _progressBar;
	public Text _progressText;
	/// <summary>
	/// Bonus amount that GetRewards deposits; each CheckBonus call overwrites it with a new roll,
	/// so the inspector value lasts only until the first roll.
	/// </summary>
	public float _randomRewards = 10000;
	public GameObject _confirmTabung;
	public Image _progressBarMicro;
	public Text _progressTextMicro;
	public Text _textMicroTitle;
	public Text _textMicroTitle2;

	public GameObject _ending;
	public Text _tJumlahTabung;
	public Animator _animAchieve;
	public Text _tAchievementBuff;

	public GameObject _bonusGo;
	public Text _tRandomCoin;

	/// <summary>
	/// Index in _microAchievementDataItems of the milestone tier whose goal the progress has not
	/// reached yet; when no tier's goal is above the progress, it keeps the value from the previous
	/// call.
	/// </summary>
	public int _microtargetId;

	private int rnd;

	public void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start()
	{
		// The bonus, ending and confirm panels start hidden; OpenTabungConfirm, CheckBonus and
		// UpdateProgressBar show them later.
		_bonusGo.SetActive(false);
		_ending.SetActive(false);
		_confirmTabung.SetActive(false);

		// The share of the goal saved so far; the clamp below keeps the bar fill within 0..1.
		float progress = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress / GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal;
		Debug.Log("Progress " + progress);

		_progressBar.fillAmount = Mathf.Clamp(progress, 0, 1);
	}

	public void CheckSmallAchievement()
	{

	}

	public void CheckBonus()
	{
		// The int overload of Range excludes its max, so rnd runs from 0 to 9999. The branches
		// give 100000 for 9 values (0.09%), 50000 for 40 (0.4%), 20000 for 50 (0.5%), 10000 for
		// 1000 (10%) and 5000 for the other 8901 (89.01%).
		rnd = UnityEngine.Random.Range(0, 10000);

		if (rnd > 9990)
		{
			_randomRewards = 100000;
		}

		else if (rnd > 9950)
		{
			_randomRewards = 50000;
		}

		else if (rnd > 9900)
		{
			_randomRewards = 20000;
		}

		else if (rnd > 8900)
		{
			_randomRewards = 10000;
		}
		else
		{
			_randomRewards = 5000;
		}

		_tRandomCoin.text = _randomRewards.ToString();

		// The bonus panel offers the rolled amount only when CheckIsUnityReady reports that an ad
		// can be shown.
		if (AdMobController.Instance.CheckIsUnityReady())
		{
			_bonusGo.SetActive(true);
		}
		else
		{
			_bonusGo.SetActive(false);
		}
	}

	public void HandleShowRewardedVideoAdsResult(UnityEngine.Advertisements.ShowResult result)
	{
		// Only a finished ad grants the bonus; a failed or skipped ad only writes a log line.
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

	public void GetRewards()
	{
		AdMobController.Instance._tDebug.text = AdMobController.Instance._tDebug.text + "\n GetRewards";

		// A completed achievement (_achieved above 0) takes no further bonus, and a bonus that is
		// not positive deposits nothing.
		if (GameContentManager.Instance._achievementDataItems[_achievementTargetId]._achieved <= 0)
		{
			AdMobController.Instance._tDebug.text = AdMobController.Instance._tDebug.text + "\n ok1 ";

			if (_randomRewards > 0)
			{
				AdMobController.Instance._tDebug.text = AdMobController.Instance._tDebug.text + "\n ok2 " + _randomRewards;
				// Reloads the saved progress, so the cap below is worked out from the stored value
				// rather than from what is in memory.
				GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress = GameDataManager.Instance.LoadAchievementProgress(_achievementTargetId);


				AudioManager.Play("sfxIngameCoinCollect");
				AudioManager.Play("sfxIngameCoinMove");

				float targetProgressLeft = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal - GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;
				float jumlahYangDiTabung = 0f;
				Debug.Log("targetProgressLeft " + targetProgressLeft);


				// Caps the deposit at what is left of the goal. With goal 1000000, progress 995000
				// and a 10000 bonus, 5000 is added and the progress lands exactly on the goal.
				if (_randomRewards > targetProgressLeft)
				{
					jumlahYangDiTabung = targetProgressLeft;
				}
				else
				{
					jumlahYangDiTabung = _randomRewards;
				}

				float progressBefore = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;
				float progressAfter = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress + jumlahYangDiTabung;

				// The coroutine runs up to its first yield right here, so it reads the progress
				// before the addition below and picks the tier that held the progress before this
				// deposit.
				StartCoroutine(PerformUpdateMicroProgress(progressBefore, progressAfter, GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal));

				Debug.Log("jumlahYangDiTabung " + jumlahYangDiTabung);

				// The bonus is added without taking any gold from the player.
				GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress += jumlahYangDiTabung;
				GameDataManager.Instance.SaveAchievementProgress(_achievementTargetId);

				targetProgressLeft = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal - GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;

				// Marks the achievement as done once nothing is left, which blocks later deposits
				// through both GetRewards and ButtonTabung.
				if (targetProgressLeft <= 0)
				{
					GameContentManager.Instance._achievementDataItems[_achievementTargetId]._achieved = 1;
				}

				float finalProgress = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;
				float finalGoal = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal;
				float finalNormalized = finalProgress / finalGoal;

				Debug.Log("Progress " + finalProgress);
				Debug.Log("goal " + finalGoal);
				Debug.Log("normal " + finalNormalized);

				_progressText.text = finalProgress + "/" + finalGoal;
				_progressBar.fillAmount = finalNormalized;
				// Rolls the next bonus at once, so the panel shows a fresh amount, or hides if no
				// ad is ready.
				CheckBonus();
				AdMobController.Instance._tDebug.text = AdMobController.Instance._tDebug.text + "\n Finish ";
				GooglePlayServiceController.Instance.CheckAchievement();
			}
		}
	}

	public void ButtonRequestVideoAds()
	{
		if (AdMobController.Instance.CheckIsUnityReady())
		{
			AudioManager.Play("sfxButtonOK");
			// Sets the reward type before showing the ad, and passes
			// HandleShowRewardedVideoAdsResult so that a finished ad runs GetRewards.
			AdMobController.Instance._rewardedAds = REWARDEDADS_TYPE.BONUS_COIN_TABUNG;
			AdMobController.Instance.ShowRewardedAds(HandleShowRewardedVideoAdsResult);
		}
	}

	public void OpenTabungConfirm()
	{
		// Hides the bonus panel first; CheckBonus then rolls a new amount and shows the panel
		// again only if an ad is ready.
		_bonusGo.SetActive(false);
		CheckBonus();
		_confirmTabung.SetActive(true);
		AudioManager.Play("sfxButtonOK");
	}

	public void HideConfirmation()
	{
		_confirmTabung.SetActive(false);
		// Closing the dialog reloads and redraws the progress, which also opens the ending panel
		// if the goal has been met.
		UpdateProgressBar();
		AudioManager.Play("sfxButtonBack");
	}

	private void Update()
	{
	}

	public void UpdateProgressBar()
	{
		_tJumlahTabung.text = GameDataManager.GetTotalGoldCollected().ToString();

		// Overwrites the in-memory progress with the saved value before drawing.
		GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress = GameDataManager.Instance.LoadAchievementProgress(_achievementTargetId);

		float _goal = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal;
		float _progress = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;


		float finalProgress = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;
		float finalGoal = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal;
		float finalNormalized = finalProgress / finalGoal;

		Debug.Log("Progress " + finalProgress);
		Debug.Log("goal " + finalGoal);
		Debug.Log("normal " + finalNormalized);

		_progressText.text = finalProgress + "/" + finalGoal;
		_progressBar.fillAmount = finalNormalized;

		CheckTargetMicroAchievement();
		// This branch runs on every call while the goal is met, so the sounds and the ending panel
		// come back each time the bar is redrawn. The analytics event is guarded inside
		// ReportAchievementComplete.
		if (_progress >= _goal)
		{
			AudioManager.Play("sfxIngameStarAchieve");
			AudioManager.Play("sfxCrowdYay");
			_ending.SetActive(true);
			ReportAchievementComplete();

		}
	}

	public void ReportAchievementComplete()
	{
		// The PlayerPrefs flag lets the custom analytics event go out only once; after the flag is
		// set and saved, later calls do nothing.
		if (PlayerPrefs.GetInt("umrahFinish", 0) == 0)
		{
			string eventName = "AchievementCompleteUmrah";

			var params1 = new System.Collections.Generic.Dictionary<string, object>();
			params1.Add("Umrah", 1);
			params1.Add("TotalStageUnlock", UIStageSelect.totalStageUnlocked);
			params1.Add("TotalCoinCollect", GameDataManager.GetTotalGoldCollected());

			UnityEngine.Analytics.Analytics.CustomEvent(eventName, params1);
			PlayerPrefs.SetInt("umrahFinish", 1);
			PlayerPrefs.Save();
		}
	}

	public void CheckTargetMicroAchievement()
	{
		float _goal = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal;
		float _progress = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;

		// Picks the first tier in list order whose goal is above the progress, which is the next
		// milestone only when the goals rise with the index. With tier goals 1000, 5000 and 20000
		// and progress 3000, tier 1 is chosen.
		for (int i = 0; i < GameContentManager.Instance._microAchievementDataItems.Count; i++)
		{
			if (_progress < GameContentManager.Instance._microAchievementDataItems[i]._goal)
			{
				_microtargetId = i;
				break;
			}

		}

		// The bar measures progress from the previous tier's goal, or from 0 for the first tier.
		// In the example above it starts at 1000, so it shows 2000 / 4000 with a fill of 0.5.
		float progressFrom = 0;
		if (_microtargetId == 0)
		{
			// The first tier has no earlier milestone to name, and _tAchievementBuff is left as it
			// was on this path.
			_textMicroTitle.text = "";
			_textMicroTitle2.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._name;

		}
		else
		{
			progressFrom = GameContentManager.Instance._microAchievementDataItems[_microtargetId - 1]._goal;
			_textMicroTitle.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId - 1]._name;
			_textMicroTitle2.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._name;
			_tAchievementBuff.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._description;
		}

		float progressMicro = _progress - progressFrom;
		float goalMicro = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._goal - progressFrom;
		float microNormal = progressMicro / goalMicro;

		// Applies the chosen tier's buff to GameDataManager.TotalTipsBuff each time the bar is
		// redrawn.
		GameDataManager.TotalTipsBuff = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._buff;

		Debug.Log("progressMicro " + progressMicro);
		Debug.Log("goalMicro " + goalMicro);
		Debug.Log("microNormal " + microNormal);

		_progressTextMicro.text = progressMicro + " / " + goalMicro;
		_progressBarMicro.fillAmount = microNormal;
        
        // Only a tier that is still below its goal sends the animator back to idle; the achieve
        // trigger is set in PerformUpdateMicroProgress.
        if (!(progressMicro >= goalMicro))
        {
            _animAchieve.SetTrigger("triggerIdle");
        }
	}

	/// <summary>
	/// Animates the milestone bar and the gold label for one deposit. ProgressBefore and
	/// progressAfter are whole-achievement values that are shifted into the tier by subtracting the
	/// previous tier's goal.
	/// </summary>
	IEnumerator PerformUpdateMicroProgress(float ProgressBefore, float progressAfter, float macroGoal)
	{
		float _goal = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal;
		float _progress = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;

		for (int i = 0; i < GameContentManager.Instance._microAchievementDataItems.Count; i++)
		{
			if (_progress < GameContentManager.Instance._microAchievementDataItems[i]._goal)
			{
				_microtargetId = i;
				break;
			}

		}

		float progressFrom = 0;
		if (_microtargetId == 0)
		{
			_textMicroTitle.text = "";
			_textMicroTitle2.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._name;

		}
		else
		{
			progressFrom = GameContentManager.Instance._microAchievementDataItems[_microtargetId - 1]._goal;
			_textMicroTitle.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId - 1]._name;
			_textMicroTitle2.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._name;
			_tAchievementBuff.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._description;
		}

		float progressMicroBefore = ProgressBefore - progressFrom;
		float progressMicroAfter = progressAfter - progressFrom;
		float goalMicro = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._goal - progressFrom;

		float microNormal;

		float t = 0;
		float shortWait = 0.01f;
		float tempProgressNow = 0;
		float countCoinNow;

		float totalMoney = GameDataManager.GetTotalGoldCollected();

		AudioManager.Play("sfxCoinLoop");
		while (t < 1f)
		{
			// t adds the last frame's time at each resume, and Mathf.Lerp clamps t to 1, so the
			// final pass shows the after values.
			t = t + Time.deltaTime;

			tempProgressNow = Mathf.Lerp(progressMicroBefore, progressMicroAfter, t);
			microNormal = tempProgressNow / goalMicro;
			_progressTextMicro.text = Mathf.Round(tempProgressNow) + " / " + goalMicro;
			_progressBarMicro.fillAmount = microNormal;

			// Counts the displayed total down to the gold left, which the coin deposit lowers right
			// after this first step and the ad bonus leaves as it was.
			countCoinNow = Mathf.Lerp(totalMoney, GameDataManager.GetTotalGoldCollected(), t);
			_tJumlahTabung.text = Mathf.Round(countCoinNow).ToString();

			yield return Yielders.Get(shortWait);

		}

		// The achieve animation and sounds play when the deposit reaches the tier's goal. For a
		// tier spanning 1000 to 5000, progress moving from 4000 to 6000 gives an after value of
		// 5000 against a goal of 4000.
		if (progressMicroAfter >= goalMicro)
		{
			_animAchieve.SetTrigger("triggerAchieve");
			AudioManager.Play("sfxIngameStarAchieve");
			AudioManager.Play("sfxCrowdYay");
		}
		AudioManager.Stop("sfxCoinLoop");

		// Sets the exact end values. In the example above the text reads 5000 / 4000 and the fill
		// is full, because Image clamps fillAmount to 1.
		microNormal = progressMicroAfter / goalMicro;
		_progressTextMicro.text = progressMicroAfter + " / " + goalMicro;
		_progressBarMicro.fillAmount = microNormal;

		// After two seconds, UpdateProgressBar reloads the saved progress and moves the bar on to
		// the next tier.
		yield return Yielders.Get(2);
		UpdateProgressBar();
	}

	public void ButtonTabung()
	{
		// Deposits happen only while the achievement is still open and the player has gold to put
		// in.
		if (GameContentManager.Instance._achievementDataItems[_achievementTargetId]._achieved <= 0 && GameDataManager.TotalCoinCollect > 0)
		{
			GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress = GameDataManager.Instance.LoadAchievementProgress(_achievementTargetId);


			AudioManager.Play("sfxIngameCoinCollect");
			AudioManager.Play("sfxIngameCoinMove");

			float targetProgressLeft = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal - GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;
			float jumlahYangDiTabung = 0f;
			Debug.Log("targetProgressLeft " + targetProgressLeft);


			// The deposit is the smaller of the gold held and what is left of the goal: 300 gold
			// with 1000 left deposits 300, and 5000 gold with 1000 left deposits 1000.
			if (GameDataManager.TotalCoinCollect > targetProgressLeft)
			{
				jumlahYangDiTabung = targetProgressLeft;
			}
			else
			{
				jumlahYangDiTabung = GameDataManager.TotalCoinCollect;
			}

			float progressBefore = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;
			float progressAfter = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress + jumlahYangDiTabung;

			// The coroutine starts before the gold is taken, so it records the old gold total and
			// counts the label down to the new one.
			StartCoroutine(PerformUpdateMicroProgress(progressBefore, progressAfter, GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal));

			Debug.Log("jumlahYangDiTabung " + jumlahYangDiTabung);

			// Takes the deposited amount from the player's gold, then adds it to the achievement
			// and saves it.
			GameDataManager.UpdateGold(jumlahYangDiTabung * -1);
			GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress += jumlahYangDiTabung;
			GameDataManager.Instance.SaveAchievementProgress(_achievementTargetId);

			targetProgressLeft = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal - GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;

			if (targetProgressLeft <= 0)
			{
				GameContentManager.Instance._achievementDataItems[_achievementTargetId]._achieved = 1;
			}

			float finalProgress = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;
			float finalGoal = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal;
			float finalNormalized = finalProgress / finalGoal;

			Debug.Log("Progress " + finalProgress);
			Debug.Log("goal " + finalGoal);
			Debug.Log("normal " + finalNormalized);

			_progressText.text = finalProgress + "/" + finalGoal;
			_progressBar.fillAmount = finalNormalized;
		}
	}
}
