/*
 * Keeps a single persistent instance that swaps between a normal and a boosted multiplier
 * indicator. It does this by toggling two GameObjects so that exactly one of them is active.
 */
using UnityEngine;

public class cInGameMultiplierDisplay : MonoBehaviour
{
    private static cInGameMultiplierDisplay m_Instance;

    public GameObject m_Multiplier;
    public GameObject m_MultiplierBoost;

	public static cInGameMultiplierDisplay GetInstance()
    {
        return m_Instance;
    }

    /// <summary>
    /// The first instance survives scene loads. Any later instance destroys its own GameObject
    /// immediately, so only one instance stays alive.
    /// </summary>
    void Awake()
    {
        if(m_Instance == null)
        {
            m_Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }

    /// <summary>
    /// Both objects must be assigned in the inspector; there are no null checks.
    /// </summary>
    public void MultiplierActivated()
    {
        m_MultiplierBoost.SetActive(true);
        m_Multiplier.SetActive(false);
    }

    public void MultiplierDeactivated()
    {
        m_MultiplierBoost.SetActive(false);
        m_Multiplier.SetActive(true);
    }
}
