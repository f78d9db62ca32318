/*
 * Builds DOTween tweeners for UI elements and scene transforms from small JSON records, and writes
 * them back to JSON. LGuiTweenerBase.Get maps a LGuiTweenerType to a concrete subclass. When JSON
 * is given, it fills the shared timing fields in doJsonTo and the subclass's own target fields
 * through jsonToOwn; ToJson reverses this through ownToJson. A caller then passes a Transform to
 * DO, which checks the target and Condition before the subclass builds the tween. Every tween
 * built here ends with SetEaseLoop, so delay, ease or curve, and loops always come from the same
 * shared fields.
 */
using DG.Tweening;
using LitJson;
using System.Collections.Generic;
using UnityEngine;

namespace LGui
{
    /// <summary>
    /// Holds the settings shared by every tween kind. Subclasses add a target value, decide in
    /// Condition whether a tween can be built, and map their own JSON keys.
    /// </summary>
    public abstract class LGuiTweenerBase
    {
        /// <summary>
        /// Fixed per subclass. The switch in Get is its inverse, mapping each type value back to a
        /// new instance.
        /// </summary>
        public abstract LGuiTweenerType TweenType { get; }

        /// <summary>
        /// Duration in seconds passed to each DOTween call. Every Condition shown requires it to be
        /// above zero, so an instance still at the default 0 never builds a tween.
        /// </summary>
        public float mTime = 0;

        /// <summary>
        /// Only values above zero are applied in SetEaseLoop and written by ToJson. It reads back
        /// as 0 when the Delay key is missing.
        /// </summary>
        public float mDelay = 0;

        /// <summary>
        /// Used only while mCurve has no keys. A curve with keys wins both when playing and when
        /// saving, and ToJson then writes no Ease key.
        /// </summary>
        public Ease mEase = Ease.Linear;

        /// <summary>
        /// Starts empty, which means mEase is used until a curve with keys is loaded or assigned.
        /// </summary>
        public AnimationCurve mCurve = new AnimationCurve();

        /// <summary>
        /// Zero means no SetLoops call and no LoopC or LoopT keys. Any other value, negatives
        /// included, is passed straight to DOTween, where -1 means loop forever.
        /// </summary>
        public int mLoopCount = 0;

        /// <summary>
        /// Read from JSON only together with LoopC. When LoopC is missing, this keeps the value it
        /// already had.
        /// </summary>
        public LoopType mLoopType = LoopType.Restart;

        public string mCurveTestName = "";


        /// <summary>
        /// Gate checked by DO before doTweener. Returning false makes DO return null instead of a
        /// tween.
        /// </summary>
        public abstract bool Condition();

        /// <summary>
        /// Reads the subclass's own keys. doJsonTo calls it after Time and before the optional
        /// shared keys.
        /// </summary>
        protected abstract void jsonToOwn(JsonData json);

        protected abstract void ownToJson(JsonData json);


        /// <summary>
        /// Only reached through DO, so target is never null here. Each implementation shown also
        /// sets the tween's target and applies SetEaseLoop before returning.
        /// </summary>
        protected abstract Tweener doTweener(Transform target);

