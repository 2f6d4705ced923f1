/*
 * Displays a boost's 3D model inside a UI element and keeps it placed relative to this object.
 * Setup3DObject borrows the shared boost object from the boosts manager.
 * Setup3DObjectForUnlockScreen instead clones that object, parents the clone here and moves it to
 * this object's layer. Both then activate the model, enable the boost and start its UI animation.
 * LateUpdate offsets the model by this transform's position, and OnDisable stops and hides it,
 * destroying the clone if one was made.
 */
using UnityEngine;

public class cUpgrade3DObject : MonoBehaviour
{
    Transform m_Transform;
    /// <summary>
    /// Non-null only for a clone made by Setup3DObjectForUnlockScreen; it tells OnDisable to
    /// destroy that clone.
    /// </summary>
    GameObject m_3DGameObject;
    Transform m_3DObject;
    cBoost m_Boost;
        
    public float m_ForceZPos = 0.0f;
    public float m_YRotation = 90.0f;
    public float m_Scale = 1.5f;

    public bool m_ForceZ = true;

    /// <summary>
    /// The last position written by LateUpdate, used to detect whether the model has moved since.
    /// </summary>
    Vector3 m_LastPos = new Vector3(0.0f, 0.0f, 0.0f);

    // Use this for initialization
    void Start()
    {
        // LateUpdate does nothing until this is set. Setup3DObjectForUnlockScreen sets it itself
        // in case it is called before Start.
        m_Transform = gameObject.transform;
    }

    void LateUpdate ()
    {
        if(m_3DObject != null && m_Transform != null)
        {
            Vector3 pos = m_3DObject.position;
            
            if (m_ForceZ)
            {
                pos.z = m_ForceZPos;
            }
            
            // Adding the parent position on every change moves the object again on each later
            // change, so it only settles once the object's position matches m_LastPos.
            if (m_3DObject.position != m_LastPos)
            {
                m_3DObject.position = pos + m_Transform.position;
                m_LastPos = m_3DObject.position;

                if (m_3DGameObject != null)
                {
                    // Scale is reapplied only for a clone; the shared object keeps the scale it
                    // was given at setup.
                    m_3DObject.localScale = new Vector3(m_Scale, m_Scale, m_Scale);
                }
            }
        }
    }

    /// <summary>
    /// The shared object is only deactivated. A clone is destroyed, and unused assets are then
    /// unloaded.
    /// </summary>
    void OnDisable()
    {
        if (m_3DObject != null && m_Boost != null)
        {
            m_Boost.StopUIAnimation();
            m_Boost.EnableBoost(false, true); //Force disable as we don't want it to activate after disabled
            m_3DObject.gameObject.SetActive(false);

            if (m_3DGameObject != null)
            {
                Destroy(m_3DGameObject);
                Resources.UnloadUnusedAssets();
            }
        }
    }

    /// <summary>
    /// Reuses the current model unless none is set or force is true. If the lookup finds nothing,
    /// m_Boost is null and the activation below is skipped.
    /// </summary>
    public void Setup3DObject(string storeName, bool force = false)
    {
        if (m_3DObject == null || force)
        {
            if (cGameManager.GetInstance() != null)
            {
                m_Boost = cGameManager.GetInstance().m_BoostsManager.GetBoostGameObjectWithStoreName(ref storeName);
                if (m_Boost != null)
                {
                    m_3DObject = m_Boost.gameObject.transform;
                }
            }
        }

        if (m_3DObject != null && m_Boost != null)
        {
            m_3DObject.gameObject.SetActive(true);
            m_Boost.EnableBoost(true, false);
            m_3DObject.localScale = new Vector3(m_Scale, m_Scale, m_Scale);
            m_Boost.StartUIAnimation();
        }
    }

    //Clones the prefab the make sure we get any title/blurb passives
    public void Setup3DObjectForUnlockScreen(string storeName, bool force = false)
    {
        if (m_Transform == null)
        {
            m_Transform = gameObject.transform;
        }

        if (m_3DObject == null || force)
        {
            if (cGameManager.GetInstance() != null)
            {
                m_Boost = cGameManager.GetInstance().m_BoostsManager.GetBoostGameObjectWithStoreName(ref storeName);
                if (m_Boost != null)
                {
                    // The clone is parented with its world position kept. Its own cBoost then
                    // replaces the looked-up one, so later calls act on the clone and not the
                    // shared object.
                    m_3DGameObject = Instantiate<GameObject>(m_Boost.gameObject);
                    m_3DObject = m_3DGameObject.transform;
                    m_3DObject.SetParent(m_Transform, true);

                    m_Boost = m_3DGameObject.GetComponent<cBoost>();
                    SetLayerRecursively(m_3DGameObject, gameObject.layer);
                }
            }
        }

        if (m_3DObject != null && m_Boost != null)
        {
            m_3DObject.gameObject.SetActive(true);
            m_Boost.EnableBoost(true, false);
            m_3DObject.localScale = new Vector3(m_Scale, m_Scale, m_Scale);
            m_Boost.StartUIAnimation();
        }
    }

    /// <summary>
    /// Sets the layer depth-first over the whole transform hierarchy, skipping null objects and
    /// null children.
    /// </summary>
    void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

}
