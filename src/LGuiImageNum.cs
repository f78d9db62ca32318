/*
 * Lays out a string as a row of images, one per character that the manager maps to an image name
 * for the current Style, with optional left and right elements at the ends. CreateImages reuses
 * the images in m_childs by index and creates more when the text needs them. It places them left
 * to right along a running x offset, hides the leftovers, then moves and scales the root to match
 * the alignment and NumScale. Init runs again after each Style change and rebuilds m_childs from
 * the root's existing children. Gradient, color, alpha and raycast settings are pushed to every
 * child in m_childs.
 */
using System.Collections.Generic;
using DG.Tweening;
using LGui;
using UnityEngine;

public class LGuiImageNum : LGuiBase
{
    public enum Alignment
    {
        Left,
        Center,
        Right,
    }

    [SerializeField] public Alignment ImageAlignment;
    [SerializeField] public LGuiBase LeftElement;
    [SerializeField] public LGuiBase RightElement;
    [SerializeField] public float NumScale = 1f;

    /// <summary>
    /// Parent of the character images. When it is not assigned, Init creates it as "nodeRoot" under
    /// this object. Its position and scale carry the alignment and NumScale.
    /// </summary>
    [SerializeField] private Transform m_numRoot;

    [SerializeField] private string m_Style;
    [SerializeField] private string m_Text;


    public bool isLoadFirst = false;

    /// <summary>
    /// A new style clears the init flag, so the next CreateImages collects the children again
    /// through Init. If the root is still null, for example before Start, CreateImages returns
    /// without doing anything.
    /// </summary>
    public string Style
    {
        get => m_Style;
        set
        {
            if (m_Style != value)
            {
                m_Style = value;
                m_IsInit = false;
                CreateImages();
            }
        }
    }

    [SerializeField] public bool isGradient;
    [SerializeField] public Color bottomColor = Color.white;
    [SerializeField] public Color topColor = Color.white;

    /// <summary>
    /// The setter rebuilds the images on every assignment, even when the text has not changed.
    /// </summary>
    public string Text
    {
        get => m_Text;
        set
        {
            m_Text = value;
            CreateImages();
        }
    }

    private bool m_IsInit = false;

    private void Init()
    {
        if (!m_IsInit)
        {
            if (m_numRoot == null)
            {
                m_numRoot = LGuiGlobal.Mgr.CreateEmpty(gameObject, "nodeRoot").transform;
            }

            // Cleared first so that children already in the list are not added twice when Init
            // runs again.
            m_childs.Clear();
            // Walks backward so that destroying a child does not shift the indices still to be
            // visited. As a result, m_childs holds the images in reverse sibling order.
            for (int i = m_numRoot.childCount - 1; i >= 0; i--)
            {
                Transform child = m_numRoot.GetChild(i);
                if (LeftElement != null && LeftElement.transform == child)
                {
                    continue;
                }

                if (RightElement != null && RightElement.transform == child)
                {
                    continue;
                }

                LGuiImage image = child.GetComponent<LGuiImage>();
                if (image != null)
                {
                    m_childs.Add(image);
                }
                else
                {
                    DestroyImmediate(child.gameObject);
                }
            }

            m_IsInit = true;
        }
    }

    public void Start()
    {
        Init();
        CreateImages();
    }


    [SerializeField] public Color normalColor = Color.white;

    /// <summary>
    /// A null argument keeps the stored normalColor. The color is applied to every LGuiImage child,
    /// hidden ones included.
    /// </summary>
    public void RefreshNormalColor(Color? color = null)
    {
        if (color != null)
        {
            normalColor = color.Value;
        }

        foreach (var lGuiBase in m_childs)
        {
            LGuiImage iamge = lGuiBase as LGuiImage;
            if (iamge != null)
            {
                iamge.Color = normalColor;
            }

            // In the editor, turning the component off and on makes Unity run its OnDisable and
            // OnEnable again.
            if (Application.isEditor)
            {
                lGuiBase.enabled = false;
                lGuiBase.enabled = true;
            }
        }
    }