        /// <summary>
        /// Callers must handle a null result. It comes back when target is null or Condition fails,
        /// and the fill subclasses also return null when the target has no LGuiImage.
        /// </summary>
        public Tweener DO(Transform target)
        {
            if (target != null && Condition())
            {
                return doTweener(target);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Time is read without a Contains check, so every record must have it. Each optional
        /// shared key falls back to its default when absent, except LoopT, which is only read
        /// alongside LoopC.
        /// </summary>
        void doJsonTo(JsonData json)
        {
            mTime = json["Time"].ToFloat();

            jsonToOwn(json);

            if (json.Contains("Delay"))
            {
                mDelay = json["Delay"].ToFloat();
            }
            else
            {
                mDelay = 0;
            }

            // A stored curve replaces the ease setting; ToJson writes Curve and Ease as
            // alternatives, never both.
            if (json.Contains("Curve"))
            {
                mCurve = LGuiGlobal.Mgr.JsonAnimationCurve(json["Curve"]);
            }
            else
            {
                mCurve = new AnimationCurve();
            }

            if (json.Contains("Ease"))
            {
                // Stored as the enum's integer value, so saved records depend on the numeric order
                // of DOTween's Ease enum.
                mEase = (Ease)json["Ease"].ToInt32();
            }
            else
            {
                mEase = Ease.Linear;
            }

            if (json.Contains("LoopC"))
            {
                mLoopCount = json["LoopC"].ToInt32();
                // Once LoopC is present, LoopT must be present too, since it is read without a
                // check.
                mLoopType = (LoopType)json["LoopT"].ToInt32();
            }
            else
            {
                mLoopCount = 0;
            }
        }

        /// <summary>
        /// Returns null for any type with no case below. With jsonData the new instance is filled
        /// at once; without it, the instance keeps its field defaults, including mTime 0, so DO
        /// returns null until a duration is set.
        /// </summary>
        public static LGuiTweenerBase Get(LGuiTweenerType type, JsonData jsonData = null)
        {
            LGuiTweenerBase temp = null;

            switch (type)
            {
                case LGuiTweenerType.Pos:
                    {
                        temp = new LGuiTweenerPos();
                    }
                    break;
                case LGuiTweenerType.PosX:
                    {
                        temp = new LGuiTweenerPosX();
                    }
                    break;
                case LGuiTweenerType.PosY:
                    {
                        temp = new LGuiTweenerPosY();
                    }
                    break;
                case LGuiTweenerType.PosZ:
                    {
                        temp = new LGuiTweenerPosZ();
                    }
                    break;
                case LGuiTweenerType.Rot:
                    {
                        temp = new LGuiTweenerRot();
                    }
                    break;
                case LGuiTweenerType.Scale:
                    {
                        temp = new LGuiTweenerScale();
                    }
                    break;
                case LGuiTweenerType.ScaleX:
                    {
                        temp = new LGuiTweenerScaleX();
                    }
                    break;
                case LGuiTweenerType.ScaleY:
                    {
                        temp = new LGuiTweenerScaleY();
                    }
                    break;
                case LGuiTweenerType.ScaleZ:
                    {
                        temp = new LGuiTweenerScaleZ();
                    }
                    break;
                case LGuiTweenerType.Path:
                    {
                        temp = new LGuiTweenerPath();
                    }
                    break;
                case LGuiTweenerType.Width:
                    {
                        temp = new LGuiTweenerWidth();
                    }
                    break;
                case LGuiTweenerType.Height:
                    {
                        temp = new LGuiTweenerHeight();
                    }
                    break;
                case LGuiTweenerType.FillAmount:
                    {
                        temp = new LGuiTweenerFillAmount();
                    }
                    break;
                case LGuiTweenerType.FillAmountChange:
                    {
                        temp = new LGuiTweenerFillAmountChange();
                    }
                    break;
                case LGuiTweenerType.Alpha:
                    {
                        temp = new LGuiTweenerAlpha();
                    }
                    break;
                case LGuiTweenerType.Color:
                    {
                        temp = new LGuiTweenerColor();
                    }
                    break;
                case LGuiTweenerType.FontSize:
                    {
                        temp = new LGuiTweenerFontSize();
                    }
                    break;
                case LGuiTweenerType.SpaceY:
                    {
                        temp = new LGuiTweenerSpaceY();
                    }
                    break;
            }

            // JSON is applied only to an instance that was actually created. A missing record
            // leaves the defaults in place.
            if (temp != null && jsonData != null)
            {
                temp.doJsonTo(jsonData);
            }

            return temp;
        }

        /// <summary>
        /// Writes the inverse of doJsonTo and leaves out defaults: Delay only above zero, loop keys
        /// only for a nonzero count, and Curve or Ease but not both. Time is rounded to two
        /// decimals, so 1.237 is saved as 1.24 and loads back as 1.24.
        /// </summary>
        public JsonData ToJson()
        {
            var json = new JsonData();

            json["Time"] = System.Math.Round(mTime, 2);

            ownToJson(json);

            if (mDelay > 0)
            {
                json["Delay"] = System.Math.Round(mDelay, 2);
            }

            // A curve counts only when it has at least one key. The default empty AnimationCurve
            // falls back to Ease, matching the test in SetEaseLoop.
            if (mCurve != null && mCurve.keys != null && mCurve.keys.Length > 0)
            {
                json["Curve"] = LGuiGlobal.Mgr.AnimationCurveJson(mCurve);
            }
            else
            {
                json["Ease"] = (int)mEase;
            }

            if (mLoopCount != 0)
            {
                json["LoopC"] = mLoopCount;
                json["LoopT"] = (int)mLoopType;
            }

            return json;
        }

        /// <summary>
        /// Applies the shared settings to a freshly built tween, using the same precedence ToJson
        /// uses. A saved record therefore plays the same way after it is loaded.
        /// </summary>
        public void SetEaseLoop(Tweener tween)
        {
            if (mDelay > 0)
            {
                tween.SetDelay(mDelay);
            }

            if (mCurve != null && mCurve.keys != null && mCurve.keys.Length > 0)
            {
                tween.SetEase(mCurve);
            }
            else
            {
                tween.SetEase(mEase);
            }

            if (mLoopCount != 0)
            {
                tween.SetLoops(mLoopCount, mLoopType);
            }
        }
    }

    /// <summary>
    /// Moves a UI element by anchored position, or any other transform by localPosition. The end
    /// point is ToPos itself or, with mIsIncrement, ToPos added to the starting position.
    /// </summary>
    public class LGuiTweenerPos : LGuiTweenerBase
    {
        public override LGuiTweenerType TweenType => LGuiTweenerType.Pos;

        public Vector3 ToPos = Vector3.zero;

        /// <summary>
        /// When true, ToPos is an offset added to the position read at the moment doTweener runs. A
        /// second DO from the new spot moves the target by the same offset again.
        /// </summary>
        public bool mIsIncrement = false;

        /// <summary>
        /// Passed as DOTween's snapping flag, which rounds the animated values to whole numbers.
        /// </summary>
        public bool ToPosSnapping = false;

        public override bool Condition() => mTime > 0;

        protected override void jsonToOwn(JsonData json)
        {
            ToPos = LGuiGlobal.Mgr.JsonToVector3(json["To"]);
            ToPosSnapping = json["Sn"].ToBool();
            // IsIncrement is optional on read, and a fresh instance then keeps false. ownToJson
            // always writes it.
            if (json.Contains("IsIncrement"))
            {
                mIsIncrement = json["IsIncrement"].ToBool();
            }
        }
        protected override void ownToJson(JsonData json)
        {
            json["To"] = LGuiGlobal.Mgr.Vector3Json(ToPos);
            json["Sn"] = ToPosSnapping;
            json["IsIncrement"] = mIsIncrement;
        }

        protected override Tweener doTweener(Transform target)
        {
            var rectTran = target.GetComponent<RectTransform>();

            Tweener tween = null;

            // A RectTransform marks a UI element, which is moved by its anchored position rather
            // than by localPosition.
            if (rectTran != null)//UI
            {
                Vector3 expVec = ToPos;
                if (mIsIncrement)
                {
                    // Example: ToPos (10, 0, 0) with anchoredPosition3D (5, 5, 0) gives an end
                    // point of (15, 5, 0).
                    expVec = ToPos + rectTran.anchoredPosition3D;
                }
                // DOAnchorPos takes a Vector2, so only the x and y of expVec reach the tween.
                tween = rectTran.DOAnchorPos(expVec, mTime, ToPosSnapping);
            }
            else//非UI
            {
                Vector3 expVec = ToPos;
                if (mIsIncrement)
                {
                    expVec = ToPos + target.localPosition;
                }
                // Non-UI targets tween localPosition through a generic getter and setter, with
                // snapping as the only option.
                tween = DOTween.To(() => target.localPosition, x => target.localPosition = x, expVec, mTime)
                                .SetOptions(ToPosSnapping);
            }
            // Tagging the tween with the transform lets DOTween calls keyed by target, such as
            // killing by target, find this tween.
            tween.SetTarget(target);

            SetEaseLoop(tween);

            return tween;
        }
    }

    /// <summary>
    /// Animates only the X axis, of the anchored position for UI elements and of localPosition
    /// otherwise.
    /// </summary>
    public class LGuiTweenerPosX : LGuiTweenerBase
    {
        public override LGuiTweenerType TweenType => LGuiTweenerType.PosX;
        public bool mIsIncrement = false;
        public float ToX = 0;

        public bool ToPosSnapping = false;

        public override bool Condition() => mTime > 0;

        protected override void jsonToOwn(JsonData json)
        {
            ToX = json["To"].ToFloat();
            ToPosSnapping = json["Sn"].ToBool();
            if (json.Contains("IsIncrement"))
            {
                mIsIncrement = json["IsIncrement"].ToBool();
            }
        }
        protected override void ownToJson(JsonData json)
        {
            json["To"] = System.Math.Round(ToX, 2);
            json["Sn"] = ToPosSnapping;
            json["IsIncrement"] = mIsIncrement;
        }

        protected override Tweener doTweener(Transform target)
        {
            var rectTran = target.GetComponent<RectTransform>();

            Tweener tween = null;

            if (rectTran != null)//UI
            {
                float x = ToX;
                if (mIsIncrement)
                {
                    // Example: ToX 20 with anchored x 100 and mIsIncrement set gives an end x of
                    // 120.
                    x = ToX + rectTran.anchoredPosition.x;
                }
                tween = rectTran.DOAnchorPosX(x, mTime, ToPosSnapping);
            }
            else//非UI
            {
                float posX = ToX;
                if (mIsIncrement)
                {
                    posX = ToX + target.localPosition.x;
                }
                // The zeros for y and z are not applied. AxisConstraint.X makes DOTween animate
                // only x, so the target keeps its current y and z.
                tween = DOTween.To(() => target.localPosition, x => target.localPosition = x, new Vector3(posX, 0, 0), mTime)
                                .SetOptions(AxisConstraint.X, ToPosSnapping);
            }
            tween.SetTarget(target);

            SetEaseLoop(tween);

            return tween;
        }
    }

    /// <summary>
    /// Same as LGuiTweenerPosX, but on the Y axis.
    /// </summary>
    public class LGuiTweenerPosY : LGuiTweenerBase
    {
        public override LGuiTweenerType TweenType => LGuiTweenerType.PosY;
        public bool mIsIncrement = false;
        public float ToY = 0;

        public bool ToPosSnapping = false;
        public override bool Condition() => mTime > 0;

        protected override void jsonToOwn(JsonData json)
        {
            ToY = json["To"].ToFloat();
            ToPosSnapping = json["Sn"].ToBool();
            if (json.Contains("IsIncrement"))
            {
                mIsIncrement = json["IsIncrement"].ToBool();
            }
        }
        protected override void ownToJson(JsonData json)
        {
            json["To"] = System.Math.Round(ToY, 2);
            json["Sn"] = ToPosSnapping;
            json["IsIncrement"] = mIsIncrement;
        }

        protected override Tweener doTweener(Transform target)
        {
            var rectTran = target.GetComponent<RectTransform>();

            Tweener tween = null;

            if (rectTran != null)//UI
            {
                float y = ToY;
                if (mIsIncrement)
                {
                    y = ToY + rectTran.anchoredPosition.y;
                }
                tween = rectTran.DOAnchorPosY(y, mTime, ToPosSnapping);
            }
            else//非UI
            {
                float y = ToY;
                if (mIsIncrement)
                {
                    y = ToY + target.localPosition.y;
                }
                // AxisConstraint.Y limits the tween to y, so the zeros for x and z never reach
                // localPosition.
                tween = DOTween.To(() => target.localPosition, x => target.localPosition = x, new Vector3(0, y, 0), mTime)
                               .SetOptions(AxisConstraint.Y, ToPosSnapping);
            }
            tween.SetTarget(target);
            SetEaseLoop(tween);

            return tween;
        }
    }

    /// <summary>
    /// Z-only move with no increment option. For UI targets the anchored X and Y keep the values
    /// they have when the tween is built.
    /// </summary>
    public class LGuiTweenerPosZ : LGuiTweenerBase
    {
        public override LGuiTweenerType TweenType => LGuiTweenerType.PosZ;

        public float ToZ = 0;

        public bool ToPosSnapping = false;

        public override bool Condition() => mTime > 0;


        protected override void jsonToOwn(JsonData json)
        {
            ToZ = json["To"].ToFloat();
            ToPosSnapping = json["Sn"].ToBool();
        }
        protected override void ownToJson(JsonData json)
        {
            json["To"] = System.Math.Round(ToZ, 2);
            json["Sn"] = ToPosSnapping;
        }


        protected override Tweener doTweener(Transform target)
        {
            var rectTran = target.GetComponent<RectTransform>();

            Tweener tween = null;

            if (rectTran != null)//UI
            {
                var cur = rectTran.anchoredPosition3D;
                tween = rectTran.DOAnchorPos3D(new Vector3(cur.x, cur.y, ToZ), mTime, ToPosSnapping);
            }
            else//非UI
            {
                // For non-UI targets, AxisConstraint.Z limits the tween to z, so the local x and y
                // stay as they are.
                tween = DOTween.To(() => target.localPosition, x => target.localPosition = x, new Vector3(0, 0, ToZ), mTime)
                               .SetOptions(AxisConstraint.Z, ToPosSnapping);
            }
            tween.SetTarget(target);
            SetEaseLoop(tween);

            return tween;
        }
    }

    /// <summary>
    /// Moves the transform through the waypoints in ToPath with DOPath, using the path type, mode
    /// and resolution stored alongside them.
    /// </summary>
    public class LGuiTweenerPath : LGuiTweenerBase
    {
        public override LGuiTweenerType TweenType => LGuiTweenerType.Path;

        public List<Vector3> ToPath = new List<Vector3>();

        public PathType ToPathType = PathType.Linear;

        public PathMode ToPathMode = PathMode.TopDown2D;

        public int ToPathResolution = 10;

        /// <summary>
        /// An empty path has nothing to follow, so DO returns null for it, just as it does for a
        /// zero duration.
        /// </summary>
        public override bool Condition() => mTime > 0 && ToPath.Count > 0;

        protected override void jsonToOwn(JsonData json)
        {
            // To is an object keyed by the index strings "0", "1" and so on. Count gives the
            // number of waypoints, and each is fetched by its index string.
            var iCount = json["To"].Count;
            ToPath.Clear();
            for (int i = 0; i < iCount; i++)
            {
                ToPath.Add(LGuiGlobal.Mgr.JsonToVector3(json["To"][i.ToString()]));
            }

            ToPathType = (PathType)json["Type"].ToInt32();
            ToPathMode = (PathMode)json["Mode"].ToInt32();
            // Type, Mode and Res are all required on read; no defaults are used when one is
            // missing.
            ToPathResolution = json["Res"].ToInt32();
        }
        protected override void ownToJson(JsonData json)
        {
            // Waypoints are written as an object keyed by index, matching how jsonToOwn reads them
            // back.
            json["To"] = new JsonData();
            for (int i = 0, iMax = ToPath.Count; i < iMax; i++)
            {
                json["To"][i.ToString()] = LGuiGlobal.Mgr.Vector3Json(ToPath[i]);
            }
            json["Type"] = (int)ToPathType;
            json["Mode"] = (int)ToPathMode;
            json["Res"] = ToPathResolution;
        }


        protected override Tweener doTweener(Transform target)
        {
            // Clamps the field itself, so a later ToJson saves 1 instead of the 0 or negative
            // value that was there before.
            if (ToPathResolution < 1)
            {
                ToPathResolution = 1;
            }

            var tween = target.DOPath(ToPath.ToArray(), mTime, ToPathType, ToPathMode, ToPathResolution);
            tween.SetTarget(target);

            SetEaseLoop(tween);

            return tween;
        }
    }

    /// <summary>
    /// Rotates the transform in local space toward the Euler angles in ToRot.
    /// </summary>
    public class LGuiTweenerRot : LGuiTweenerBase
    {
        public override LGuiTweenerType TweenType => LGuiTweenerType.Rot;

        public Vector3 ToRot = Vector3.zero;

        /// <summary>
        /// Decides how DOTween turns toward ToRot. It is saved as its integer value under Mode.
        /// </summary>
        public RotateMode ToRotMode = RotateMode.Fast;

        public override bool Condition() => mTime > 0;

        protected override void jsonToOwn(JsonData json)
        {
            ToRot = LGuiGlobal.Mgr.JsonToVector3(json["To"]);
            ToRotMode = (RotateMode)json["Mode"].ToInt32();
        }
        protected override void ownToJson(JsonData json)
        {
            json["To"] = LGuiGlobal.Mgr.Vector3Json(ToRot);
            json["Mode"] = (int)ToRotMode;
        }

        protected override Tweener doTweener(Transform target)
        {
            var tween = target.DOLocalRotate(ToRot, mTime, ToRotMode);
            tween.SetTarget(target);

            SetEaseLoop(tween);

            return tween;
        }
    }

    /// <summary>
    /// Tweens localScale toward ToScale. ToScale starts at zero, so a tween built without setting
    /// it shrinks the target to nothing.
    /// </summary>
    public class LGuiTweenerScale : LGuiTweenerBase
    {
        public override LGuiTweenerType TweenType => LGuiTweenerType.Scale;

        public Vector3 ToScale = Vector3.zero;

        public override bool Condition() => mTime > 0;

        protected override void jsonToOwn(JsonData json)
        {
            ToScale = LGuiGlobal.Mgr.JsonToVector3(json["To"]);
        }
        protected override void ownToJson(JsonData json)
        {
            json["To"] = LGuiGlobal.Mgr.Vector3Json(ToScale);
        }

        protected override Tweener doTweener(Transform target)
        {
            var tween = DOTween.To(() => target.localScale, x => target.localScale = x, ToScale, mTime);
            tween.SetTarget(target);
            SetEaseLoop(tween);

            return tween;
        }
    }

    /// <summary>
    /// Animates only the x scale; the y and z scale stay untouched.
    /// </summary>
    public class LGuiTweenerScaleX : LGuiTweenerBase
    {
        public override LGuiTweenerType TweenType => LGuiTweenerType.ScaleX;

        public float ToX = 0;

        public override bool Condition() => mTime > 0;

        protected override void jsonToOwn(JsonData json)
        {
            ToX = json["To"].ToFloat();
        }
        protected override void ownToJson(JsonData json)
        {
            json["To"] = System.Math.Round(ToX, 2);
        }

        protected override Tweener doTweener(Transform target)
        {
            // AxisConstraint.X animates only x, so the zeros for y and z are not applied to
            // localScale.
            var tween = DOTween.To(() => target.localScale, x => target.localScale = x, new Vector3(ToX, 0, 0), mTime)
                               .SetOptions(AxisConstraint.X);
            tween.SetTarget(target);
            SetEaseLoop(tween);

            return tween;
        }
    }

    public class LGuiTweenerScaleY : LGuiTweenerBase
    {
        public override LGuiTweenerType TweenType => LGuiTweenerType.ScaleY;

        public float ToY = 0;

        public override bool Condition() => mTime > 0;

        protected override void jsonToOwn(JsonData json)
        {
            ToY = json["To"].ToFloat();
        }
        protected override void ownToJson(JsonData json)
        {
            json["To"] = System.Math.Round(ToY, 2);
        }

        protected override Tweener doTweener(Transform target)
        {
            // AxisConstraint.Y keeps the current x and z scale; only y moves toward ToY.
            var tween = DOTween.To(() => target.localScale, x => target.localScale = x, new Vector3(0, ToY, 0), mTime)
                               .SetOptions(AxisConstraint.Y);
            tween.SetTarget(target);
            SetEaseLoop(tween);

            return tween;
        }
    }

    public class LGuiTweenerScaleZ : LGuiTweenerBase
    {
        public override LGuiTweenerType TweenType => LGuiTweenerType.ScaleZ;

        public float ToZ = 0;

        public override bool Condition() => mTime > 0;

        protected override void jsonToOwn(JsonData json)
        {
            ToZ = json["To"].ToFloat();
        }
        protected override void ownToJson(JsonData json)
        {
            json["To"] = System.Math.Round(ToZ, 2);
        }

        protected override Tweener doTweener(Transform target)
        {
            // AxisConstraint.Z keeps the current x and y scale; only z moves toward ToZ.
            var tween = DOTween.To(() => target.localScale, x => target.localScale = x, new Vector3(0, 0, ToZ), mTime)
                               .SetOptions(AxisConstraint.Z);
            tween.SetTarget(target);
            SetEaseLoop(tween);

            return tween;
        }
    }

    /// <summary>
    /// Tweens the FillAmount of an LGuiImage on the target to the absolute value ToFillAmount.
    /// </summary>
    public class LGuiTweenerFillAmount : LGuiTweenerBase
    {
        public override LGuiTweenerType TweenType => LGuiTweenerType.FillAmount;

        public float ToFillAmount = 0;

        public override bool Condition() => mTime > 0;

        protected override void jsonToOwn(JsonData json)
        {
            ToFillAmount = json["To"].ToFloat();
        }
        protected override void ownToJson(JsonData json)
        {
            // Saved without rounding, unlike the two-decimal rounding used for the other single
            // float targets.
            json["To"] = (double)ToFillAmount;
        }

        protected override Tweener doTweener(Transform target)
        {
            // A target without an LGuiImage gets no tween, and DO hands this null back to its
            // caller.
            var sp = target.GetComponent<LGuiImage>();
            if (sp != null)
            {
                var tween = DOTween.To(() => sp.FillAmount, x => sp.FillAmount = x, ToFillAmount, mTime);
                tween.SetTarget(target);
                SetEaseLoop(tween);

                return tween;
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Adds ToFillAmount to the current fill. The field keeps only the change, so 0.2 on a fill of
    /// 0.5 aims at 0.7, and a second play from 0.7 aims at 0.9.
    /// </summary>
    public class LGuiTweenerFillAmountChange : LGuiTweenerBase
    {
        public override LGuiTweenerType TweenType => LGuiTweenerType.FillAmountChange;

        public float ToFillAmount = 0;

        public override bool Condition() => mTime > 0;

        protected override void jsonToOwn(JsonData json)
        {
            ToFillAmount = json["To"].ToFloat();
        }
        protected override void ownToJson(JsonData json)
        {
            json["To"] = (double)ToFillAmount;
        }

        protected override Tweener doTweener(Transform target)
        {
            // The current fill is read once, when the tween is built, to fix the end value.
            var sp = target.GetComponent<LGuiImage>();
            if (sp != null)
            {
                // The sum is kept in a local, so a ToJson after playing still writes the change.
                var endFill = ToFillAmount + sp.FillAmount;

                var tween = DOTween.To(() => sp.FillAmount, x => sp.FillAmount = x, endFill, mTime);
                tween.SetTarget(target);
                SetEaseLoop(tween);

                return tween;
            }
            else
            {
                return null;
            }
        }
    }
}
