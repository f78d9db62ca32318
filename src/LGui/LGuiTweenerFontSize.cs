/*
 * Tweens a text component's integer font size to ToFontSize over mTime seconds, with the target
 * loaded from and saved to the JSON "To" key. It returns null, so no tween starts, when the target
 * has no LGuiText.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace LGui
{
    // 改变文字大小
    public class LGuiTweenerFontSize : LGuiTweenerBase
    {
        public int ToFontSize;

        public override LGuiTweenerType TweenType { get { return LGuiTweenerType.FontSize; } }

        public override bool Condition()
        {
            return mTime > 0;
        }

        protected override void jsonToOwn(JsonData json)
        {
            ToFontSize = json["To"].ToInt32();
        }

        protected override void ownToJson(JsonData json)
        {
            json["To"] = ToFontSize;
        }

        protected override Tweener doTweener(Transform target)
        {
            LGuiText t = target.GetComponent<LGuiText>();
            if (t != null)
            {
                // The int getter/setter overload of DOTween.To interpolates and then rounds to
                // whole font sizes.
                var ret = DOTween.To(() => { return t.FontSize; }, x => { t.FontSize = x; }, ToFontSize, mTime);
                ret.SetTarget(target);
                SetEaseLoop(ret);
                return ret;
            }
            return null;
        }
    }
}
