/*
 * Gives a button feedback on press and release, chosen by the BtnAnimType bit flags set through
 * SetBtnAnimType. On press it can scale the button to 105% over 0.3 s, tint the image grey or
 * yellow, and spawn press-star and emotion effects at sorting order 801 on the "UI" layer. On
 * release it always sets the colour back to white and scales back to the size captured in Start,
 * then returns any spawned effects to FXManager. Until SetBtnAnimType is called the flags are
 * zero, so a press does nothing.
 */
using DG.Tweening;
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class ButtonAnimItem : MonoBehaviour
{
    LGuiImage m_image;
    LGuiBase m_Base;
    public Color changeYellowColor = new Color(1f, 247 / 255f, 162 / 255f);
    public Color changeBlackColor = new Color(179 / 255f, 179 / 255f, 179 / 255f);

    /// <summary>
    /// Each flag is tested on its own, so a value such as Scale combined with ColorYellow both
    /// scales and tints.
    /// </summary>
    BtnAnimType btnAnimType;

    public GameObject emotionFx = null;
    public GameObject pressStarFx = null;
    Vector3 origin;

    void Start()
    {
        m_Base = GetComponent<LGuiBase>();
        m_image = m_Base as LGuiImage;
        m_Base.AddOnPress(OnButtonPress);
        // The size is captured once, so repeated presses scale to origin * 1.05 and never grow the
        // button further.
        origin = m_Base.LocalScale;
    }

    public void SetBtnAnimType(BtnAnimType btnAnimType)
    {
        this.btnAnimType = btnAnimType;
    }

    public void OnButtonPress(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        Transform tr = transform;
        if (((LGuiEventData)backArg).isPress)
        {
            if ((btnAnimType & BtnAnimType.Scale) != 0)
            {
                tr.DOScale(origin * 1.05f,0.3f);
            }
            if (m_image != null)
            {
                if((btnAnimType & BtnAnimType.ColorBlack) != 0)
                {
                    m_image.Color = changeBlackColor;
                }
                // If both colour flags are set, yellow wins because it is assigned second.
                if((btnAnimType & BtnAnimType.ColorYellow) != 0)
                {
                    m_image.Color = changeYellowColor;
                }               
            }

            if ((btnAnimType & BtnAnimType.StartsEffect) != 0)
            {
                // The instance is kept in the field so the release branch can return the same
                // object; its local position is then zeroed.
                pressStarFx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Press", transform);
                Singleton<UIManager>.instance.SetFxOrder(pressStarFx, 801, "UI");
                pressStarFx.transform.localPosition = new Vector3(0, 0,0);
            }

            if ((btnAnimType & BtnAnimType.EmotionFX) != 0)
            {
                emotionFx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Motions_Press", transform);
                Singleton<UIManager>.instance.SetFxOrder(emotionFx, 801, "UI");
                emotionFx.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (m_image != null)
            {
                // The colour reset and the scale-back run on every release, whatever the flags.
                m_image.Color = Color.white;
            }
            tr.DOScale(origin, 0.3f);

            if ((btnAnimType & BtnAnimType.EmotionFX) != 0)
            {
                // Only the instances stored at press time are despawned, each under the same flag
                // that spawned it.
                if (emotionFx != null)
                    Singleton<FXManager>.instance.DespawnFX(emotionFx.transform);
            }
            if ((btnAnimType & BtnAnimType.StartsEffect) != 0)
            {
                if (pressStarFx != null)
                    Singleton<FXManager>.instance.DespawnFX(pressStarFx.transform);
            }
        }
    }
}
