/*
 * Button handlers that either quit the application or return to the title screen.
 */
using UnityEngine;

public class UIExitScreen : MonoBehaviour
{
    public void ExitGame()
    {
        AudioManager.Play("sfxButtonBack");
        Application.Quit();
    }

    public void ResumeGame()
    {
        AudioManager.Play("sfxButtonOK");
        GameController.Instance.ChangeScene(GAME_SCENE.TITLE_SCREEN);
    }
}
