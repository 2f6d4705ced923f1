/*
 * Drives the global bend and fog values of the curved-world shader controller. Awake copies the
 * serialized per-environment fog into a runtime array, so the copy can be changed while the
 * originals stay as a reference. GenerateNewCurve and ResetForBase set a bend start and target,
 * and Update eases between them at a rate tied to runner speed. ChangeFogSettings picks a target
 * fog entry for Update to blend toward, while MoveFogBack pushes the current entry's fog end out
 * to 500 and eases it there over one second.
 */
using System;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using UnityEngine.iOS;

public class cCurvedWorldManager : MonoBehaviour 
{
	[Serializable]
	public class cFogForScene
	{
		public cSectionsManager.eEnvironment m_Environment;
		public Color m_FogColour = Color.white;
		public float m_FogStart = 50.0f;
		public float m_FogEnd = 150.0f;
		[Range(0.0f, 1.0f)]
		public float m_FogDensity = 1.0f;
	};
	
	public float m_BendStartX;
	public float m_BendTargetX =-4.0f;
	public float m_BendStartY;
	public float m_BendTargetY =-4.0f;
	private float m_fTimer;

	public cFogForScene[] m_FogPerEnvironment;
	public cFogForScene[] m_FogPerEnvironmentInstance;
	/// <summary>
	/// Bend limits indexed by the environment enum's integer value: z bounds the X bend size, y the
	/// positive Y bend and x the negative one; only four entries exist.
	/// </summary>
	private Vector3[] m_BendPerEnvironment = new Vector3[]{new Vector3(-2.5f, 3f, 4f), new Vector3(-2f, 2f, 3f), new Vector3(-3f, 2f, 2f), new Vector3(-0.5f, 0.5f, 2f)}; 
	
	public int m_CurrentFogEnvironment;
	public int m_TargetFogEnvironment;
	public float m_fFogChangeTimer;

	public bool m_bBackOutFog;
	// Use this for initialization
	void Awake () 
	{
		// The shorter fog is written to the serialized array before the copy below, so both arrays
		// carry it.
		if (Application.platform == RuntimePlatform.IPhonePlayer && Device.generation == DeviceGeneration.iPhone4)
		{
			for (int i = 0; i < m_FogPerEnvironment.Length; i++)
			{
				m_FogPerEnvironment[i].m_FogStart = 20f;
				m_FogPerEnvironment[i].m_FogEnd = 50f;
			}
		}

		m_FogPerEnvironmentInstance = new cFogForScene[m_FogPerEnvironment.Length];
		for (int i = 0; i < m_FogPerEnvironment.Length; i++)
		{
			m_FogPerEnvironmentInstance[i] = new cFogForScene();
			m_FogPerEnvironmentInstance[i].m_Environment = m_FogPerEnvironment[i].m_Environment;
			m_FogPerEnvironmentInstance[i].m_FogColour = m_FogPerEnvironment[i].m_FogColour;
			m_FogPerEnvironmentInstance[i].m_FogDensity = m_FogPerEnvironment[i].m_FogDensity;
			m_FogPerEnvironmentInstance[i].m_FogEnd = m_FogPerEnvironment[i].m_FogEnd;
			m_FogPerEnvironmentInstance[i].m_FogStart = m_FogPerEnvironment[i].m_FogStart;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_fTimer != 1.0f)
		{
			// The rate is 2 × speed / maximum speed per second, so at full speed the curve
			// finishes in 0.5 s and at half speed in 1 s. Once the timer reaches exactly 1, the
			// curve is no longer updated.
			m_fTimer = Mathf.Min(1.0f, m_fTimer + Time.deltaTime * 2.0f * cGameManager.GetInstance().GetRunnerSpeed(false) / cTweakables.GetMaximumSpeed());
			UpdateCurve();
		}

		if(m_bBackOutFog)
		{
			m_fFogChangeTimer = Mathf.Min(1.0f, m_fFogChangeTimer + Time.deltaTime);
			// Eases the global fog end from the original value to the instance value, which
			// MoveFogBack set to 500, over one second.
			CurvedWorld_GlobalController.get._V_CW_Fog_End_GLOBAL = Mathf.Lerp(m_FogPerEnvironment[m_CurrentFogEnvironment].m_FogEnd, m_FogPerEnvironmentInstance[m_CurrentFogEnvironment].m_FogEnd, m_fFogChangeTimer);
		
			if(m_fFogChangeTimer == 1.0f)
			{
				m_bBackOutFog = false;
			}	
		}
		else if(m_CurrentFogEnvironment != m_TargetFogEnvironment)
		{
			// A full fog change takes 2.5 seconds at 0.4 per second.
			m_fFogChangeTimer = Mathf.Min(1.0f, m_fFogChangeTimer + Time.deltaTime * 0.4f);
			UpdateFog();

			if(m_fFogChangeTimer == 1.0f)
			{
				// On completion the outgoing entry's fog end is restored to its original, undoing
				// any MoveFogBack push-out.
				m_FogPerEnvironmentInstance[m_CurrentFogEnvironment].m_FogEnd = m_FogPerEnvironment[m_CurrentFogEnvironment].m_FogEnd;
				m_FogPerEnvironmentInstance[m_CurrentFogEnvironment].m_FogEnd = m_FogPerEnvironment[m_CurrentFogEnvironment].m_FogEnd;
				m_CurrentFogEnvironment = m_TargetFogEnvironment;
			}	
		}
	}

