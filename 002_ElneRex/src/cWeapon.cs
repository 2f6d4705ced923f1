using UnityEngine;

/// <summary>
/// A gun held by a runner. PlayAnimation plays its firing animation (and muzzle flash, if any);
/// SetMaterialRenderQueue changes the render queue of its materials.
/// </summary>
public class cWeapon : MonoBehaviour
{
    /// The Animator of the gun; empty means the one on this object.
    public Animator m_Animator;
    /// The Animator trigger that fires the gun.
    public string m_FireTrigger = "Fire";
    /// Optional muzzle flash played on every shot.
    public ParticleSystem m_MuzzleFlash;

    private Renderer[] m_Renderers;

    void Awake()
    {
        if (m_Animator == null)
        {
            m_Animator = GetComponent<Animator>();
        }
        m_Renderers = GetComponentsInChildren<Renderer>(true);
    }

    public void PlayAnimation()
    {
        if (m_Animator != null)
        {
            m_Animator.SetTrigger(m_FireTrigger);
        }
        if (m_MuzzleFlash != null)
        {
            m_MuzzleFlash.Play();
        }
    }

    /// <summary>
    /// -1 puts the materials back on their shader's own render queue.
    /// </summary>
    public void SetMaterialRenderQueue(int renderQueue)
    {
        if (m_Renderers == null)
        {
            m_Renderers = GetComponentsInChildren<Renderer>(true);
        }
        for (int i = 0; i < m_Renderers.Length; i++)
        {
            Material[] l_Materials = m_Renderers[i].materials;
            for (int j = 0; j < l_Materials.Length; j++)
            {
                l_Materials[j].renderQueue = renderQueue;
            }
        }
    }
}
