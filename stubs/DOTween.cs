// Stand-in for the DG.Tweening members this game calls: the renderer's animation is not rebuilt,
// so a tween sets its end value at once and its OnComplete runs.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InBack, OutBack }

    public class Tweener
    {
        public Tweener ChangeStartValue(object newStartValue) { return this; }
        public Tweener SetEase(Ease ease) { return this; }
        public Tweener SetDelay(float delay) { return this; }
        public Tweener SetUpdate(bool isIndependentUpdate) { return this; }

        public Tweener OnComplete(Action action)
        {
            action();
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            target.localScale = endValue;
            return new Tweener();
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            target.alpha = endValue;
            return new Tweener();
        }

        public static int DOKill(this Component target, bool complete)
        {
            return 0;
        }
    }
}
