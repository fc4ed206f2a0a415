/*
 * Fills a fixed row of request images from food type values, using each type's integer value as an
 * index into ItemManager's food sprite array.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRequest : MonoBehaviour
{
    public Image[] _itemImageList;

    public void SetUpItemImage(FOOD_TYPE[] requestList)
    {
        // The loop runs over the images, so requestList must have at least as many entries as
        // there are images.
        for(int i =0; i < _itemImageList.Length; i++)
        {
            _itemImageList[i].sprite = ItemManager.Instance._foodSprites[(int)requestList[i]];
        }
    }

    public void SetUpEnableToppingImage(int[] requestList)
    {
        for (int i = 0; i < _itemImageList.Length; i++)
        {
            // Only the value 1 shows the image; 0 or any other value hides it.
            if(requestList[i] == 1/*TRUE*/)
            {
                _itemImageList[i].enabled = true;
            }
            else
            {
                _itemImageList[i].enabled = false;
            }
        }
    }

    public void SetUpDrinkItemImage( FOOD_TYPE DrinkType )
    {
        for (int i = 0; i < _itemImageList.Length; i++)
        {
            // Every image gets the same sprite.
            _itemImageList[i].sprite = ItemManager.Instance._foodSprites[(int)DrinkType];
        }
    }
}
