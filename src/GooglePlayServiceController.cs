/*
 * Wraps Google Play Games sign-in, achievements and a leaderboard behind one persistent singleton.
 * Start schedules a sign-in after a one-second MEC delay. The other public methods call the Unity
 * Social API, which PlayGamesPlatform serves once it has been activated. CheckAchievement and
 * SubmitLeaderboard both read the same progress value from the first entry of GameContentManager's
 * achievement data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using MEC;
public class GooglePlayServiceController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static GooglePlayServiceController Instance;
    private string _leaderboardId = "YOUR_GPGS_ID_1";

    public static bool IsAuthenticated
    {
        get
        {
            return Social.localUser.authenticated;
        }
    }

    private void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else
        {
            // Destroys only this component; the duplicate GameObject itself stays in the scene.
            Destroy(this);
        }

    }
    // Use this for initialization
    void Start()
    {
        Timing.RunCoroutine(TryLogin());
    }

    IEnumerator<float> TryLogin()
    {
        // The login waits one second and runs through MEC Timing rather than as a Unity coroutine.
        yield return Timing.WaitForSeconds(1f);
        LoginGPGS((bool sukses) =>
        {
            if (sukses)
            {
                Debug.Log("Login berhasil");
            }
        });
    }

  

    public void CheckAchievement()
    {
        // Each threshold is tested on its own, so a total passes every lower tier too: 600000
        // reports the third through sixth IDs in one call, and 5000001 reports all six.
        float total = GameContentManager.Instance._achievementDataItems[0]._progress;
        if(total > 5000000)
        {
            TriggerGPGS("YOUR_GPGS_ID_1");
        }

        if(total > 1000000)
        {
            TriggerGPGS("YOUR_GPGS_ID_2");
        }

        if (total > 500000)
        {
            TriggerGPGS("YOUR_GPGS_ID_3");
        }

        if (total > 250000)
        {
            TriggerGPGS("YOUR_GPGS_ID_4");
        }

        if (total > 100000)
        {
            TriggerGPGS("YOUR_GPGS_ID_5");
        }

        if (total > 10000)
        {
            TriggerGPGS("YOUR_GPGS_ID_6");
        }
    }


    public void LoginGPGS(System.Action<bool> success)
    {
        // Activate makes Play Games the Social backend, so it has to run before Authenticate.
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((isSuccess) =>
        {
            if (success != null)
            {
                // The callback is optional; when it is null the result is dropped.
                success(isSuccess);
            }
        });
    }

    public void Login()
    {
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((isSuccess) =>
        {
            if (isSuccess)
            {
                Debug.Log("Login Success");

            }


        });
    }


    public void LogOutGPGS(System.Action<bool> success)
    {

        // The callback gets true as soon as SignOut returns, without any result from the service.
        PlayGamesPlatform.Instance.SignOut();
        if (success != null)
        {
            success(true);
        }

    }
    public void TriggerGPGS(string id)
    {
        // Progress 100 means fully unlocked; the result callback ignores success.
        Social.ReportProgress(id, 100, (success) =>
         {
         });
    }

    public void SubmitLeaderboard()
    {
        // Nothing is reported while signed out.
        if (Social.localUser.authenticated)
        {
            // Convert.ToInt64 rounds the float progress to the nearest whole number, with ties
            // going to the even one, so 2.5 becomes 2.
            Social.ReportScore(System.Convert.ToInt64(GameContentManager.Instance._achievementDataItems[0]._progress), _leaderboardId,
                (success) =>
                {
                    if (success)
                    {
                        Debug.Log("Update Score Success");
                        ShowLeaderboard();
                    }
                    else
                    {
                        Debug.Log("Update Score Fail");
                    }
                });
        }
    }
    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
        ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI(_leaderboardId);
    }

    public void ShowGPGSAchievement()
    {

        // When signed out this only starts a sign-in and returns, so the achievements screen opens
        // only on a later call.
        if (!IsAuthenticated)
        {
            LoginGPGS((success) =>
            {

            });
            return;

        }

        Social.ShowAchievementsUI();

    }
}
