/*
 * Tweens the full RGBA color of an image, or of a text when there is no image, to ToColor over
 * mTime seconds. The color passes through the manager's JSON color helpers under the "To" key.
 * Condition keeps the tween only for a positive duration, and doTweener returns null when neither
 * component exists.
 */
using DG.Tweening;
using UnityEngine;
using LitJson;

namespace LGui
{
    // 颜色改变
    public class LGuiTweenerColor : LGuiTweenerBase
    {
        /// <summary>
        /// Opaque white unless JSON has set it.
        /// </summary>
        public Color ToColor = Color.white;
        public override LGuiTweenerType TweenType { get { return LGuiTweenerType.Color; } }

        public override bool Condition()
        {
            return mTime > 0;
        }

        protected override void jsonToOwn(JsonData json)
        {
            ToColor = LGuiGlobal.Mgr.JsonToColor(json["To"]);
        }

        protected override void ownToJson(JsonData json)
        {
            json["To"] = LGuiGlobal.Mgr.ColorJson(ToColor);
        }

        protected override Tweener doTweener(Transform target)
        {
            LGuiImage sp = target.GetComponent<LGuiImage>();
            if (sp != null)
            {
                var ret = DOTween.To(() => { return sp.Color; }, x => { sp.Color = x; }, ToColor, mTime);
                // The transform as target lets Reset's transform.DOKill stop this tween.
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
                var ret = DOTween.To(() => { return label.Color; }, x => { label.Color = x; }, ToColor, mTime);
                ret.SetTarget(target);
                SetEaseLoop(ret);
                return ret;
            }
        }
    }
}
