/*
 * A hint hand that can show the sprite of the thing being dragged. Start clears the sprite, and
 * SetImage assigns one and resizes the image to it.
 */
using UnityEngine;
using UnityEngine.UI;
public class TutorialHand : MonoBehaviour
{
    public Image _dragObjectImage;
    // Start is called before the first frame update
    void Start()
    {
        RemoveImage();
    }

    public void SetImage(Sprite dragSprite)
    {
        _dragObjectImage.sprite = dragSprite;
        _dragObjectImage.SetNativeSize();
    }

    public void RemoveImage()
    {
        _dragObjectImage.sprite = null;
    }
}
