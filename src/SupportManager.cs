/*
 * Opens outside pages and the mail app for support, then moves the game to the stage confirm
 * scene. urlPath and urlPathFormTebakan hold the store page and the form address. SendEmail and
 * OnSendEmail both open the form rather than mail, while KirimEmail composes a mailto link.
 */
using UnityEngine;

public class SupportManager : MonoBehaviour
{
    string urlPath
    {
        get
        {
            return "https://play.google.com/store/apps/details?id=com.example.kolakexpressramadhan2";
           
        }
    }

    string urlPathFormTebakan
    {
        get
        {
            return "https://feedback.example/forms/tebakan";
        }
    }

    public void SendEmail()
    {
        LinkToKirimTebakan();
    }
    /// <summary>
    /// Builds a mailto link whose body appends device model, OS, name, type and unique identifier
    /// below a separator, opens it, then switches scene straight away without waiting for the mail
    /// app.
    /// </summary>
    public void KirimEmail()
    {
        // Your Email Address
        string email = "support@studio.example";
        // Subject of the mail
        string subject = MyEscapeURL("Kolak Express Ramadhan 2 Kritik dan Saran");
        // Body of the mail which consists of Device Model and its version
        string body = MyEscapeURL("Ketik kritik dan saranmu di sini\n\n\n\n________________\n Model: " + SystemInfo.deviceModel
            + "\n OS: " + SystemInfo.operatingSystem
            + "\n Name: " + SystemInfo.deviceName
            + "\n Type: " + SystemInfo.deviceType.ToString()
            + "\n UID: " + SystemInfo.deviceUniqueIdentifier
            + "\n Game Version: " + "1.0"
            + "\n Build ID: " + "1" + " ");

        // Open Mail Application
         Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_CONFIRM);
    }
    static string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void OnSendEmail()
    {
        LinkToKirimTebakan();
    }

    public void OnMoreGames()
    {
        
    }


    public void OnRateUs()
    {
        // Here the scene changes before the store page opens, while LinkToKirimTebakan opens its
        // page first.
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_CONFIRM);
        LinkToRatePage();
    }

    public void LinkToRatePage()
    {
        Application.OpenURL(urlPath);
    }

    public void LinkToKirimTebakan()
    {
        Application.OpenURL(urlPathFormTebakan);
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_CONFIRM);
    }
}
