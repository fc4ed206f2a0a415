/*
 * Title-screen play button: plays a click sound, calls CustomEventController.TriggerCustomAds,
 * then switches to stage selection.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class UITitleScreen : MonoBehaviour {

	public void PlayGame()
    {
        AudioManager.Play("sfxButtonOK");
        CustomEventController.TriggerCustomAds();
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_SELECTION);
    }

}
