using UnityEngine;

/// <summary>
/// A gun held by a runner. PlayAnimation plays its firing animation; SetMaterialRenderQueue
/// changes the render queue of its materials.
/// </summary>
public class cWeapon : MonoBehaviour
{
    private const string m_FireTrigger = "Fire";

    private Animator m_Animator;
    private Renderer[] m_Renderers;

    void Awake()
    {
        m_Animator = GetComponent<Animator>();
        m_Renderers = GetComponentsInChildren<Renderer>(true);
    }

    public void PlayAnimation()
    {
        if (m_Animator != null)
        {
            m_Animator.SetTrigger(m_FireTrigger);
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
