using UnityEngine;
using UnityEngine.UI;

namespace LGui
{
    /// <summary>
    /// The image graphic under LGuiImage. It shows a sprite, a texture set directly, or the image
    /// named in Config/icon, which the image pool loads from an atlas or an icon file.
    /// </summary>
    public class LGuiImageEx : Image
    {
        [SerializeField] string m_imageName;
        [SerializeField] Texture m_texture;
        [SerializeField] Vector4 m_border;
        static Material s_grayMaterial;

        /// <summary>
        /// Loads a named image at once instead of in the background.
        /// </summary>
        public bool IsLoadFist { get; set; }

        public string imageName
        {
            get { return m_imageName; }
            set { SetImage(value, false); }
        }

        /// <summary>
        /// Setting it also sizes the image to the size Config/icon gives.
        /// </summary>
        public string imageNameAutoScale
        {
            get { return m_imageName; }
            set { SetImage(value, true); }
        }

        public Texture texture
        {
            get { return m_texture; }
            set { m_texture = value; }
        }

        public override Texture mainTexture
        {
            get { return m_texture != null ? m_texture : base.mainTexture; }
        }

        public Vector4 border
        {
            get { return m_border; }
            set { m_border = value; }
        }

        public Vector2 Size
        {
            get { return rectTransform.sizeDelta; }
            set { rectTransform.sizeDelta = value; }
        }

        /// <summary>
        /// Gives back the image held under the old name, then asks the pool for the new one; an
        /// empty name leaves the image blank.
        /// </summary>
        public void SetImage(string name, bool isAutoScale)
        {
            LGuiGlobal.ImagePool.Destory(this);
            m_imageName = name;
            LGuiGlobal.ImagePool.SetImage(this, name, isAutoScale);
        }

        /// <summary>
        /// A named image keeps only its name in the prefab, not what the pool loaded for it.
        /// </summary>
        public void ToSavePrefab()
        {
            if (!string.IsNullOrEmpty(m_imageName))
            {
                sprite = null;
                m_texture = null;
            }
        }

        public override void SetNativeSize()
        {
            if (m_texture == null)
            {
                base.SetNativeSize();
                return;
            }
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(m_texture.width, m_texture.height);
        }

        public void SetGray(bool isGray)
        {
            if (isGray && s_grayMaterial == null)
            {
                s_grayMaterial = new Material(Resources.Load<Shader>("Shader/UIGray"));
            }
            material = isGray ? s_grayMaterial : null;
        }

        /// <summary>
        /// Told that the image inside this one (a head icon in its frame) changed its texture: the
        /// graphics under it work out their masking again.
        /// </summary>
        public void OnImageChange()
        {
            foreach (var maskable in GetComponentsInChildren<IMaskable>())
            {
                maskable.RecalculateMasking();
            }
        }
    }
}
