// Stand-in for the HOTween tweening plug-in (Holoville.HOTween, .Core, .Plugins): tweens float,
// int, Vector3 and Color fields or properties by name as the frames go by, with OnUpdate each
// step and OnComplete at the end.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween.Plugins
{
    /// <summary>Placeholder: the game names this namespace but uses none of its plug-ins.</summary>
    internal static class Placeholder
    {
    }
}

namespace Holoville.HOTween
{
    using Holoville.HOTween.Core;

    public enum EaseType
    {
        Linear,
        EaseOutCubic,
        EaseInOutQuart,
        EaseInBack,
        EaseOutBack,
        EaseInOutBack,
        EaseOutElastic,
        EaseOutBounce,
    }

    public enum UpdateType
    {
        Update,
        TimeScaleIndependentUpdate,
    }

    public class TweenParms
    {
        internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType ease = EaseType.Linear;
        internal TweenDelegate.TweenCallback onComplete, onUpdate;
        internal string id;

        public TweenParms Prop(string propName, object endValue)
        {
            props.Add(new KeyValuePair<string, object>(propName, endValue));
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            ease = easeType;
            return this;
        }

        /// <summary>
        /// The amplitude is ignored in this stub, unlike HOTween, where it tunes the strength of
        /// the elastic ease or the overshoot of the back ease.
        /// </summary>
        public TweenParms Ease(EaseType easeType, float amplitude)
        {
            return Ease(easeType);
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback callback)
        {
            onComplete = callback;
            return this;
        }

        public TweenParms OnUpdate(TweenDelegate.TweenCallback callback)
        {
            onUpdate = callback;
            return this;
        }

        /// <summary>
        /// The update type is ignored in this stub. Every tween advances by the same delta in
        /// Update, unlike HOTween, where TimeScaleIndependentUpdate runs on unscaled time.
        /// </summary>
        public TweenParms UpdateType(UpdateType updateType)
        {
            return this;
        }

        public TweenParms Id(string tweenId)
        {
            id = tweenId;
            return this;
        }
    }

    public class Tweener
    {
        internal object target;
        internal float duration, elapsed;
        internal TweenParms parms;
        internal List<Func<object>> getters = new List<Func<object>>();
        internal List<Action<object>> setters = new List<Action<object>>();
        internal List<object> from = new List<object>(), to = new List<object>();

        internal void Apply(float t)
        {
            for (int i = 0; i < setters.Count; i++)
            {
                setters[i](Lerp(from[i], to[i], t));
            }
        }

        private static object Lerp(object a, object b, float t)
        {
            if (a is Vector3)
            {
                return Vector3.Lerp((Vector3)a, (Vector3)b, t);
            }
            if (a is Color)
            {
                return Color.Lerp((Color)a, (Color)b, t);
            }
            if (a is int)
            {
                return (int)Math.Round((int)a + ((int)b - (int)a) * t);
            }
            return (float)a + ((float)b - (float)a) * t;
        }
    }

    public static class HOTween
    {
        internal static List<Tweener> tweens = new List<Tweener>();

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            return Add(target, duration, parms, false);
        }

        /// <summary>Starts at the given values and goes back to the present ones.</summary>
        public static Tweener From(object target, float duration, TweenParms parms)
        {
            return Add(target, duration, parms, true);
        }

        public static int Kill(object target)
        {
            return tweens.RemoveAll(t => t.target == target || (target is string && t.parms.id == (string)target));
        }

        public static bool IsTweening(object target)
        {
            return tweens.Exists(t => t.target == target);
        }

        private static Tweener Add(object target, float duration, TweenParms parms, bool isFrom)
        {
            Tweener tween = new Tweener { target = target, duration = duration, parms = parms };
            foreach (KeyValuePair<string, object> prop in parms.props)
            {
                Type type = target.GetType();
                FieldInfo field = type.GetField(prop.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                PropertyInfo property = field == null ? type.GetProperty(prop.Key) : null;
                Func<object> get = () => field != null ? field.GetValue(target) : property.GetValue(target);
                Action<object> set = v =>
                {
                    if (field != null)
                    {
                        field.SetValue(target, v);
                    }
                    else
                    {
                        property.SetValue(target, v);
                    }
                };
                object value = get();
                object given = value is float ? Convert.ToSingle(prop.Value) : value is int ? Convert.ToInt32(prop.Value) : prop.Value;
                tween.setters.Add(set);
                tween.from.Add(isFrom ? given : value);
                tween.to.Add(isFrom ? value : given);
                if (isFrom)
                {
                    set(given);
                }
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                UnityEngine.Object unityTarget = tween.target as UnityEngine.Object;
                if (!tweens.Contains(tween) || ((object)unityTarget != null && !unityTarget))
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += deltaTime;
                float t = tween.duration <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.duration);
                tween.Apply(Ease(tween.parms.ease, t));
                if (tween.parms.onUpdate != null)
                {
                    EngineHost.Guard(() => tween.parms.onUpdate());
                }
                if (t >= 1 && tweens.Remove(tween) && tween.parms.onComplete != null)
                {
                    EngineHost.Guard(() => tween.parms.onComplete());
                }
            }
        }

        private static float Ease(EaseType ease, float t)
        {
            const float s = 1.70158f;
            float u = t - 1;
            switch (ease)
            {
                case EaseType.EaseOutCubic:
                    return 1 + u * u * u;
                case EaseType.EaseInOutQuart:
                    return t < 0.5f ? 8 * t * t * t * t : 1 - 8 * u * u * u * u;
                case EaseType.EaseInBack:
                    return t * t * ((s + 1) * t - s);
                case EaseType.EaseOutBack:
                    return 1 + u * u * ((s + 1) * u + s);
                case EaseType.EaseInOutBack:
                    return t < 0.5f ? Ease(EaseType.EaseInBack, 2 * t) / 2 : 0.5f + Ease(EaseType.EaseOutBack, 2 * t - 1) / 2;
                case EaseType.EaseOutElastic:
                    return t >= 1 ? 1 : 1 + (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3));
                case EaseType.EaseOutBounce:
                    float n = 7.5625f;
                    if (t < 1 / 2.75f) return n * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return n * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return n * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return n * t * t + 0.984375f;
                default:
                    return t;
            }
        }
    }
}
