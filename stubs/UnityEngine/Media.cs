// Stand-in for the Unity engine (not Unity's code): animation clips reduced to the events they
// fire, and sound as a device stand-in that prints what starts and stops.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the clip events the host attaches: a clip is started by a trigger, or by enabling the
    /// object (trigger ""), and sends its event methods to the object after their times.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, List<(float time, string method, object arg)>> _clips = new Dictionary<string, List<(float, string, object)>>();
        int _generation;
        public string _lastTrigger;

        public void AddClipEvent(string trigger, float time, string method, object arg = null)
        {
            if (!_clips.TryGetValue(trigger, out List<(float, string, object)> events))
            {
                _clips[trigger] = events = new List<(float, string, object)>();
            }
            events.Add((time, method, arg));
        }

        public void SetTrigger(string trigger)
        {
            _lastTrigger = trigger;
            Play(trigger);
        }

        void OnEnable()
        {
            Play("");
        }

        void OnDisable()
        {
            _generation++;
        }

        void Play(string clip)
        {
            if (!isActiveAndEnabled || !_clips.TryGetValue(clip, out List<(float time, string method, object arg)> events))
            {
                return;
            }
            int generation = _generation;
            foreach ((float time, string method, object arg) e in events)
            {
                float at = Time.time + e.time;
                Engine.AddTicker(() =>
                {
                    if (generation != _generation || _destroyed)
                    {
                        return false;
                    }
                    if (Time.time < at - 0.0001f)
                    {
                        return true;
                    }
                    gameObject.SendMessage(e.method, e.arg);
                    return false;
                });
            }
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// The speaker: prints the clip it starts and stops.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound: " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (isPlaying && loop)
            {
                Console.WriteLine("sound stop: " + clip.name);
            }
            isPlaying = false;
        }
    }
}
