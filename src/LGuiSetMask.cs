/*
 * Lets particle systems under a UI object be clipped by enclosing UI masks through stencil
 * testing. Nothing happens until Loaded is called; after that, ModifyMaterial gathers the child
 * particle renderers once, switches their shaders to LGui variants and remembers their base
 * materials. Each RecalculateMasking then gives every renderer either a stencil-wrapped copy of
 * its base material or the base material itself, depending on the current mask depth.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class LGuiSetMask : UIBehaviour, IMaskable
{
    public void RecalculateMasking()
    {
        m_isDirty = true;
        ModifyMaterial();
    }

    private bool m_isDirty;
    private bool m_isLoaded;

    public void Loaded()
    {
        m_isLoaded = true;
        RecalculateMasking();
    }

    public string SharedReplace(string old)
    {
        // Names that are already LGui versions map to themselves, so running the replacement twice
        // is harmless.
        if (old == "Particles/AdditiveNoFog" || old == "Particles/LGuiAdditive")
        {
            return "Particles/LGuiAdditive";
        }
        else if (old == "Particles/AlphaBlendedNoFog" || old == "Particles/LGuiAlphaBlended")
        {
            return "Particles/LGuiAlphaBlended";
        }
        else if (old == "Particles/Multiply(Double)NoFog" || old == "Particles/LGuiMultiply (Double)")
        {
            return "Particles/LGuiMultiply (Double)";
        }
        Debug.LogError("SharedReplace Error! : " + old);
        return old;
    }

    List<Renderer> m_renderers;
    List<Material> m_baseMaterial;

    public void ModifyMaterial()
    {
        if (!m_isDirty || !m_isLoaded)
            return;

        if (m_renderers == null)
        {
            m_renderers = new List<Renderer>();
            m_baseMaterial = new List<Material>();
            var tmpParticleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
            foreach (var ps in tmpParticleSystems)
            {
                var renderer = ps.GetComponent<Renderer>();
                if (renderer != null)
                {
                    // Reading renderer.material gives the renderer its own material instance, so
                    // the stored sharedMaterial below is that instance carrying the swapped
                    // shader.
                    renderer.material.shader = Shader.Find(SharedReplace(renderer.material.shader.name));
                }
                m_renderers.Add(renderer);
                m_baseMaterial.Add(renderer.sharedMaterial);
            }
        }

        var rootCanvas = MaskUtilities.FindRootSortOverrideCanvas(transform);
        int stencilDepth = MaskUtilities.GetStencilDepth(transform, rootCanvas);
        bool hasMask = false;
        // Masking applies only when some Mask lies above and this object is not itself a Mask.
        if (stencilDepth > 0 && GetComponent<Mask>() == null)
        {
            hasMask = true;
        }

        int count = m_renderers.Count;
        for (int i = 0; i < count; i++)
        {
            var renderer = m_renderers[i];
            Material baseMaterial = m_baseMaterial[i];

            //设置Mask
            if (hasMask)
            {
                // Reference and read mask are (1 << depth) - 1, e.g. depth 2 gives 3, so pixels
                // pass only where every enclosing mask wrote its bit; write mask 0 leaves the
                // buffer unchanged.
                var maskMat = StencilMaterial.Add(baseMaterial, (1 << stencilDepth) - 1, StencilOp.Keep, CompareFunction.Equal, ColorWriteMask.All, (1 << stencilDepth) - 1, 0);
                StencilMaterial.Remove(renderer.material);
                renderer.material = maskMat;
            }
            else
            {
                if (baseMaterial != null)
                {
                    renderer.material = baseMaterial;
                }
            }
        }
        m_isDirty = false;
    }
}
