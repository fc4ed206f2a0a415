/*
 * A button that starts a Google Play Games sign-in and hides itself when the login callback
 * reports success.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class Button_GPG : MonoBehaviour
{
    private void Start()
    {
    }

    public void TryLogin()
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("Try Login GPGS");
        }
        GooglePlayServiceController.Instance.LoginGPGS((obj) =>
        {
            // A failed login leaves the button visible, so it can be pressed again.
            if (obj)
            {
                gameObject.SetActive(false);
            }
        });
    }
}
