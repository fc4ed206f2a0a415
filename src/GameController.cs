/*
 * Tracks the current game scene, both as a static for global reads and as an instance field. It
 * also turns the Escape key into scene changes or pause and resume calls. ChangeScene records the
 * previous scene, updates both copies and broadcasts the change through the event manager.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public static GAME_SCENE CurScene;
    public GAME_SCENE _curScene;
    public GAME_SCENE _prevScene;

    public static bool IsGameOver;

    private void Awake()
    {
        Instance = this;
    }

    private void StartGame()
    {
        IsGameOver = false;
    }

    public void ChangeScene(GAME_SCENE gameScene)
    {
        // The previous scene has to be saved before the current one is overwritten.
        _prevScene = _curScene;
        CurScene = _curScene = gameScene;
        EventManager.ChangeGameSceneMethod(_curScene);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Each scene has a single back target. The achievement scene ignores the key, as does
            // any scene without a case.
            switch (CurScene)
            {
                case GAME_SCENE.ACHIEVEMENT:

                    break;
                case GAME_SCENE.INGAME:
                    AudioManager.Play("sfxButtonBack");
                    // In game, the key pauses through the in-game UI instead of changing the scene
                    // directly.
                    UIInGame.Instance.ButtonPause();
                    break;
                case GAME_SCENE.PAUSE:
                    AudioManager.Play("sfxButtonOK");
                    UIInGame.Instance.ButtonResume();
                    break;
                case GAME_SCENE.TITLE_SCREEN:
                    AudioManager.Play("sfxButtonBack");
                    ChangeScene(GAME_SCENE.EXIT_GAMESCENE);
                    break;
                case GAME_SCENE.SHOP:
                    AudioManager.Play("sfxButtonBack");
                    ChangeScene(GAME_SCENE.STAGE_SELECTION);
                    break;
                case GAME_SCENE.EXIT_GAMESCENE:
                    AudioManager.Play("sfxButtonOK");
                    ChangeScene(GAME_SCENE.TITLE_SCREEN);
                    break;
                case GAME_SCENE.STAGE_SELECTION:
                    AudioManager.Play("sfxButtonBack");
                    ChangeScene(GAME_SCENE.TITLE_SCREEN);
                    break;
                case GAME_SCENE.RESULT:
                    AudioManager.Play("sfxButtonOK");
                    ChangeScene(GAME_SCENE.STAGE_SELECTION);
                    break;
                case GAME_SCENE.STAGE_CONFIRM:
                    AudioManager.Play("sfxButtonBack");
                    ChangeScene(GAME_SCENE.STAGE_SELECTION);
                    break;
            }
        }
    }
}
