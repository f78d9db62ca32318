/*
 * Tweens an image's height (SizeDelta.y) to ToHeight over mTime seconds while keeping its width.
 * The target is stored as an int under the JSON "To" key. Targets without an LGuiImage get no
 * tween.
 */
using DG.Tweening;
using UnityEngine;
using LitJson;

namespace LGui
{
    // 缩放Sprite高
    public class LGuiTweenerHeight : LGuiTweenerBase
    {
        public int ToHeight;

        public override LGuiTweenerType TweenType { get { return LGuiTweenerType.Height; } }

        public override bool Condition()
        {
            return mTime > 0;
        }

        protected override void jsonToOwn(JsonData json)
        {
            ToHeight = json["To"].ToInt32();
        }

        protected override void ownToJson(JsonData json)
        {
            json["To"] = ToHeight;
        }

        protected override Tweener doTweener(Transform target)
        {
            LGuiImage sp = target.GetComponent<LGuiImage>();
            if (sp != null)
            {
                // Width is read once at the start, so a 100x40 image with ToHeight 80 tweens to
                // 100x80 while x stays at 100.
                Vector2 to = new Vector2(sp.SizeDelta.x, ToHeight);
                var ret = DOTween.To(() => { return sp.SizeDelta; }, x => { sp.SizeDelta = x; }, to, mTime);
                ret.SetTarget(target);
                SetEaseLoop(ret);
                return ret;
            }
            return null;
        }
    }
}
