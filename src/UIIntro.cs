/*
 * Shows the skip button only once the intro has finished before, and when the intro ends saves
 * that flag and moves to the title screen.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIIntro : MonoBehaviour
{
    public GameObject _skipButton;
    private void Awake()
    {
        if (PlayerPrefs.GetInt("IntroPlayed",0) > 0)
        {
            _skipButton.SetActive(true);
        }
        else
        {
            _skipButton.SetActive(false);
        }
    }
    public void EndIntroAnimation()
    {
        PlayerPrefs.SetInt("IntroPlayed", 1);
        PlayerPrefs.Save();
        GameController.Instance.ChangeScene(GAME_SCENE.TITLE_SCREEN);
    }
}
