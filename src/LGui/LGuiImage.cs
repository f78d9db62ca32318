/*
 * Presents an LGuiImageEx component on the same GameObject through the LGuiBase API, so callers
 * never touch that component directly. CachedImage finds the component on first use and caches it,
 * and nearly every property and method here simply forwards to it. The nested enums reuse the
 * LGuiImageEx enum values, so conversions are plain casts. Tweens are targeted at
 * CachedRectTransform, and prefab saving clears the cached reference and turns raycasting off.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace LGui
{

    public class LGuiImage : LGuiBase
    {
        #region 序列化数据

        [SerializeField]
        private LGuiImageEx m_image;

        #endregion

        #region 重写渲染忽略等

        public override void SetRaycastTarget(bool flag)
        {
            // Returns early when the flag already matches, so the component is only written when
            // the value actually changes.
            if (CachedImage.raycastTarget == flag)
                return;
            CachedImage.raycastTarget = flag;
        }

        public override void ToSavePrefab()
        {
            base.ToSavePrefab();
            // Clears the serialized reference so the saved prefab does not store it; the
            // CachedImage call below then looks the component up again with GetComponent.
            m_image = null;
            if (CachedImage != null)
                CachedImage.ToSavePrefab();
            // Runs after base.ToSavePrefab and the component's own save step, so the saved prefab
            // ends up with raycasting off.
            SetRaycastTarget(false);

        }

        public override void ToModuleInit(LGuiRootMgr rootMgr)
        {
            // A null or empty name does nothing, so images without a name keep whatever they
            // already show.
            if (string.IsNullOrEmpty(ImageName))
                return;

            // Writes the current name back through the setter, so whatever LGuiImageEx does when
            // imageName is assigned runs again at module init.
            ImageName = ImageName;
        }

        #endregion

        #region 本地变量

        /// <summary>
        /// Finds the component lazily on first access and caches it in m_image; later calls reuse
        /// the cached one until ToSavePrefab clears it.
        /// </summary>
        internal LGuiImageEx CachedImage
        {
            get
            {
                if (m_image == null)
                    m_image = gameObject.GetComponent<LGuiImageEx>();
                return m_image;
            }
        }

        public override void SetNativeSize()
        {
            CachedImage.SetNativeSize();
        }

        /// <summary>
        /// 图片名，TextureConvert
        /// </summary>
        public string ImageName
        {
            get { return CachedImage.imageName; }
            set { CachedImage.imageName = value; }
        }

        public string ImageNameAutoScale
        {
            get { return CachedImage.imageNameAutoScale; }
            set { CachedImage.imageNameAutoScale = value; }
        }

        #endregion

        #region 重写功能函数

        //设置透明度方法
        public override Tweener DOAlpha(float endValue, float duration)
        {

            // Only alpha is a target; RGB is read once at call time. For example, color (1, 0.5,
            // 0, 1) with DOAlpha(0.2, 1) tweens to (1, 0.5, 0, 0.2) over one second, and any RGB
            // change made during the tween is overwritten.
            Color endColor = new Color(CachedImage.color.r, CachedImage.color.g, CachedImage.color.b, endValue);

            var _tweener = DOTween.To(() => CachedImage.color, x => CachedImage.color = x, endColor, duration);
            // 关联到物体被删除移除动画
            _tweener.SetTarget(CachedRectTransform);

            return _tweener;
        }

        public Tweener DOFilleAmount(float endValue, float duration)
        {
            // Tweens through the FillAmount property with a linear ease; targeting
            // CachedRectTransform lets tweens be killed by that transform like DOAlpha.
            var _tweener = DOTween.To(() => FillAmount, x => FillAmount = x, endValue, duration);
            _tweener.SetTarget(CachedRectTransform);
            _tweener.SetEase(Ease.Linear);
            return _tweener;
        }

        #endregion
        #region 属性

        public Color Color
        {
            get { return CachedImage.color; }
            set { CachedImage.color = value; }
        }


        /// <summary>
        /// Each value is cast from LGuiImageEx.Type, so the Type property can convert with a plain
        /// int cast in both directions.
        /// </summary>
        public enum ImageType
        {
            Simple = (int)LGuiImageEx.Type.Simple,
            Sliced = (int)LGuiImageEx.Type.Sliced,
            Tiled = (int)LGuiImageEx.Type.Tiled,
            Filled = (int)LGuiImageEx.Type.Filled
        }

        public ImageType Type
        {
            get { return (ImageType)CachedImage.type; }
            set { CachedImage.type = (LGuiImageEx.Type)value; }
        }

        public bool PreserveAspect
        {
            get { return CachedImage.preserveAspect; }
            set { CachedImage.preserveAspect = value; }
        }

        public bool FillCenter
        {
            get { return CachedImage.fillCenter; }
            set { CachedImage.fillCenter = value; }
        }


        public enum ImageFillMethod
        {
            Horizontal = (int)LGuiImageEx.FillMethod.Horizontal,
            Vertical = (int)LGuiImageEx.FillMethod.Vertical,
            Radial90 = (int)LGuiImageEx.FillMethod.Radial90,
            Radial180 = (int)LGuiImageEx.FillMethod.Radial180,
            Radial360 = (int)LGuiImageEx.FillMethod.Radial360
        }


        public enum OriginHorizontal
        {
            Left = (int)LGuiImageEx.OriginHorizontal.Left,
            Right = (int)LGuiImageEx.OriginHorizontal.Right,
        }
        public enum OriginVertical
        {
            Bottom = (int)LGuiImageEx.OriginVertical.Bottom,
            Top = (int)LGuiImageEx.OriginVertical.Top,
        }
        public enum Origin90
        {
            BottomLeft = (int)LGuiImageEx.Origin90.BottomLeft,
            TopLeft = (int)LGuiImageEx.Origin90.TopLeft,
            TopRight = (int)LGuiImageEx.Origin90.TopRight,
            BottomRight = (int)LGuiImageEx.Origin90.BottomRight,
        }
        public enum Origin180
        {
            Bottom = (int)LGuiImageEx.Origin180.Bottom,
            Left = (int)LGuiImageEx.Origin180.Left,
            Top = (int)LGuiImageEx.Origin180.Top,
            Right = (int)LGuiImageEx.Origin180.Right,
        }
        public enum Origin360
        {
            Bottom = (int)LGuiImageEx.Origin360.Bottom,
            Right = (int)LGuiImageEx.Origin360.Right,
            Top = (int)LGuiImageEx.Origin360.Top,
            Left = (int)LGuiImageEx.Origin360.Left,
        }
        public ImageFillMethod FillMethod
        {
            get { return (ImageFillMethod)CachedImage.fillMethod; }
            set { CachedImage.fillMethod = (LGuiImageEx.FillMethod)value; }
        }

        public float FillAmount
        {
            get { return CachedImage.fillAmount; }
            set { CachedImage.fillAmount = value; }
        }

        public bool FillClockwise
        {
            get { return CachedImage.fillClockwise; }
            set { CachedImage.fillClockwise = value; }
        }
        /// <summary>
        /// A plain int rather than one of the Origin enums above, so callers cast the matching
        /// Origin enum to int.
        /// </summary>
        public int FillOrigin
        {
            get { return CachedImage.fillOrigin; }
            set { CachedImage.fillOrigin = value; }
        }

        public Vector4 Border
        {
            get { return CachedImage.border; }
            set { CachedImage.border = value; }
        }

        public float AlphaHitTestMinimumThreshold
        {
            get { return CachedImage.alphaHitTestMinimumThreshold; }
            set { CachedImage.alphaHitTestMinimumThreshold = value; }
        }

        public bool HasBorder
        {
            get { return CachedImage.hasBorder; }
        }
        public float PixelsPerUnit
        {
            get { return CachedImage.pixelsPerUnit; }
        }

        public Material Material
        {
            get { return CachedImage.material; }
            set { CachedImage.material = value; }
        }
        #endregion


        #region ugui接口

        public override void SetGray(bool isGray)
        {
            CachedImage.SetGray(isGray);
        }
        public Material GetGuideMaterial(bool isRect = false)
        {
            if (isRect)
            {
                // Each call makes a new copy of the Resources material, so later SetVector and
                // SetFloat calls change that copy and not the shared asset.
                return Instantiate(Resources.Load<Material>("LGui/GuideMaskRect"));

            }
            else
            {
                return Instantiate(Resources.Load<Material>("LGui/GuideMask"));
            }

        }
        //运行时调用这个材质包里的接口 否则没效果
        public void SetGuideMask(Vector2 center, float dist)
        {

            // Writes to whatever material is currently on the image, so that material needs the
            // _Center and _Silder properties. dist is halved, so dist 200 sets _Silder to 100.
            CachedImage.material.SetVector("_Center", new Vector4(center.x, center.y));
            CachedImage.material.SetFloat("_Silder", dist / 2);

        }


        public void SetGuideMaskRect(Vector2 center, float x, float y)
        {

            // Width and height are each halved, so x 300 and y 100 set _SliderX to 150 and
            // _SliderY to 50.
            CachedImage.material.SetVector("_Center", new Vector4(center.x, center.y));
            CachedImage.material.SetFloat("_SliderX", x / 2);
            CachedImage.material.SetFloat("_SliderY", y / 2);
        }

        /// <summary>
        /// ugui 请保持唯一性
        /// </summary>
        public Sprite Sprite
        {
            get { return CachedImage.sprite; }
            set { CachedImage.sprite = value; }
        }

        public Texture Texture
        {
            get { return CachedImage.texture; }
            set
            {
                // A non-null texture clears imageName so the name-based image no longer applies;
                // assigning null leaves the name as it is.
                if (value != null)
                    CachedImage.imageName = null;
                CachedImage.texture = value;
            }
        }
        #endregion
    }
}
