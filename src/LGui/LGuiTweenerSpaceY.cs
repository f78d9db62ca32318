/*
 * Tweens a text's line spacing to ToSpaceY over mTime seconds, with the float target stored under
 * the JSON "To" key. Targets without an LGuiText return null.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace LGui
{
    // Y坐标间距
    public class LGuiTweenerSpaceY : LGuiTweenerBase
    {
        public float ToSpaceY;

        public override LGuiTweenerType TweenType { get { return LGuiTweenerType.SpaceY; } }

        public override bool Condition()
        {
            return mTime > 0;
        }

        protected override void jsonToOwn(JsonData json)
        {
            ToSpaceY = json["To"].ToFloat();
        }

        protected override void ownToJson(JsonData json)
        {
            // Stored without rounding, unlike Alpha's two decimals.
            json["To"] = (double)ToSpaceY;
        }

        protected override Tweener doTweener(Transform target)
        {
            LGuiText t = target.GetComponent<LGuiText>();
            if (t != null)
            {
                // The getter reads the live property, so the tween starts from the current
                // spacing.
                var ret = DOTween.To(() => { return t.LineSpacing; }, x => { t.LineSpacing = x; }, ToSpaceY, mTime);
                ret.SetTarget(target);
                SetEaseLoop(ret);
                return ret;
            }
            return null;
        }
    }
}
