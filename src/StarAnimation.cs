/*
 * Plays the result sound for one star, chosen by _starId.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarAnimation : MonoBehaviour
{
    public int _starId;
    public void PlaySound()
    {
        // Ids 0 to 2 map to the three star sounds; any other id plays nothing.
        switch (_starId)
        {
            case 0:
                AudioManager.Play("sfxResultStar1");
                break;
            case 1:
                AudioManager.Play("sfxResultStar2");
                break;
            case 2:
                AudioManager.Play("sfxResultStar3");
                break;
            default:
                break;
        }

    }
}
