using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace ElneDor
{
    // Y坐标间距
    public class ElneDorTweenerSpaceY : ElneDorTweenerBase
    {
        public float ToSpaceY;

        public override ElneDorTweenerType TweenType { get { return ElneDorTweenerType.SpaceY; } }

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
            // Cast to double because the JSON value is stored as a double; the float itself is not
            // rounded.
            json["To"] = (double)ToSpaceY;
        }

        protected override Tweener doTweener(Transform target)
        {
            ElneDorText t = target.GetComponent<ElneDorText>();
            if (t != null)
            {
                // Line spacing is a float, so it changes smoothly, unlike font size.
                var ret = DOTween.To(() => { return t.LineSpacing; }, x => { t.LineSpacing = x; }, ToSpaceY, mTime);
                ret.SetTarget(target);
                SetEaseLoop(ret);
                return ret;
            }
            return null;
        }
    }
}
