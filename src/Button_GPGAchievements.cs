/*
 * Forwards a button press to the shared controller, which shows the Google Play Games
 * achievements.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;

public class Button_GPGAchievements : MonoBehaviour
{
    public void ShowAchievement()
    {
        GooglePlayServiceController.Instance.ShowGPGSAchievement();
    }
}
