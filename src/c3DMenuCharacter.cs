/*
 * Shows a 3D preview of a selectable character in a menu. ChangeCharacter records the requested
 * index, destroys the current model and starts an asynchronous resource load. Update polls that
 * request each frame and, once it is done, instantiates the model under this transform and sets up
 * its animator, shader, render layer, shadow and gun manager. m_Character trails
 * m_CharacterSelected until the load completes, and fidget animations only play while the two
 * match. OnEnable and OnDisable restart or reset the animation and guns, and can destroy the model
 * when m_bDestroyOnDisable is set.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterSelectAnimationController))]
public class c3DMenuCharacter : MonoBehaviour {
	public GameObject m_RunnerObject;
	/// <summary>
	/// Index of the model that is actually loaded. It differs from m_CharacterSelected while a new
	/// load is pending, which IsCharacterReady uses to pause fidgets.
	/// </summary>
	public int m_Character;
	public int m_CharacterSelected;
	
	public Vector3 m_Rotation = new Vector3 (0, 180, 0);
	public Vector3 m_Scale = new Vector3 (100, 100, 100);
	public Vector3 m_PositionOffset = new Vector3(0,0,0);
	
	private ResourceRequest m_CharacterResource;
	
	private bool m_bFidgetOne = true;
	
	public CharacterSelectAnimationController m_AnimationController;
	
	private cCharacterSelectGunManager m_GunManager;
	
	public string m_layerName = "MenuScrollCharacter";
	
	/// <summary>
	/// Set by ChangeCharacter so that guns are set up once per newly loaded model. Later re-enables
	/// rely on OnEnable instead.
	/// </summary>
	private bool m_bSetupGun = true;
	
	private bool m_bDoFidget;
	private float m_fFidgetTimer;
	
	/// <summary>
	/// Local Z of the spawned model; with a zero m_PositionOffset the model sits at (0, 0, -1000).
	/// </summary>
	public float m_CharacterZPos = -1000.0f;
	
	public GameObject m_ShadowPrefab;
	
	[HideInInspector]
	public cCharacter2DShadow m_Shadow;
	
	public bool m_bDestroyOnDisable = false;
	
	private void Awake()
	{
		// Get current character from save
		if ( cSaveDataComponent_Player.GetInstance() != null )
		{
			// Both indices start equal, but no model appears until ChangeCharacter starts a load,
			// because m_CharacterResource stays null.
			m_CharacterSelected = cSaveDataComponent_Player.GetInstance().GetSaveData().GetEquippedCharacter();
			m_Character = m_CharacterSelected;
		}
		m_AnimationController = GetComponent<CharacterSelectAnimationController>();
		
		
		if ( m_ShadowPrefab != null )
		{
			GameObject shadow = (GameObject)GameObject.Instantiate(m_ShadowPrefab);
			shadow.transform.SetParent(transform);
			shadow.transform.localPosition = new Vector3(0,0,0);
			m_Shadow = (cCharacter2DShadow)shadow.GetComponent( "cCharacter2DShadow" );
			// The shadow stays hidden until a pelvis bone is found on a loaded model.
			m_Shadow.gameObject.SetActive(false);
		}
		
		
	}
	
	private void OnEnable()
	{
		if ( m_RunnerObject )
		{
			// Restarts the animation when a model already exists from before the disable.
			m_AnimationController.StartCharacter();
		}
		
		if( m_GunManager )
		{
			m_GunManager.SetupGuns();
		}
	}
	
	private void OnDisable()
	{
		if( m_GunManager )
		{
			m_GunManager.ResetGuns();
		}
		
		if ( m_bDestroyOnDisable )
		{
			// Clear out inventory
			if ( m_RunnerObject )
			{
				Destroy(m_RunnerObject);
			}
			
			// Runs after the Destroy call so that assets no longer referenced can be released.
			Resources.UnloadUnusedAssets();
		}	
	}
	
	private void Update()
	{
		// Check if runner not setup
		if ( !m_RunnerObject && m_CharacterResource != null && m_CharacterResource.isDone )
		{
			// Instantiate character from resource
			m_RunnerObject = (GameObject)Instantiate(m_CharacterResource.asset, this.transform.position, this.transform.rotation);
			m_RunnerObject.transform.parent = transform;
			m_RunnerObject.transform.localPosition = new Vector3(0,0,m_CharacterZPos) + m_PositionOffset;
			m_RunnerObject.transform.localScale = m_Scale;
			m_RunnerObject.transform.localEulerAngles = m_Rotation;
			
			// Setup animator
			m_AnimationController.AssignAnimationControler(m_RunnerObject.GetComponent<Animator>());
			m_AnimationController.StartCharacter();
			
			// Reset so it always starts by fidgeting on arrival
			m_Character = m_CharacterSelected;
			
			// Setup shader
			cGameManager.GetInstance().GetCharacterController().SetCharacterShader((cCharacterManager.eRunner)m_CharacterSelected);
			
			
			// Set it to the UI layer
			m_RunnerObject.layer = LayerMask.NameToLayer(m_layerName);
			// Passing true includes inactive children, so every part of the model renders on the
			// menu layer.
			foreach (Transform child in m_RunnerObject.GetComponentsInChildren<Transform>(true))
				child.gameObject.layer = LayerMask.NameToLayer(m_layerName);
			
			if ( m_Shadow )
			{
				// Unlike the layer pass, this search skips inactive children. If no name contains
				// the pelvis bone, the shadow stays hidden.
				Transform[] allChildren = m_RunnerObject.transform.GetComponentsInChildren<Transform>();
				foreach ( Transform child in allChildren )
				{
					if ( child.name.Contains("Bip01 Pelvis") )
					{
						m_Shadow.m_FollowPoint = child;
						m_Shadow.gameObject.SetActive(true);
						break;
					}	
				}
			}
			
			// Setup gun			
			m_GunManager = m_RunnerObject.GetComponent<cCharacterSelectGunManager>();
			// Each new load sets up guns here. Re-enabling relies on OnEnable.
			if( m_GunManager && m_bSetupGun )
			{
				// Setup guns
				m_GunManager.SetupGuns();
				m_bSetupGun = false;
			}
			
		}
		else if ( m_AnimationController != null && m_AnimationController.IsUnloadRunner() )
		{
			// When the animation controller asks for an unload, the model is removed and the
			// shadow hidden. The early return skips fidget handling this frame.
			Destroy( m_RunnerObject );
			if ( m_Shadow )
				m_Shadow.gameObject.SetActive(false);
			return;
		}
		
		if ( IsCharacterReady() )
		{
			// Check fidgeting
			if ( m_bDoFidget )
			{
				m_AnimationController.Fidget(m_bFidgetOne);
				
				m_bDoFidget = false;
			}
			else if ( m_fFidgetTimer > 0.0f )
			{
				// Example: with 0.3 s left and a 0.5 s frame, the timer reaches -0.2. The fidget
				// variant flips and a new 8–12 s wait begins.
				m_fFidgetTimer -= Time.deltaTime;
				
				if ( m_fFidgetTimer <= 0.0f )
				{
					m_bFidgetOne = !m_bFidgetOne;
					m_fFidgetTimer = Random.Range(8f, 12f);
					
					// Trigger animation
					m_AnimationController.Fidget(m_bFidgetOne);
				}
			}
		}
	}
	
	public bool IsCharacterReady()
	{
		return m_Character == m_CharacterSelected;
	}
	
	public void ChangeCharacter(int newCharacter, bool fidgetOnArrival = false)
	{
		// Check if characters match
		if( m_RunnerObject && m_CharacterSelected == newCharacter )
		{
			return;
		}
		
		// Backup current
		m_CharacterSelected = newCharacter;
		
		if ( fidgetOnArrival )
			FidgetOnArrival();
		
		// Remove current
		Destroy( m_RunnerObject );
		m_bSetupGun = true;
		
		// The path uses the enum's name for the index. For an index with no matching member, the
		// number itself is used.
		m_CharacterResource = Resources.LoadAsync("CharacterSelect/" + (cCharacterManager.eRunner)m_CharacterSelected);
	}
	
	public void FidgetOnArrival()
	{
		m_bDoFidget = true;
		// Picks either fidget variant with equal chance. The timer then schedules the next
		// alternating fidget.
		m_bFidgetOne = Random.value < 0.5 ? true:false;
		m_fFidgetTimer = Random.Range(8f, 12f);
	}
}
