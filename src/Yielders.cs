/*
 * Caches coroutine yield instructions so that repeated waits reuse one object: a shared
 * end-of-frame instance, a shared fixed-update instance, and one WaitForSeconds per distinct
 * duration, created on first request.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Yielders
{
    static Dictionary<float, WaitForSeconds> _timeInterval = new Dictionary<float, WaitForSeconds>(100);
    static WaitForEndOfFrame _endOfFrame = new WaitForEndOfFrame();
    static WaitForFixedUpdate _fixedUpdate = new WaitForFixedUpdate();

    public static WaitForEndOfFrame EndOfFrame
    {
        get { return _endOfFrame; }
    }
    public static WaitForFixedUpdate FixedUpdate
    {
        get { return _fixedUpdate; }
    }

    public static WaitForSeconds Get(float seconds)
    {
        // Keys are exact floats, so 0.5f and 0.50001f make separate entries.
        if (!_timeInterval.ContainsKey(seconds))
            _timeInterval.Add(seconds, new WaitForSeconds(seconds));
        return _timeInterval[seconds];
    }
}