    private void CreateImages()
    {
        // With no text or no root there is nothing to place, so the current layout is left as it
        // is.
        if (m_Text == null || m_numRoot == null)
        {
            return;
        }

        if (!m_IsInit)
        {
            Init();
        }

        float imageShiftPos = 0f;
        int imageIndex = 0;
        // The left element is centered at half its width, so its left edge sits at x = 0. The
        // running offset then starts at its full width.
        if (LeftElement != null && LeftElement.gameObject.activeSelf)
        {
            imageShiftPos += LeftElement.SizeDelta.x;
            LeftElement.transform.localPosition = new Vector3(LeftElement.SizeDelta.x / 2.0f, 0, 0);
        }

        for (int i = 0; i < m_Text.Length; i++)
        {
            string imageName = null;
            string imageNameTmp = m_Text.Substring(i, 1);
            // Characters with no mapping for this style return null. They are skipped entirely and
            // take up no space.
            string value = LGuiGlobal.Mgr.GetLguiImage(Style, imageNameTmp);
            if (value != null)
            {
                imageName = value ?? "";

                LGuiImage image = null;
                // Children are reused by image index; new images are created only when there
                // are more images than children.
                if (m_childs.Count <= imageIndex)
                {
                    image = LGuiGlobal.Mgr.CreateImage(m_numRoot.gameObject, imageName, imageName, isLoadFirst);
                    m_childs.Add(image);
                }
                else
                {
                    image = m_childs[imageIndex] as LGuiImage;
                    image.gameObject.SetActive(true);
                    image.ImageNameAutoScale = imageName;
                }

                // In the editor the image is also set through LGuiImageEx, using the same
                // load-first flag.
                if (Application.isEditor)
                {
                    if (image.GetComponent<LGuiTmpNode>() == null)
                    {
                        image.gameObject.AddComponent<LGuiTmpNode>();
                    }

                    LGuiImageEx lGuiImageEx = image.GetComponent<LGuiImageEx>();
                    lGuiImageEx.IsLoadFist = isLoadFirst;
                    lGuiImageEx.SetImage(imageName, true);
                }

                // Each image is centered on its own half width, then the offset moves past its
                // other half plus Space. Example: offset 20, width 30, Space 4 gives a center at
                // 35 and a next offset of 54. Space is added after the last image too.
                imageShiftPos += image.SizeDelta.x / 2.0f;
                image.transform.localPosition = new Vector3(imageShiftPos, 0, 0);
                image.SetRaycastTarget(m_IsRaycastTarget);
                imageShiftPos += Space + image.SizeDelta.x / 2.0f;
                imageIndex++;
            }
        }

        // The right element is centered after the last image's trailing space. The offset then
        // ends at the element's right edge, so imageShiftPos becomes the full width of the row.
        if (RightElement != null && RightElement.gameObject.activeSelf)
        {
            imageShiftPos += RightElement.SizeDelta.x / 2.0f;
            RightElement.transform.localPosition = new Vector3(imageShiftPos, 0, 0);

            imageShiftPos += RightElement.SizeDelta.x / 2.0f;
        }

        // Left keeps the row growing rightward from the pivot. Center moves it back by half the
        // width, so a width of 100 puts the root at x = -50. Right moves it back by the whole
        // width.
        switch (ImageAlignment)
        {
            case Alignment.Left:
                m_numRoot.localPosition = new Vector3(0, 0, 0);
                break;
            case Alignment.Center:
                m_numRoot.localPosition = new Vector3(-imageShiftPos / 2.0f, 0, 0);
                break;
            case Alignment.Right:
                m_numRoot.localPosition = new Vector3(-imageShiftPos, 0, 0);
                break;
        }

        m_numRoot.localScale = Vector3.one * NumScale;
        // Offsets were computed in unscaled units, so the position is scaled as well. A width of
        // 100, centered with NumScale 2, gives x = -100, which is half the scaled width of 200.
        m_numRoot.transform.localPosition *= NumScale;

        // Extra children are hidden rather than destroyed, so a longer text later can reuse them.
        for (int i = imageIndex; i < m_childs.Count; i++)
        {
            m_childs[i].gameObject.SetActive(false);
        }


        RefreshGradient(bottomColor);
        RefreshNormalColor(normalColor);
    }


    /// <summary>
    /// A serialized pool of images, reused by index across text changes.
    /// </summary>
    [SerializeField] private List<LGuiBase> m_childs = new List<LGuiBase>();


    [SerializeField] private float m_Space;
    /// <summary>
    /// Not serialized. Stored so that images placed later by CreateImages get the same flag.
    /// </summary>
    private bool m_IsRaycastTarget;

    public float Space
    {
        set { m_Space = value; }
        get { return m_Space; }
    }

    /// <summary>
    /// Null arguments keep the stored colors. With isGradient on, each child gets an ImageGradient,
    /// added if missing, with both colors. With it off, any ImageGradient on the children is
    /// destroyed.
    /// </summary>
    public void RefreshGradient(Color? tmp_bottomColor = null, Color? tmp_topColor = null)
    {
        if (tmp_bottomColor != null)
        {
            bottomColor = tmp_bottomColor.Value;
        }

        if (tmp_topColor != null)
        {
            topColor = tmp_topColor.Value;
        }

        if (isGradient)
        {
            foreach (var lGuiBase in m_childs)
            {
                ImageGradient imageGradient = lGuiBase.GetComponent<ImageGradient>();
                if (imageGradient == null)
                {
                    imageGradient = lGuiBase.gameObject.AddComponent<ImageGradient>();
                }
                else if (Application.isEditor)
                {
                    imageGradient.enabled = false;
                    imageGradient.enabled = true;
                }

                imageGradient.m_BottomColor = bottomColor;
                imageGradient.m_TopColor = topColor;
            }
        }
        else
        {
            foreach (var lGuiBase in m_childs)
            {
                ImageGradient imageGradient = lGuiBase.GetComponent<ImageGradient>();
                if (imageGradient != null)
                {
                    DestroyImmediate(imageGradient);
                }
            }
        }
    }

    /// <summary>
    /// Starts a fade on each child and returns null, so callers get no tweener to chain or kill.
    /// </summary>
    public override Tweener DOAlpha(float endValue, float duration)
    {
        foreach (LGuiBase child in m_childs)
        {
            child.DOAlpha(endValue, duration);
        }

        return null;
    }

    public override void SetRaycastTarget(bool flag)
    {
        m_IsRaycastTarget = flag;
        foreach (var lGuiBase in m_childs)
        {
            lGuiBase.SetRaycastTarget(flag);
        }
    }
}
