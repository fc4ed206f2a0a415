/*
 * When the stage-confirm scene opens, fills the panel with the current stage's number, goal, gold
 * reward and earned stars. Its buttons either start the stage or return to stage selection.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIStageConfirm : MonoBehaviour {
    public TextMeshProUGUI _tStage;
    public TextMeshProUGUI _tTarget;
    public GameObject[] _stars;
    public TextMeshProUGUI _tReward;
    
    public void OnEnable()
    {
        EventManager.onChangeGameSceneEvent += EventManager_OnChangeGameSceneEvent;
    }

    public void OnDisable()
    {
        EventManager.onChangeGameSceneEvent -= EventManager_OnChangeGameSceneEvent;
    }

    private void EventManager_OnChangeGameSceneEvent(GAME_SCENE gameScene)
    {
        switch (gameScene)
        {
            case GAME_SCENE.STAGE_CONFIRM:
                // _curStage is 1-based, so stage 1 reads entry 0 of the content and save lists.
                int id = StageManager.Instance._curStage;
                int i = 0;
                _tStage.text = "STAGE " + id.ToString();
                _tTarget.text = GameContentManager.Instance._items[id - 1]._goal.ToString();
                _tReward.text = GameContentManager.Instance._items[id - 1]._gold_reward.ToString();

                int starCount = GameDataManager.Instance._stageSaveDataList[id-1]._starCount;
                // All three stars are hidden before the first starCount are shown, so a stage with
                // fewer stars clears the extra ones; _stars needs at least three entries and at
                // least starCount.
                for (i = 0; i < 3; i++)
                {
                    _stars[i].SetActive(false);
                }

                for (i = 0; i < starCount; i++)
                {
                    _stars[i].SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    public void ButtonStart()
    {
            EventManager.PlayStageMethod(StageManager.Instance._curStage);
            AudioManager.Play("sfxButtonConfirm");
    }

    public void BackButton()
    {
        AudioManager.Play("sfxButtonBack");
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_SELECTION);
    }
}
