// Stand-in for DOTween (not its code): a move tween run over the engine's frames.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal TweenCallback _onComplete;

        public Tweener OnComplete(TweenCallback action)
        {
            _onComplete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves the transform to the target over the seconds, then calls OnComplete.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Tweener tween = new Tweener();
            Vector3 start = target.position;
            float elapsed = 0;
            Engine.AddTicker(() =>
            {
                if (!target)
                {
                    return false;
                }
                elapsed += Time.deltaTime;
                target.position = Vector3.Lerp(start, endValue, duration > 0 ? elapsed / duration : 1);
                if (elapsed < duration)
                {
                    return true;
                }
                tween._onComplete?.Invoke();
                return false;
            });
            return tween;
        }
    }
}
