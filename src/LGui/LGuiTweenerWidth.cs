/*
 * Tweens an image's width (SizeDelta.x) to ToWidth over mTime seconds while keeping its height.
 * The target is stored as an int under the JSON "To" key. Targets without an LGuiImage get no
 * tween.
 */
using DG.Tweening;
using UnityEngine;
using LitJson;

namespace LGui
{
    // 缩放Sprite宽
    public class LGuiTweenerWidth : LGuiTweenerBase
    {
        public int ToWidth;

        public override LGuiTweenerType TweenType { get { return LGuiTweenerType.Width; } }

        public override bool Condition()
        {
            return mTime > 0;
        }

        protected override void jsonToOwn(JsonData json)
        {
            ToWidth = json["To"].ToInt32();
        }

        protected override void ownToJson(JsonData json)
        {
            json["To"] = ToWidth;
        }

        protected override Tweener doTweener(Transform target)
        {
            LGuiImage sp = target.GetComponent<LGuiImage>();
            if (sp != null)
            {
                // Height is read once at the start, so a 100x40 image with ToWidth 60 tweens to
                // 60x40 while y stays at 40.
                Vector2 to = new Vector2(ToWidth, sp.SizeDelta.y);
                var ret = DOTween.To(() => { return sp.SizeDelta; }, x => { sp.SizeDelta = x; }, to, mTime);
                ret.SetTarget(target);
                SetEaseLoop(ret);
                return ret;
            }
            return null;
        }
    }
}
