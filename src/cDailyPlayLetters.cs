/*
 * Places one reusable letter pickup in the level and swaps its mesh to show any of 26 letters.
 * Awake builds the letter object, loads one mesh per letter and the collect effect, and Start then
 * parents and hides that effect. TryPositionNewLetter moves the letter under a given parent and
 * makes it current. CollectLetter plays the effect and a sound and hides the letter, and
 * DeactivateCurrentLetter returns the letter, and optionally the effect, to this object.
 * GetCurrentLetter reports a letter only while one is placed.
 */
using UnityEngine;

public class cDailyPlayLetters : MonoBehaviour 
{
	/// <summary>
	/// Values 0 to 25 index m_Meshes directly, COUNT sizes that array, and NONE means no letter.
	/// </summary>
	public enum eLetter
	{
		A = 0,
		B = 1,
		C = 2,
		D = 3,
		E = 4,
		F = 5,
		G = 6,
		H = 7,
		I = 8,
		J = 9,
		K = 10,
		L = 11,
		M = 12,
		N = 13,
		O = 14,
		P = 15,
		Q = 16,
		R = 17,
		S = 18,
		T = 19,
		U = 20,
		V = 21,
		W = 22,
		X = 23,
		Y = 24,
		Z = 25,
		COUNT = 26,
		NONE
	};
	/// <summary>
	/// Keeps the last placed letter until a full DeactivateCurrentLetter sets it back to NONE.
	/// </summary>
	public eLetter m_CurrentLetter			= eLetter.NONE; 
	public GameObject m_Letter;
	public MeshFilter m_LetterMeshFilter;

	// pickup effect
	public GameObject m_CurrentLetterGameObject;
	public GameObject m_PickupEffect;

	//meshes
	public Mesh[] m_Meshes		= new Mesh[(int)eLetter.COUNT];
	
	//======================================================================================
	//Awake
	//======================================================================================
	private void Awake()
	{
		// A single letter object is created here and reused for every letter that is placed.
		m_Letter = Instantiate(Resources.Load("Pickups/DailyPlayAlphabet/pickup_daily_play_letter")) as GameObject;
		m_LetterMeshFilter = m_Letter.GetComponentInChildren<MeshFilter>();
		m_Letter.transform.parent = gameObject.transform;

		// load all of the meshes
		for(int i = 0; i < (int)eLetter.COUNT; ++i)
		{
			// The path ends in the lowercase enum name, so for i = 1 (eLetter.B) this loads
			// "Pickups/DailyPlayAlphabet/Meshes/pickup_daily_play_b".
			m_Meshes[i] = (Mesh)( Resources.Load("Pickups/DailyPlayAlphabet/Meshes/pickup_daily_play_" + ((eLetter)i).ToString().ToLower(), typeof(Mesh)) );
		}

		// find effect
		Object tempObject = Resources.Load("Effects/PFX_pickup_collect");
		// The effect is optional: if the prefab does not load, m_PickupEffect stays null and every
		// later use checks it first.
		if (tempObject)
		{
			m_PickupEffect = (Instantiate(tempObject, Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject);
		}
		
		m_Letter.SetActive(false);
	}

	//======================================================================================
	//Start
	//======================================================================================
	private void Start()
	{
		if(m_PickupEffect)
		{
			m_PickupEffect.transform.parent = gameObject.transform;
			m_PickupEffect.transform.localEulerAngles = Vector3.zero;
			m_PickupEffect.transform.localPosition = Vector3.zero;
			m_PickupEffect.transform.localScale = Vector3.one;
			
			m_PickupEffect.SetActive(false);
		}
	}

	//======================================================================================
	//GetCurrentLetter
	//======================================================================================
	public eLetter GetCurrentLetter()
	{
		// After CollectLetter, m_CurrentLetter still holds the collected letter but the object
		// reference is cleared, so NONE is returned.
		if(m_CurrentLetterGameObject != null)
		{
			return m_CurrentLetter;
		}
		return eLetter.NONE;
	}

	//======================================================================================
	//Function
	//======================================================================================
	public void CollectLetter() 
	{
		if(m_PickupEffect)
		{
			m_PickupEffect.SetActive(true);
			// The effect is parented to the runner's first gadget attach point so it follows the
			// character, and it stays there until a full deactivation moves it back.
			m_PickupEffect.transform.parent = cGameManager.GetInstance().GetCharacterController().m_cRunnerScript.m_GadgetAttachPoint[0].transform;
			m_PickupEffect.transform.localPosition = Vector3.zero;
		}

		cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.PICK_UP_COLLECTED, null, true);

		// Passing false keeps m_CurrentLetter and leaves the effect playing on the runner.
		DeactivateCurrentLetter(false);
	}
	
	//======================================================================================
	//Function
	//======================================================================================
	public void DeactivateCurrentLetter(bool bFullDeactivation = true) 
	{
		if(m_CurrentLetterGameObject != null) 
		{
			m_CurrentLetterGameObject.transform.parent = gameObject.transform;
			m_CurrentLetterGameObject.SetActive(false);
			m_CurrentLetterGameObject = null;
		}

		if(bFullDeactivation)
		{
			if(m_PickupEffect)
			{
				m_PickupEffect.transform.parent = gameObject.transform;
				m_PickupEffect.SetActive(false);
			}

			m_CurrentLetter = eLetter.NONE;
		}
	}
	
	//======================================================================================
	//Function
	//======================================================================================
	public bool TryPositionNewLetter(Vector3 localPosition, eLetter letter, Transform parent) 
	{
		bool bLetterPositioned = false;
		
		// Rejects COUNT and NONE, which have no mesh in m_Meshes.
		if(letter < eLetter.A || letter >= eLetter.COUNT)
		{
			return bLetterPositioned;
		}

		if(m_Letter)
		{
			m_Letter.SetActive(true);
			m_Letter.transform.parent = parent;
			m_Letter.transform.localPosition = localPosition;
			m_Letter.transform.localEulerAngles = Vector3.zero;
			// Because m_Letter is reused, placing a new letter moves any letter that is already
			// shown.
			m_CurrentLetterGameObject = m_Letter;	
			m_CurrentLetter = letter;
			
			m_LetterMeshFilter.sharedMesh = m_Meshes[(int)letter];
			bLetterPositioned = true;
		}

		return bLetterPositioned;
	}
}
