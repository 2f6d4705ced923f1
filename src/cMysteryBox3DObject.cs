/*
 * Hosts the 3D briefcase model shown by the mystery box popup. On each enable it creates the
 * briefcase from m_BriefcasePrefab if none exists yet, then parents and places it under this
 * object and links the prefab's cMysteryBoxEvents back here. OpenBriefcase fires the open
 * animation. SpawnPrize, reached through cMysteryBoxEvents, asks the popup given to SetPopup to
 * reveal the prize.
 */
using UnityEngine;

public class cMysteryBox3DObject : MonoBehaviour 
{
	//-------------------------------------------------------------------
	private GameObject				m_3DGameObject = null;
	public GameObject				m_BriefcasePrefab = null;
	public bool						m_bDestroyOnDisable = false;
	private Animator				m_bObjectAnimator = null;
	private int						m_ID_OpenBriefcaseAnim = 0;

    //-------------------------------------------------------------------
    private cPopupMysteryBox m_Popup;

    //-------------------------------------------------------------------
    void Start () 
	{
	
	}

    //-------------------------------------------------------------------
    public void SetPopup(cPopupMysteryBox popup)
    {
        m_Popup = popup;
    }

    //-------------------------------------------------------------------
    void OnEnable()
	{
		SetupBriefcase ();
	}

	//-------------------------------------------------------------------
	void OnDisable()
	{
		if (m_bDestroyOnDisable)
		{
			if (m_3DGameObject)
			{
				// Unity's == treats a destroyed object as null, so the next OnEnable creates a
				// fresh briefcase. Without m_bDestroyOnDisable the instance is kept and reused.
				Object.Destroy (m_3DGameObject);
				m_bObjectAnimator = null;
			}
			Resources.UnloadUnusedAssets ();
		}
	}

	//-------------------------------------------------------------------
	private void SetupBriefcase()
	{
		if (m_3DGameObject == null)
		{
			if (m_BriefcasePrefab != null)
			{
				m_3DGameObject = UnityEngine.GameObject.Instantiate (m_BriefcasePrefab) as GameObject;
			}
		}

		if (m_3DGameObject != null) 
		{
			m_3DGameObject.transform.SetParent (transform);
			// Fixed local pose: pushed back 1000 units on z, turned 180 degrees about y and scaled
			// 250 times, relative to this object.
			m_3DGameObject.transform.localPosition = new Vector3 (0.0f, 0.0f, -1000.0f);
            m_3DGameObject.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
			m_3DGameObject.transform.localScale = new Vector3 (250.0f, 250.0f, 250.0f);

            // Every child gets this object's layer, so layer-based camera culling treats the
            // briefcase like the popup it sits in.
            SetLayerRecursively(m_3DGameObject, gameObject.layer);

            m_bObjectAnimator = m_3DGameObject.GetComponent<Animator>();
			if(m_bObjectAnimator)
			{
				m_ID_OpenBriefcaseAnim = Animator.StringToHash("mystery_briefcase_open");
			}

			// The prefab must carry cMysteryBoxEvents; GetComponent returns null here otherwise.
			m_3DGameObject.GetComponent<cMysteryBoxEvents>().SetMysteryBox3DObject(this);
		}
	}

	//-------------------------------------------------------------------
	public void OpenBriefcase()
	{
		// Uses the animator and trigger hash found in SetupBriefcase, so the briefcase must have
		// been set up first.
		m_bObjectAnimator.SetTrigger(m_ID_OpenBriefcaseAnim);
	}

	//-------------------------------------------------------------------
	public void SpawnPrize()
	{
		if (m_Popup)
		{
			m_Popup.RevealPrize();
		}
	}

	//-------------------------------------------------------------------
	private void SetLayerRecursively(GameObject obj, int newLayer)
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
