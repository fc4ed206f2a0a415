/*
 * Keeps a TextMeshPro label showing the total gold with thousands separators, set in Start and
 * refreshed on each total-coin update event while the label is enabled.
 */
using UnityEngine;
using TMPro;

public class UICoin : MonoBehaviour
{
    public TextMeshProUGUI _tCoin;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means events raised while the label is
    /// disabled are not applied.
    /// </summary>
    private void OnEnable()
    {
        EventManager.onUpdateTotalUICoinEvent += EventManager_OnUpdateTotalUICoinEvent;
    }

    private void OnDisable()
    {
        EventManager.onUpdateTotalUICoinEvent -= EventManager_OnUpdateTotalUICoinEvent;
    }

    private void EventManager_OnUpdateTotalUICoinEvent()
    {
        _tCoin.text = GameDataManager.GetTotalGoldCollected().ToString("N0");
    }

    private void Start()
    {
        _tCoin.text = GameDataManager.GetTotalGoldCollected().ToString("N0");
    }

    
}
