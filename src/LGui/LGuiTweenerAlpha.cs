/*
 * Fades a widget's alpha toward ToAlpha over mTime seconds with DOTween, reading and writing the
 * target under the JSON "To" key. doTweener checks components in a fixed order: image, then empty,
 * then text. For a colored component it tweens the whole color toward the current RGB paired with
 * the new alpha. It returns null when none of the three is present.
 */
using DG.Tweening;
using UnityEngine;
using System;
using LitJson;

namespace LGui
{
    // 渐变
    public class LGuiTweenerAlpha : LGuiTweenerBase
    {
        public float ToAlpha;

        public override LGuiTweenerType TweenType { get { return LGuiTweenerType.Alpha; } }

        public override bool Condition()
        {
            return mTime > 0;
        }

        protected override void jsonToOwn(JsonData json)
        {
            ToAlpha = json["To"].ToFloat();
        }

        protected override void ownToJson(JsonData json)
        {
            // Stored rounded to two decimals, so 0.456 becomes 0.46 after a save and reload.
            json["To"] = Math.Round(ToAlpha, 2);
        }

        protected override Tweener doTweener(Transform target)
        {
            LGuiImage w = target.GetComponent<LGuiImage>();
            LGuiEmpty e = target.GetComponent<LGuiEmpty>();
            if (w != null)
            {
                Color to = new Color(w.Color.r, w.Color.g, w.Color.b, ToAlpha);
                var ret = DOTween.To(() => { return w.Color; }, x => { w.Color = x; }, to, mTime);
                // Targeting the transform lets transform.DOKill, as in LGuiTweenerInternal.Reset,
                // stop this tween.
                ret.SetTarget(target);
                SetEaseLoop(ret);
                return ret;
            }
            else if (e != null)
            {
                var ret = DOTween.To(() => { return e.Alpha; }, x => { e.Alpha = x; }, ToAlpha, mTime);
                ret.SetTarget(target);
                SetEaseLoop(ret);
                return ret;
            }
            else
            {
                LGuiText label = target.GetComponent<LGuiText>();
                if (label == null)
                {
                    return null;
                }
                Color to = new Color(label.Color.r, label.Color.g, label.Color.b, ToAlpha);
                var ret = DOTween.To(() => { return label.Color; }, x => { label.Color = x; }, to, mTime);
                ret.SetTarget(target);
                SetEaseLoop(ret);
                return ret;
            }
        }
    }
}
