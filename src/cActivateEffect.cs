/*
 * Holds one cSectionEffect assigned through AddEffect and switches that effect's game object on
 * when ActivateEffect is called, if one is set.
 */
using UnityEngine;

public class cActivateEffect : MonoBehaviour {

    public cSectionEffect m_EffectToActivate;

    public void AddEffect(cSectionEffect effect)
    {
        m_EffectToActivate = effect;
    }

    public void ActivateEffect()
    {
        if (m_EffectToActivate)
        {
            m_EffectToActivate.gameObject.SetActive(true);
        }
    }
}