	void UpdateCurve()
	{
		CurvedWorld_GlobalController.get._V_CW_X_Bend_Size_GLOBAL = Mathf.Lerp(m_BendStartX, m_BendTargetX, m_fTimer);
		CurvedWorld_GlobalController.get._V_CW_Y_Bend_Size_GLOBAL = Mathf.Lerp(m_BendStartY, m_BendTargetY, m_fTimer);
	}

	void UpdateFog()
	{
		CurvedWorld_GlobalController.get._V_CW_Fog_Color_GLOBAL = Color.Lerp(m_FogPerEnvironmentInstance[m_CurrentFogEnvironment].m_FogColour,
		                                                                 m_FogPerEnvironmentInstance[m_TargetFogEnvironment].m_FogColour,
		                                                                 m_fFogChangeTimer);
		
		CurvedWorld_GlobalController.get._V_CW_Fog_Start_GLOBAL = Mathf.Lerp(m_FogPerEnvironmentInstance[m_CurrentFogEnvironment].m_FogStart,
		                                                                 m_FogPerEnvironmentInstance[m_TargetFogEnvironment].m_FogStart, 
		                                                                 m_fFogChangeTimer);
		
		CurvedWorld_GlobalController.get._V_CW_Fog_End_GLOBAL = Mathf.Lerp(m_FogPerEnvironmentInstance[m_CurrentFogEnvironment].m_FogEnd,
		                                                                 m_FogPerEnvironmentInstance[m_TargetFogEnvironment].m_FogEnd, 
		                                                                 m_fFogChangeTimer);
		
		CurvedWorld_GlobalController.get._V_CW_Fog_Density_GLOBAL = Mathf.Lerp(m_FogPerEnvironmentInstance[m_CurrentFogEnvironment].m_FogDensity,
		                                                                 m_FogPerEnvironmentInstance[m_TargetFogEnvironment].m_FogDensity, 
		                                                                 m_fFogChangeTimer);
	}

