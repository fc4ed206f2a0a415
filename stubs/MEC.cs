// Stand-in for More Effective Coroutines (not its code): runs IEnumerator<float> routines over the
// engine's frames; a yielded value is the time to resume at.
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public static class Timing
    {
        public static float WaitForSeconds(float seconds)
        {
            return Time.time + seconds;
        }

        public static void RunCoroutine(IEnumerator<float> routine)
        {
            float resumeAt = 0;
            Engine.AddTicker(() =>
            {
                if (Time.time < resumeAt - 0.0001f)
                {
                    return true;
                }
                if (!routine.MoveNext())
                {
                    return false;
                }
                resumeAt = routine.Current;
                return true;
            });
        }
    }
}
