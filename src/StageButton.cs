/*
 * One button on the stage select screen. SetUp shows the stage number, lock state and star rating,
 * counts unlocked buttons in UIStageSelect, and flags a stage that unlocks a new topping or drink.
 * Pressing it stores the chosen stage in StageManager and switches to the confirm scene.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StageButton : MonoBehaviour
{
    public TextMeshProUGUI _tStage;
    public Image _buttonImage;
    public GameObject _newFeature;
    public Image _newFeatureImage;

    public Image[] _stars;
    public GameObject _starRoot;

    public int _id;
    public double _highscore;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void SetUp(int id, bool unlocked, int starCount, double highscore)
    {
        _id = id;
        // _id is zero-based; the label and StageManager._curStage use id + 1.
        _tStage.text = (_id+1).ToString();
        _highscore = highscore;

        if (unlocked)
        {
            _starRoot.SetActive(true);
            // Each unlocked button adds one to this shared counter; SetUp never resets it.
            UIStageSelect.totalStageUnlocked++;
            _buttonImage.GetComponent<Button>().interactable = true;
            _buttonImage.sprite = ItemManager.Instance._stageButtonSprites[1];

            // All three stars first get the empty sprite, then the first starCount get the filled
            // one, so starCount 2 shows two filled and one empty; starCount must stay within 0 to
            // 3.
            for(int i = 0; i < 3; i ++)
            {
                _stars[i].sprite = ItemManager.Instance._starSprites[0];
                _stars[i].enabled = true;
            }

            for (int i = 0; i < starCount; i++)
            {
                _stars[i].sprite = ItemManager.Instance._starSprites[1];
                _stars[i].enabled = true;
            }
        }
        else
        {
            _starRoot.SetActive(false);
            _buttonImage.GetComponent<Button>().interactable = false;
            _buttonImage.sprite = ItemManager.Instance._stageButtonSprites[0];

            for (int i = 0; i < 3; i++)
            {
                _stars[i].enabled = false;
            }
        }

        // Unlock entries hold 1-based stage numbers, so an entry of 5 matches the button with _id
        // 4. Toppings are only checked for _id above 1.
        if (_id > 1)
        {
            for (int i = 0; i < StageManager.Instance._toppingUnlock.Length; i++)
            {
                if (StageManager.Instance._toppingUnlock[i] - 1 == _id)
                {
                    _newFeature.SetActive(true);
                    //default +6 because first 6 items is foods
                    _newFeatureImage.sprite = ItemManager.Instance._foodSprites[i+6];
                }
            }
        }

        // Drinks are checked for every stage; if both a topping and a drink match, the drink
        // sprite shows because it is set last.
        for (int i = 0; i < StageManager.Instance._drinkUnlock.Length; i++)
        {
            if (StageManager.Instance._drinkUnlock[i] - 1 == _id)
            {
                _newFeature.SetActive(true);
                _newFeatureImage.sprite = ItemManager.Instance._drinkSprites[i];
            }
        }

    }

    public void OnStageButtonPressed()
    {
        // StageManager reads _curStage back as a 1-based stage number.
        StageManager.Instance._curStage = _id + 1;
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_CONFIRM);
        AudioManager.Play("sfxButtonOK");
    }
}
