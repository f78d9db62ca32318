using DG.Tweening;
using UnityEngine;
using LitJson;

namespace ElneDor
{
    // 颜色改变
    public class ElneDorTweenerColor : ElneDorTweenerBase
    {
        public Color ToColor = Color.white;
        public override ElneDorTweenerType TweenType { get { return ElneDorTweenerType.Color; } }

        public override bool Condition()
        {
            return mTime > 0;
        }

        protected override void jsonToOwn(JsonData json)
        {
            ToColor = ElneDorGlobal.Mgr.JsonToColor(json["To"]);
        }

        protected override void ownToJson(JsonData json)
        {
            json["To"] = ElneDorGlobal.Mgr.ColorJson(ToColor);
        }

        protected override Tweener doTweener(Transform target)
        {
            ElneDorImage sp = target.GetComponent<ElneDorImage>();
            if (sp != null)
            {
                // The image is tried first; a text is only tweened when the target has no image.
                var ret = DOTween.To(() => { return sp.Color; }, x => { sp.Color = x; }, ToColor, mTime);
                ret.SetTarget(target);
                SetEaseLoop(ret);
                return ret;
            }
            else
            {
                ElneDorText label = target.GetComponent<ElneDorText>();
                if (label == null)
                {
                    return null;
                }
                // A target with neither an image nor a text gets no tween and returns null.
                var ret = DOTween.To(() => { return label.Color; }, x => { label.Color = x; }, ToColor, mTime);
                ret.SetTarget(target);
                SetEaseLoop(ret);
                return ret;
            }
        }
    }
}
