// Replacement for DOTween (DG.Tweening): each DO... call makes a tween that the frame loop moves
// from the current value (taken when it starts) to the end value over its duration, then sets the
// end value and calls OnComplete. A tween whose target is destroyed is dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Func<Action<float>> begin;
        Action<float> apply;
        internal TweenCallback onComplete;

        // Returns false once finished.
        internal bool Step(float dt)
        {
            if (target is UnityEngine.Object o && !o)
                return false;
            if (apply == null)
                apply = begin();
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
            apply(t);
            if (t < 1)
                return true;
            onComplete?.Invoke();
            return false;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();
        static bool hooked;

        internal static Tweener Add(object target, float duration, Func<Action<float>> begin)
        {
            if (!hooked)
            {
                Engine.FrameTick += Update;
                hooked = true;
            }
            Tweener t = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(t);
            return t;
        }

        static void Update(float dt)
        {
            foreach (Tween t in tweens.ToList())
            {
                bool alive;
                try
                {
                    alive = t.Step(dt);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    alive = false;
                }
                if (!alive)
                    tweens.Remove(t);
            }
        }

        // The engine's Reset drops every frame hook; the next tween hooks again.
        public static void Clear()
        {
            tweens.Clear();
            hooked = false;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Every tween here moves linearly, while DOTween eases with OutQuad unless told otherwise,
        /// so the values between start and end differ from the library's.
        /// </summary>
        static float L(float a, float b, float t) => a + (b - a) * t;
        static Vector3 L(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        static Color Fade(Color c, float a) => new Color(c.r, c.g, c.b, a);

        static Tweener Vec(object target, float d, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end) =>
            DOTween.Add(target, d, () => { Vector3 from = get(), to = end(from); return t => set(L(from, to, t)); });
        // The x (or else the y) of a vector; the other axes are read as they are on each step.
        static Tweener Axis(object target, float d, Func<Vector3> get, Action<Vector3> set, bool x, float to) =>
            DOTween.Add(target, d, () =>
            {
                float from = x ? get().x : get().y;
                return t =>
                {
                    Vector3 v = get();
                    if (x) v.x = L(from, to, t); else v.y = L(from, to, t);
                    set(v);
                };
            });
        static Tweener Num(object target, float d, Func<float> get, Action<float> set, float to) =>
            DOTween.Add(target, d, () => { float from = get(); return t => set(L(from, to, t)); });

        public static Tweener DOMove(this Transform tr, Vector3 to, float d) => Vec(tr, d, () => tr.position, v => tr.position = v, f => to);
        /// <summary>
        /// The snapping argument is ignored here; in DOTween, passing true rounds every value of
        /// the tween to a whole number.
        /// </summary>
        public static Tweener DOMoveX(this Transform tr, float to, float d, bool snapping = false) => Axis(tr, d, () => tr.position, v => tr.position = v, true, to);
        public static Tweener DOMoveY(this Transform tr, float to, float d) => Axis(tr, d, () => tr.position, v => tr.position = v, false, to);
        public static Tweener DOLocalMove(this Transform tr, Vector3 to, float d) => Vec(tr, d, () => tr.localPosition, v => tr.localPosition = v, f => to);
        public static Tweener DOLocalMoveX(this Transform tr, float to, float d) => Axis(tr, d, () => tr.localPosition, v => tr.localPosition = v, true, to);
        public static Tweener DOLocalMoveY(this Transform tr, float to, float d) => Axis(tr, d, () => tr.localPosition, v => tr.localPosition = v, false, to);
        public static Tweener DOScale(this Transform tr, Vector3 to, float d) => Vec(tr, d, () => tr.localScale, v => tr.localScale = v, f => to);
        public static Tweener DOScale(this Transform tr, float to, float d) => tr.DOScale(new Vector3(to, to, to), d);
        public static Tweener DOScaleX(this Transform tr, float to, float d) => Axis(tr, d, () => tr.localScale, v => tr.localScale = v, true, to);
        public static Tweener DOScaleY(this Transform tr, float to, float d) => Axis(tr, d, () => tr.localScale, v => tr.localScale = v, false, to);

        // Euler angles, each by the shorter way round unless the mode says otherwise.
        static Vector3 Near(Vector3 from, Vector3 to, RotateMode mode)
        {
            // Any mode but Fast takes the end angles as given. So WorldAxisAdd and LocalAxisAdd
            // set the rotation to them, rather than adding them to the current rotation as DOTween
            // does.
            if (mode != RotateMode.Fast)
                return to;
            float N(float a, float b) { float d = ((b - a) % 360 + 540) % 360 - 180; return a + d; }
            return new Vector3(N(from.x, to.x), N(from.y, to.y), N(from.z, to.z));
        }
        public static Tweener DORotate(this Transform tr, Vector3 to, float d, RotateMode mode = RotateMode.Fast) =>
            Vec(tr, d, () => tr.eulerAngles, v => tr.rotation = Quaternion.Euler(v), f => Near(f, to, mode));
        public static Tweener DOLocalRotate(this Transform tr, Vector3 to, float d, RotateMode mode = RotateMode.Fast) =>
            Vec(tr, d, () => tr.localEulerAngles, v => tr.localRotation = Quaternion.Euler(v), f => Near(f, to, mode));

        public static Tweener DOFade(this SpriteRenderer r, float to, float d) => Num(r, d, () => r.color.a, a => r.color = Fade(r.color, a), to);
        public static Tweener DOFade(this Graphic g, float to, float d) => Num(g, d, () => g.color.a, a => g.color = Fade(g.color, a), to);
        public static Tweener DOColor(this Graphic g, Color to, float d) =>
            DOTween.Add(g, d, () => { Color from = g.color; return t => g.color = Color.Lerp(from, to, t); });
        public static Tweener DOFillAmount(this Image i, float to, float d) => Num(i, d, () => i.fillAmount, v => i.fillAmount = v, to);

        // Types the end text out from the start, as a typewriter.
        public static Tweener DOText(this Text text, string to, float d) =>
            DOTween.Add(text, d, () => t => text.text = to.Substring(0, (int)Math.Ceiling(to.Length * t)));

        public static Tweener DOFloat(this Material m, float to, string property, float d) =>
            Num(m, d, () => m.GetFloat(property), v => m.SetFloat(property, v), to);
        public static Tweener DOColor(this Material m, Color to, string property, float d) =>
            DOTween.Add(m, d, () => { Color from = m.GetColor(property); return t => m.SetColor(property, Color.Lerp(from, to, t)); });

        public static Tweener DOOrthoSize(this Camera c, float to, float d) => Num(c, d, () => c.orthographicSize, v => c.orthographicSize = v, to);
    }
}