	/// <summary>
	/// Picks a new random bend target and restarts the ease from the current global bend. The X
	/// sign is a coin flip. The Y sign follows the section direction, with right positive and left
	/// negative, or a coin flip otherwise. The int Random.Range(0, 2) returns 0 or 1.
	/// </summary>
	public void GenerateNewCurve(cSection.eSectionDirection type, bool bInstant = false)
	{
		// With no main section there is no environment to bend for, so only the fog ends are
		// restored.
		if(cGameManager.GetInstance().GetSectionsManager().m_MainSection == null)
		{
			//Force fog to the correct spot when changing character or environment
			for (int i = 0; i < m_FogPerEnvironment.Length; i++)
			{
				m_FogPerEnvironmentInstance[i].m_FogEnd = m_FogPerEnvironment[i].m_FogEnd;
			}
		}
		else
		{
			m_BendStartX = CurvedWorld_GlobalController.get._V_CW_X_Bend_Size_GLOBAL;
			m_BendStartY = CurvedWorld_GlobalController.get._V_CW_Y_Bend_Size_GLOBAL;

			var curX = UnityEngine.Random.Range(0, 2);
			int env = (int) cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType;
			if(curX == 0)
			{
				m_BendTargetX = UnityEngine.Random.Range( 0.2f, m_BendPerEnvironment[env].z);
			}	
			else
			{
				m_BendTargetX = UnityEngine.Random.Range(-0.2f, -m_BendPerEnvironment[env].z);
			}

			switch(type)
			{
				case cSection.eSectionDirection.DIRECTION_RIGHT:
				curX = 0;
				break;
				case cSection.eSectionDirection.DIRECTION_LEFT:
				curX = 1;
				break;
				default:
				curX = UnityEngine.Random.Range(0, 2);
				break;
			}

			if(curX == 0)
			{
				m_BendTargetY = UnityEngine.Random.Range( 0.2f, m_BendPerEnvironment[env].y);
			}	
			else
			{
				// This range runs from -0.2 toward the environment's x value, which is negative in
				// every entry.
				m_BendTargetY = UnityEngine.Random.Range(-0.2f, m_BendPerEnvironment[env].x );
			}

			// The tutorial keeps the world flat.
			if(cGameManager.GetInstance().m_TutorialManager.m_bTutorialEnabled)
			{
				m_BendTargetX = 0;
				m_BendTargetY = 0;
			}
			
			m_fTimer = 0.0f;
			
		
			// Update applies the curve only while the timer is not 1, so an instant change must
			// apply it here.
			if(bInstant)
			{
				m_fTimer = 1.0f;
				UpdateCurve();
			}
		}
	}
	
	/// <summary>
	/// Selects the first fog entry matching env; if none matches, nothing changes except that a
	/// back-out is cancelled. Instant mode applies the target at once and makes it current, leaving
	/// Update nothing to blend.
	/// </summary>
	public void ChangeFogSettings(cSectionsManager.eEnvironment env, bool bInstant = false)
	{
		m_bBackOutFog = false;

		for(int i = 0; i < m_FogPerEnvironmentInstance.Length; i++)
		{
			if(m_FogPerEnvironmentInstance[i].m_Environment == env)
			{
				m_TargetFogEnvironment = i;

				if(bInstant)
				{
					m_fFogChangeTimer = 1.0f;
					UpdateFog();
					m_CurrentFogEnvironment = m_TargetFogEnvironment;
				}
				else
				{
					m_fFogChangeTimer = 0.0f;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Eases the bend from its current value back to flat.
	/// </summary>
	public void ResetForBase(bool bInstant = false)
	{
		m_BendStartX = CurvedWorld_GlobalController.get._V_CW_X_Bend_Size_GLOBAL;
		m_BendStartY = CurvedWorld_GlobalController.get._V_CW_Y_Bend_Size_GLOBAL;
		m_BendTargetX = 0;
		m_BendTargetY = 0;
		m_fTimer = 0.0f;	
		if(bInstant)
		{
			m_fTimer = 1.0f;
			UpdateCurve();
		}
	}
	/// <summary>
	/// The instance fog end stays 500 until a fog transition completes or GenerateNewCurve runs
	/// with no main section.
	/// </summary>
	public void MoveFogBack()
	{
		m_bBackOutFog = true;
		m_fFogChangeTimer = 0.0f;
		m_FogPerEnvironmentInstance[m_CurrentFogEnvironment].m_FogEnd = 500f;
	}
}
