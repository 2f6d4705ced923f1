/*
 * Runs the game's mission system as one persistent Unity component. It reads mission definitions
 * from the Missions/missions XML resource into m_Missions, links each one to a slot in a
 * serializable save record by mission ID, and keeps up to MAX_ACTIVE_MISSIONS of them active at
 * once. Gameplay code feeds progress in through OnEvent, CheckMissionsWithStat and the half-second
 * UpdateMissions poll, and each of these reaches only the active missions. When all active
 * missions are complete, CollectCompletedMissionsDelayed raises a flag, and Update then pays
 * rewards, advances the set, raises the player's score multiplier, saves and activates the next
 * group. The same save record drives reloading and the merge with save data downloaded from a
 * database, which keeps whichever copy has progressed further.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Derives from cSaveDataComponent, whose m_SaveData field holds a cSaveDataMissions. GetSaveData
/// casts that field back, so every save-data access here depends on a record having been stored
/// through ObjectToSaveData, Load or the download merge.
/// </summary>
public class cMissionManager : cSaveDataComponent
{
		// Override to get correct type for the save data
		public override void ObjectToSaveData(System.Object obj)
		{
				// The cast throws InvalidCastException if obj is not a cSaveDataMissions. A null
				// obj stores null, which Load later replaces with a fresh record.
				m_SaveData = (cMissionManager.cSaveDataMissions)obj;
		}

		public cSaveDataMissions GetSaveData()
		{
				// Returns null when no record is stored; Load, SetMissionActive and
				// GetActiveMission test for that case before using it.
				return (cSaveDataMissions)(object)m_SaveData;
		}

		/// <summary>
		/// Serializable record of mission progress: the mission set the player is on, the ID in
		/// each active position with its matching slot index, and a fixed table of per-mission
		/// slots that missions claim by ID.
		/// </summary>
		[Serializable]
		public class cSaveDataMissions : cSaveDataComponent.cSaveData
		{
				/// <summary>
				/// Field initializers run before this body, so the arrays already exist here, sized
				/// from MAX_ACTIVE_MISSIONS as it stands when the record is created. Every active
				/// position starts empty (-1), each slot gets an unclaimed cMissionSaveData, and
				/// the set count starts at 1, so a new player begins on set 1.
				/// </summary>
				public cSaveDataMissions()
				{
						for (int i = 0; i < m_pActiveMissionIDs.Length; i++)
								m_pActiveMissionIDs[i] = -1;
						for (int i = 0; i < m_pActiveMissionIndexs.Length; i++)
								m_pActiveMissionIndexs[i] = -1;
						for (int i = 0; i < m_MissionsData.Length; i++)
								m_MissionsData[i] = new cMissionSaveData();
						m_CurrentSet = 1;
				}

				/// <summary>
				/// Returns the slot already holding ID or, failing that, the first unclaimed slot
				/// (ID -1) met while scanning, so a new mission claims the next free slot. Load
				/// claims slots front to back, which keeps claimed slots in an unbroken run ahead
				/// of the free ones. For example, with slots 0 and 1 holding IDs 10 and 20 and slot
				/// 2 unclaimed, ID 20 gives 1 and ID 30 gives 2. Returns -1 for ID -1, or when all
				/// slots hold other IDs.
				/// </summary>
				public int GetIndexFromID(int ID)
				{
						// -1 marks both an empty active position and an unclaimed slot, so it is
						// turned away before the scan could match it.
						if (ID == -1)
								return -1;

						for (int i = 0; i < m_MissionsData.Length; i++)
						{
								if (m_MissionsData[i].m_iID == ID)
								{
										return i;
								}
								else if (m_MissionsData[i].m_iID == -1)
								{
										return i;
								}
						}
						return -1;
				}

				/// <summary>
				/// Searches only the active positions and returns the slot index stored beside the
				/// matching ID, or -1 when ID is not active. Callers use the result directly as an
				/// index into m_Missions.
				/// </summary>
				public int GetActiveIndexFromID(int ID)
				{
						for (int i = 0; i < m_pActiveMissionIDs.Length; i++)
						{
								if (m_pActiveMissionIDs[i] == ID)
								{
										return m_pActiveMissionIndexs[i];
								}
						}
						return -1;
				}

				/// <summary>
				/// Keeps the two active arrays in step by always writing the ID and its slot index
				/// together. Passing -1 clears both, because GetIndexFromID(-1) returns -1.
				/// activeIndex must be below the array length, or the access throws.
				/// </summary>
				public void SetActiveMissionID(int activeIndex, int ID)
				{
						m_pActiveMissionIDs[activeIndex] = ID;
						m_pActiveMissionIndexs[activeIndex] = GetIndexFromID(ID);
				}

				public int GetActiveMissionID(int activeIndex)
				{
						return m_pActiveMissionIDs[activeIndex];
				}

				/// <summary>
				/// Mission group the player is working through. The download merge compares it
				/// first when choosing a copy, and after a merge it also serves as a floor for the
				/// player's score multiplier.
				/// </summary>
				[SerializeField]
				public int m_CurrentSet;

				[SerializeField]
				private int[] m_pActiveMissionIDs = new int[cMissionManager.MAX_ACTIVE_MISSIONS];

				[SerializeField]
				public int[] m_pActiveMissionIndexs = new int[cMissionManager.MAX_ACTIVE_MISSIONS];

				[SerializeField]
				public cMissionSaveData[] m_MissionsData = new cMissionSaveData[256];
				

		}

		[Serializable]
		public class cMissionSaveData
		{
				public cMissionSaveData()
				{
						ResetToDefault();
				}

				/// <summary>
				/// Returns the slot to unclaimed (ID -1), with a zero count and every flag false.
				/// m_iAllTimeStatWhenActivated is left as it is.
				/// </summary>
				public void ResetToDefault()
				{
						m_iID = -1;
						m_iCount = 0;
						m_bActive = false;
						m_bComplete = false;
						m_bRewardCollected = false;
				}

				[SerializeField]
				public int m_iCount;

				/// <summary>
				/// -1 means the slot is unclaimed. GetIndexFromID hands unclaimed slots to new IDs,
				/// and Load then writes the ID in.
				/// </summary>
				[SerializeField]
				public int m_iID = -1;

		[SerializeField]
		public bool m_bActive;

		[SerializeField]
		public bool m_bComplete;

		[SerializeField]
		public bool m_bRewardCollected;

		[SerializeField]
		public int m_iAllTimeStatWhenActivated;

		}
		
		// Clients of this manager can register for changes to the states of missions when they are completed
		public static Action OnMissionsChanged = delegate { };

		/// <summary>
		/// Set only by the first Awake; GetInstance returns null before that.
		/// </summary>
		private static cMissionManager m_sInstance = null;
		
		/// <summary>
		/// Public static and not readonly. The save record's active arrays take their length from
		/// it at construction, and every loop over active positions runs to it, so it has to match
		/// the length of the stored arrays.
		/// </summary>
		public static int MAX_ACTIVE_MISSIONS = 3;

		/// <summary>
		/// Set by CollectCompletedMissionsDelayed and cleared at the end of
		/// CollectCompletedSetMissions; Update checks it every frame.
		/// </summary>
		private bool m_bCompletedMissions = false;
		
		// Mission set reward
		public float m_ScoreMultiplierIncrease = 1.0f;

	/// <summary>
	/// While true, Update holds back set collection.
	/// </summary>
	public bool m_bMissionScreenActive = false;
		
		// List of missions for the game
		public List<cMission> m_Missions = new List<cMission>();

		public static cMissionManager GetInstance()
		{
				return m_sInstance;
		}

		/// <summary>
		/// The first instance survives scene changes and loads the missions at once. Any later copy
		/// destroys its whole GameObject immediately, so at most one manager remains.
		/// </summary>
		private void Awake()
		{
				if (m_sInstance == null)
				{
						GameObject.DontDestroyOnLoad(this.gameObject);
						m_sInstance = this;
						OnDataRefresh();
				}
				else
				{
						GameObject.DestroyImmediate(this.gameObject);
				} 
		}

		/// <summary>
		/// Update
		/// </summary>
		public void Update()
		{
		
				// Collection waits until the flag is set, the game is not paused and the mission
				// screen is closed. CollectCompletedSetMissions clears the flag even when no set
				// was completed, so each request is acted on once.
				if (m_bCompletedMissions && !cGameManager.GetInstance().IsGamePaused() && !m_bMissionScreenActive)
						CollectCompletedSetMissions();

		}

		/// <summary>
		/// Refresh all mission information from XML file
		/// </summary>
		public void OnDataRefresh()
		{
				// Clear existing missions
				m_Missions.Clear();

				// Expects a TextAsset at Missions/missions inside a Resources folder. Its text is
				// parsed as XML with a Root element whose children each define one mission.
				TextAsset textFile = (TextAsset)Resources.Load("Missions/missions");
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(textFile.text);

				XmlNode rootNode = xmlDoc.SelectSingleNode("Root");

				// Without a Root node the list stays empty and Load is not called, so the save
				// record is not linked to any missions.
				if (rootNode != null)
				{
						foreach (XmlNode node in rootNode.ChildNodes)
						{
								cMission mission = new cMission();
								// Nodes whose Initialise returns false are dropped, so positions
								// in m_Missions follow the order of the valid nodes only.
								if (mission.Initialise(node))
								{
										// store in array for later reference
										m_Missions.Add(mission);
								}
						}

						// Load mission data from the save data file
						Load();
				}
		}

		/// <summary>
		/// Empties the mission list and clears every active position before the base class goes on
		/// loading. A save record must already be in place, because GetSaveData is used here
		/// without a null check.
		/// </summary>
		protected override void BeforeLoad()
		{
				m_Missions.Clear();
		
				// Set active missions
				for (int i = 0; i < MAX_ACTIVE_MISSIONS; i++){
						GetSaveData().SetActiveMissionID(i, -1);
				}

				base.BeforeLoad();
		}

		/// <summary>
		/// Rebuilds the missions from XML and relinks them to the newly loaded record through Load,
		/// before the base class finishes.
		/// </summary>
		protected override void AfterLoad()
		{
				// Refresh xml file
				OnDataRefresh();

				base.AfterLoad();
		}

		/// <summary>
		/// Links each mission in m_Missions to its save slot by ID, claiming a free slot for new
		/// IDs. It then marks the stored active missions and activates the current set's group. It
		/// must run after m_Missions is filled, which OnDataRefresh ensures by calling it last.
		/// </summary>
		public void Load()
		{
				// Set up data if nothing there from previous session
				if (GetSaveData() == null)
						m_SaveData = new cSaveDataMissions();
						
				// Load in data for each mission
				for (int i = 0; i < m_Missions.Count; i++)
				{
						// Find missions save data linked to these missions using the ID
						int ID = m_Missions[i].GetID();
						// If no slot can be found, because all 256 hold other IDs, the loop stops;
						// this mission and every later one stay unlinked.
						int saveDataIndex = GetSaveData().GetIndexFromID(ID);
						if (saveDataIndex == -1)
								break;

						// Writes the ID into a freshly claimed slot so that later lookups for the
						// same ID find this slot rather than the next free one.
						if (GetSaveData().m_MissionsData[saveDataIndex].m_iID == -1)
								GetSaveData().m_MissionsData[saveDataIndex].m_iID = ID;
						
						m_Missions[i].Load(ref GetSaveData().m_MissionsData[saveDataIndex]);
				}
				
				// Active missions from the save are marked first, then ActivateGroup fills any
				// remaining free positions from the current set. SetMissionActive only fills
				// positions that hold -1.
				RefreshActiveMissionsFromSaveData();

				ActivateGroup(GetSaveData().m_CurrentSet);
		}

		/// <summary>
		/// Decides whether downloaded save data replaces the local record. A higher set wins
		/// outright. With equal sets, the active positions are walked in order, and the first
		/// position whose completion or count differs decides. For example, with both copies on set
		/// 4 and position 0 holding slot 12 in each, a downloaded count of 5 against a local 3
		/// (both incomplete) replaces the local data, while 3 against 5 keeps the local data and
		/// stops the walk.
		/// </summary>
		protected override void AfterDatabaseDownloadGameData()
		{
				if (m_HasDownloadedSaveData)
				{
						bool bUseDownloadedMissionData = false;

						// First check if the downloaded data includes a later completed set than the existing data (clearly the better one to use!)
						int iDownloadedSaveSet = ((cSaveDataMissions)m_DownloadedSaveData).m_CurrentSet;
						int iLocalSaveSet = GetSaveData().m_CurrentSet;

						if (iDownloadedSaveSet > iLocalSaveSet)
						{
								// Use newer data!
								ReplaceSaveDataWithDownloadedData();
								bUseDownloadedMissionData = true;
						}
						else if (iLocalSaveSet > iDownloadedSaveSet)
						{
								// Use newer local data!
						}
						else if (iLocalSaveSet == iDownloadedSaveSet)
						{
								// Compare progress between matching missions in new and local data in the same set
								for (int i = 0; i < MAX_ACTIVE_MISSIONS; i++)
								{
										// These length checks end the walk once either copy has no
										// entry at position i.
										if (((cSaveDataMissions)m_DownloadedSaveData).m_pActiveMissionIndexs.Length <= i)
												break;

										if (GetSaveData().m_pActiveMissionIndexs.Length <= i)
												break;

										int iDownloadedMissionIndex = ((cSaveDataMissions)m_DownloadedSaveData).m_pActiveMissionIndexs[i];
										int iLocalMissionIndex = GetSaveData().m_pActiveMissionIndexs[i];
										// Only positions that hold the same slot in both copies
										// are compared; a mismatch moves on to the next position
										// without deciding anything.
										if(iDownloadedMissionIndex == iLocalMissionIndex)
										{
												// Range check against the 256-slot table before
												// indexing into either copy.
												if(iLocalMissionIndex != -1 && iLocalMissionIndex < 256)
												{
														// Tested same mission, check which copy has had more progress.
														cMissionSaveData newerSaveData = ((cSaveDataMissions)m_DownloadedSaveData).m_MissionsData[iDownloadedMissionIndex];
														cMissionSaveData localSaveData = GetSaveData().m_MissionsData[iLocalMissionIndex]; 

														// A missing slot in either copy ends the comparison
														// and keeps the local data.
														if (newerSaveData == null || localSaveData == null)
																break;
																
														bool newerComplete = newerSaveData.m_bComplete;
														bool localComplete = localSaveData.m_bComplete;
														// When completion differs, a downloaded completion
														// wins at once, while a local completion moves on to
														// the next position.
														if(newerComplete != localComplete)
														{
																if(newerComplete)
																{
																		// Use newer data!
																		ReplaceSaveDataWithDownloadedData();
																		bUseDownloadedMissionData = true;
																		break;
																}
																else if(localComplete)
																{
																		continue;
																}
														}
														else
														{															
																// If both copies are complete there is nothing to
																// choose, so the walk moves on; if both are
																// incomplete, the higher count decides.
																if (newerComplete && localComplete)
																{
																		continue;
																}
															
																int newerCount = newerSaveData.m_iCount;
																int localCount = localSaveData.m_iCount;
														
																if(newerCount == localCount)
																{
																		continue;
																}
																else if(newerCount > localCount)
																{
																		// Use newer data!
																		ReplaceSaveDataWithDownloadedData();
																		bUseDownloadedMissionData = true;
																		break;
																}
																else // newerCount < localCount
																{
																		// Keep local data
																		break;
																}
														}
												}
										}
								}
						}

						// After a replacement, Load relinks the missions to the new record. The
						// set number, taken as a float, then acts as a floor for the player's
						// score multiplier: set 5 against a multiplier of 3.0 raises the
						// multiplier to 5.
						if (bUseDownloadedMissionData)
						{
								Load();

								float fLocalDowloadedMissionMultiplier = GetSaveData().m_CurrentSet;
								float fLocalPlayerScoreMultiplier = cSaveDataComponent_Player.GetInstance().GetSaveData().GetScoreMultiplier(false);

								if(fLocalDowloadedMissionMultiplier > fLocalPlayerScoreMultiplier)
								{
									cSaveDataComponent_Player.GetInstance().GetSaveData().SetScoreMultiplier(GetSaveData().m_CurrentSet);
								}
						}

						// Clearing the flag means each download is merged only once.
						m_HasDownloadedSaveData = false;
				}

				// A stored record can come back without the active index array. In that case it is
				// recreated with every position empty so the loops over active positions can index
				// it.
				if (GetSaveData().m_pActiveMissionIndexs == null)
				{
						GetSaveData().m_pActiveMissionIndexs = new int[MAX_ACTIVE_MISSIONS];

						for (int i = 0; i < GetSaveData().m_pActiveMissionIndexs.Length; i++)
						{
								GetSaveData().m_pActiveMissionIndexs[i] = -1;
						}
				}
		}
		/// <summary>
		/// Action missions event
		/// </summary>
		/// <param name="MissionType">Mission type.</param>
		/// <param name="SetCount">Count to set.</param>
		/// <param name="additive">Whether the count is added.</param>
		public void OnEvent(cMissionTypes.eMissionEventTypes MissionType, int SetCount = -1, bool additive = false)
		{
				// Only checking active missions
				for (int i = 0; i < MAX_ACTIVE_MISSIONS; i++)
				{
						// Empty positions (-1) are skipped. Every other position forwards the
						// event to the mission at that index of m_Missions, with SetCount -1 and
						// additive false as the defaults.
						int index = GetSaveData().m_pActiveMissionIndexs[i];
						if (index == -1)
								continue;

						cMission mission = m_Missions[index];
						mission.OnEvent(MissionType, SetCount, additive);
				}
				
		}

		public void CheckMissionsWithStat(cMissionTypes.eMissionEventTypes MissionType, cStatsEnum.eIntStats stat)
		{
				// Only checking active missions
				for (int i = 0; i < MAX_ACTIVE_MISSIONS; i++)
				{
						// Same walk as OnEvent, but the stat is handed to CheckMissionFromStat of
						// each active mission.
						int index = GetSaveData().m_pActiveMissionIndexs[i];
						if (index == -1)
								continue;

						cMission mission = m_Missions[index];
						mission.CheckMissionFromStat(MissionType, stat);
				}
		}

		public void ResetMissionProgress(cMissionTypes.eMissionEventTypes MissionType)
		{ 
				for (int i = 0; i < MAX_ACTIVE_MISSIONS; i++)
				{
						// Only active missions for which IsEventType matches MissionType go
						// through ResetAlltimeStartWhenActivated; other active missions keep their
						// progress.
						int index = GetSaveData().m_pActiveMissionIndexs[i];
						if (index == -1)
								continue;

						cMission mission = m_Missions[index];
						if (mission.IsEventType(MissionType))
						{
								mission.ResetAlltimeStartWhenActivated();
						}
				}
		}

		/// <summary>
		/// Raises the end game event.
		/// </summary>
		public void OnEndGame()
		{
			// Every loaded mission gets OnEndGame, active or not, and then a single save covers
			// the whole end of game.
			for (int i = 0; i < m_Missions.Count; i++)
			{
					m_Missions[i].OnEndGame();
			}

			// Save the data
			cSaveDataManager.GetInstance().SaveGame();
		}

		/// <summary>
		/// Number of complete missions
		/// </summary>
		/// <returns>The complete missions.</returns>
		public int GetActiveMissionsComplete()
		{
				// Counts completed missions among the active positions, skipping empty ones, so
				// the result ranges from 0 to MAX_ACTIVE_MISSIONS.
				int iComplete = 0;

				for (int i = 0; i < MAX_ACTIVE_MISSIONS; i++)
				{
						int index = GetSaveData().m_pActiveMissionIndexs[i];

						if (index != -1 && m_Missions[index].IsComplete())
						{
								iComplete++;
						}
				}
				return iComplete;
		}

		/// <summary>
		/// Are all active missions complete?
		/// </summary>
		/// <returns></returns>
		public bool AllActiveMissionsComplete()
		{
				// Empty positions are ignored, so this returns true when no mission is active;
				// CollectCompletedSetMissions guards that case with GetActiveMissionCount.
				for (int i = 0; i < MAX_ACTIVE_MISSIONS; i++)
				{
						int index = GetSaveData().m_pActiveMissionIndexs[i];

						if (index != -1 && !m_Missions[index].IsComplete())
						{
								return false;
						}

				}
				return true;
		}

		/// <summary>
		/// Number of active missions
		/// </summary>
		/// <returns>The mission count.</returns>
		public int GetActiveMissionCount()
		{
				int iActiveCount = 0;
				for (int i = 0; i < MAX_ACTIVE_MISSIONS; i++)
				{
						if (GetSaveData().m_pActiveMissionIndexs[i] != -1)
						{
								iActiveCount++;
						}
				}
				return iActiveCount;
		}

		/// <summary>
		/// Mission is made active - will progress as events are actioned
		/// </summary>
		public void SetMissionActive(int ID, bool bActive)
		{
				// Does nothing when no record exists.
				if (GetSaveData() == null)
						return;

				// Stays -1 when activation finds no free position or deactivation finds no
				// position holding ID; in that case no mission is told.
				int index = -1;

				for (int i = 0; i < MAX_ACTIVE_MISSIONS; i++)
				{
						// Activation takes the first empty position and does not check whether ID
						// already sits in another position.
						if (bActive)
						{
								// Find a free
								if (GetSaveData().m_pActiveMissionIndexs[i] == -1)
								{
										GetSaveData().SetActiveMissionID(i, ID);

										index = GetSaveData().m_pActiveMissionIndexs[i];
										break;
								}
						}
						else
						{
								if (GetSaveData().GetActiveMissionID(i) == ID)
								{
										// The slot index is read before the position is cleared,
										// because SetActiveMissionID(i, -1) overwrites it.
										index = GetSaveData().m_pActiveMissionIndexs[i];
										GetSaveData().SetActiveMissionID(i, -1);
										break;
								}
						}
				}

				if (index != -1 && m_Missions[index] != null)
				{
						m_Missions[index].SetActive(bActive);
				}
		}

		/// <summary>
		/// Ensure that the active missions are initialised from the save data
		/// </summary>
		public void RefreshActiveMissionsFromSaveData()
		{
				int index = -1;

				for (int i = 0; i < MAX_ACTIVE_MISSIONS; i++)
				{
						index = GetSaveData().m_pActiveMissionIndexs[i];
						// This walk range-checks each stored index against m_Missions before use,
						// so indexes that point past the loaded list are skipped.
						if (index >= 0 && index < m_Missions.Count)
						{
								m_Missions[index].SetActive(true);
						}
				}
		}

		/// <summary>
		/// Activate all missions within passed in group
		/// </summary>
		public void ActivateGroup(int Group)
		{
				// Walks all missions in XML order. Each one in Group is placed into a free active
				// position and then has CheckIfComplete run. Once the free positions run out, the
				// remaining group members are not activated.
				if (m_Missions.Count > 0)
				{
						for (int i = 0; i < m_Missions.Count; i++)
						{
								if (m_Missions[i].GetGroup() == Group)
								{
										SetMissionActive(m_Missions[i].GetID(), true);
										m_Missions[i].CheckIfComplete();
								}
						}
				}
		}
		/// <summary>
		/// Activates the group for the set stored in the save record.
		/// </summary>
		public void ActivateGroup()
		{
				ActivateGroup(GetSaveData().m_CurrentSet);
		}

		public void CollectCompletedMissionsDelayed()
		{
				// Only raises the flag and notifies listeners; the actual collection waits for
				// Update.
				m_bCompletedMissions = true;
				OnMissionsChanged(); 
		}
		/// <summary>
		/// Check if all the active missions are complete, then move onto a new set.
		/// </summary>
		public void CollectCompletedSetMissions()
		{
				// Check that all the active missions are complete
				if (GetActiveMissionCount() > 0 && AllActiveMissionsComplete())
				{

						// Collect all rewards
						for (int i = 0; i < MAX_ACTIVE_MISSIONS; i++)
						{
								// Find missions that are complete and distribute rewards
								cMission mission = GetActiveMission(i);
								// Every active mission is complete at this point, so each
								// non-empty position pays its reward.
								if (mission != null && mission.IsComplete())
								{
										mission.CollectReward();
								}
						}

						// Increment mission set
						GetSaveData().m_CurrentSet++;

						// Increment score multiplier
						float currentMiltiplier = cSaveDataComponent_Player.GetInstance().GetSaveData().GetScoreMultiplier(false);
						// The multiplier grows by m_ScoreMultiplierIncrease for each completed
						// set: with the default of 1.0, 3.0 becomes 4.0. The popup then names set
						// m_CurrentSet - 1, the set just finished, because the count has already
						// moved on, and shows x4.
						cSaveDataComponent_Player.GetInstance().GetSaveData().SetScoreMultiplier(currentMiltiplier + m_ScoreMultiplierIncrease);

						// Spawn the Multiplier popup
						cNotificationManager.GetInstance().AddNewMissionSetCompletePopup("Mission Set " + (GetSaveData().m_CurrentSet - 1).ToString(), "Completed!", "x" + (currentMiltiplier + m_ScoreMultiplierIncrease).ToString());

						// Mission specific stats reset at the end of every mission set
						cGameManager.GetInstance().GadgetUsedStats();
						cGameManager.GetInstance().GemCollectedStats();
						cGameManager.GetInstance().SlidStats();
						cGameManager.GetInstance().JumpedStats();

						// Mission-period stats and distances are reset before the save, so the
						// stored data already belongs to the new set when it is written.
						cSaveDataComponent_Stats.GetInstance().ResetToDefault(cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS);
						cGameManager.GetInstance().ResetMissionDistances();

						// Save the data
						cSaveDataManager.GetInstance().SaveGame();

						// Now activate the missions in the new set
						GetInstance().ActivateGroup(GetSaveData().m_CurrentSet);
				}

				// Listeners are notified and the flag is cleared even when the set was not
				// complete.
				OnMissionsChanged(); 
				m_bCompletedMissions = false;
		}

		/// <summary>
		/// Retrieves the active missions - ensure no missions are null
		/// </summary>
		/// <param name="activeIndex">The active index.</param>
		public cMission GetActiveMission(int activeIndex)
		{
				if (GetSaveData() == null)
						return null;

				// activeIndex must be below the length of the active arrays; an empty position
				// gives null.
				int index = GetSaveData().m_pActiveMissionIndexs[activeIndex];
				if (index != -1)
				{
						return m_Missions[index];
				}

				return null;
		}


		/// <summary>
		/// Forces a mission to complete
		/// </summary>
		/// <param name="ID">Mission ID.</param>
		public void ForceCompleteMission(int ID, double price = 0d)
		{
				// Only an active mission can be forced. An inactive ID does nothing and skips the
				// save, and price is passed on to Complete unchanged.
				int index = GetSaveData().GetActiveIndexFromID(ID);
				if (index != -1)
				{
						// Complete the mission
						m_Missions[index].Complete(true, price);

						// Save the progress
						cSaveDataManager.GetInstance().SaveGame();
				}
		}

		/// <summary>
		/// Retrieves active mission from ID
		/// </summary>
		/// <returns>The mission from</returns>
		/// <param name="ID">Mission ID.</param>
		public cMission GetMissionFromID(int ID)
		{
				// Searches only the active positions, so an inactive mission's ID returns null.
				int index = GetSaveData().GetActiveIndexFromID(ID);
				if (index != -1)
				{
						return m_Missions[index];
				}
				return null;
		}

		public cMission GetRandomActiveMission()
		{

				// Collects the incomplete active missions and picks one uniformly. The integer
				// Random.Range excludes its upper bound, so with 2 candidates the pick is 0 or 1.
				// Returns null when none is active or all active missions are complete.
				List<cMission> uncompMissions = new List<cMission>();

				// Find any incomplete missions
				for (int i = 0; i < MAX_ACTIVE_MISSIONS; i++)
				{
						cMission mission = GetActiveMission(i);
						if (mission != null && !mission.IsComplete())
						{
								uncompMissions.Add(mission);
						}
				}
				
				if (uncompMissions.Count > 0)
				{
						int Size = uncompMissions.Count;
						int Random = UnityEngine.Random.Range(0, Size);
						return uncompMissions[Random];
				}
				return null;
		}

		public int GetTotalNumberOfMissions()
		{
				return m_Missions.Count;
		}

		public int GetTotalCompletedMissions()
		{
				// Counts completions across every loaded mission, not only the active ones.
				int count = 0;
				for (int i = 0; i < m_Missions.Count; i++)
				{
						if (m_Missions[i].IsComplete())
								count++;
				}
				return count;
		}

		public float GetPercentageOfActiveMissionsComplete()
		{
				int iCount = GetActiveMissionsComplete();
				// Divides by MAX_ACTIVE_MISSIONS, not by the number of positions in use. 2
				// complete out of 3 gives about 66.7, and 2 complete with only 2 active also gives
				// about 66.7.
				return (float)iCount / (float)MAX_ACTIVE_MISSIONS * 100f;
		}

		/// <summary>
		/// Check character purchase based missions
		/// </summary>
		public void CheckCharacterPurchaseMissions()
		{
				// Each check that passes sends a count of 1, not additive, to the active missions;
				// nothing is sent when a check fails.
				if (cCharacterManager.GetInstance().IsACharacterOwned())
						OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_UNLOCKED_A_CHARACTER, 1, false);

				if (cCharacterManager.GetInstance().AreAllMainCharactersOwned())
						OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_UNLOCK_ALL_CHARACTERS, 1, false);
		}

		/// <summary>
		/// Folds one gadget into four running flags. The two "A" flags can only be set to true and
		/// the two "All" flags can only be cleared, so across repeated calls they act as OR and
		/// AND. A non-empty current upgrade for firstItemInCat counts as upgraded, and
		/// lastItemInCat being fully upgraded counts as maxed.
		/// </summary>
		private void checkCurrentUpgrade(string firstItemInCat, string lastItemInCat, ref bool upgradedAGadget, ref bool upgradedAGadgetToMax, ref bool upgradedAllGadgets, ref bool upgradedAllGadgetsToMax)
		{
				// Check if any upgrades have been used
				string currentUpgrade = ElneRex.cFatStoreManager.GetInstance().GetVirtualGoodCurrentUpgrade(firstItemInCat);

				if (string.IsNullOrEmpty(currentUpgrade))
				{
						upgradedAllGadgets = false;
				}
				else
				{
						upgradedAGadget = true;
				}
				// Check if all upgrades are fully purchased
				if (ElneRex.cFatStoreManager.GetInstance().IsVirtualGoodFullyUpgraded(lastItemInCat))
				{
						upgradedAGadgetToMax = true;
				}
				else
				{
						upgradedAllGadgetsToMax = false;
				}
		}

		/// <summary>
		/// Check gadget based missions
		/// </summary>
		public void CheckGadgetMissions()
		{
				// The starting values make the repeated calls combine correctly: the any-flags
				// start false and the all-flags start true. For example, if only the jetpack has
				// an upgrade and nothing is maxed, upgradedAGadget ends true while the other three
				// flags end false.
				bool upgradedAGadget = false;
				bool upgradedAllGadgets = true;
				bool upgradedAGadgetToMax = false;
				bool upgradedAllGadgetsToMax = true;

				// Each gadget passes the same name as both its first and its last item.
				checkCurrentUpgrade("Upgrade_Jetpack", "Upgrade_Jetpack", ref upgradedAGadget, ref upgradedAGadgetToMax, ref upgradedAllGadgets, ref upgradedAllGadgetsToMax);
				checkCurrentUpgrade("Upgrade_Magnet", "Upgrade_Magnet", ref upgradedAGadget, ref upgradedAGadgetToMax, ref upgradedAllGadgets, ref upgradedAllGadgetsToMax);
				checkCurrentUpgrade("Upgrade_Slowmo", "Upgrade_Slowmo", ref upgradedAGadget, ref upgradedAGadgetToMax, ref upgradedAllGadgets, ref upgradedAllGadgetsToMax);
				checkCurrentUpgrade("Upgrade_Cloak", "Upgrade_Cloak", ref upgradedAGadget, ref upgradedAGadgetToMax, ref upgradedAllGadgets, ref upgradedAllGadgetsToMax);
				checkCurrentUpgrade("Upgrade_Multiplier_Gadget", "Upgrade_Multiplier_Gadget", ref upgradedAGadget, ref upgradedAGadgetToMax, ref upgradedAllGadgets, ref upgradedAllGadgetsToMax);

				// Upgrading any gadget advances an achievement but sends no mission event by
				// itself.
				if (upgradedAGadget)
				{
						cAchievementManager.GetInstance().SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_TECH_ENHANCEMENT, 1, true);
				}

				if (upgradedAllGadgets)
				{
						OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_UPGRADE_ALL_GADGETS, 1, false);
				}
				if (upgradedAGadgetToMax)
				{
						OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_MAX_UPGRADE_A_GADGET, 1, false);
						cAchievementManager.GetInstance().SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_FULLY_EQUIPPED, 1.0f, true);
				}
				// With everything maxed, the lesser events are sent too. UPGRADE_ALL_GADGETS and
				// MAX_UPGRADE_A_GADGET can therefore reach the missions twice in one call, once
				// from the earlier checks and once here.
				if (upgradedAllGadgetsToMax)
				{
						OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_MAX_UPGRADE_ALL_GADGETS, 1, false);
						OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_UPGRADE_A_GADGET, 1, false);
						OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_MAX_UPGRADE_A_GADGET , 1, false);
						OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_UPGRADE_ALL_GADGETS, 1, false);
				}
		}

		public void BeginMissionCheck()
		{
				// Calls UpdateMissions at once and then every half second until EndMissionCheck.
				InvokeRepeating("UpdateMissions", 0.0f, 0.5f);
		}

		public void EndMissionCheck()
		{
				// CancelInvoke with no arguments stops every pending Invoke on this component, not
				// only UpdateMissions.
				CancelInvoke();
		}

		public void TellMissionsFinished()
		{
				//Just tell that all the missions have closed this game
				for (int i = 0; i < m_Missions.Count; i++)
				{
						// Clears m_bStartedMidGame on every loaded mission, active or not.
						m_Missions[i].m_bStartedMidGame = false;
				}
		}

		public void UpdateMissions()
		{
				// Each call below pairs a mission event type with the int stat that measures it
				// and walks the active positions, so only active missions of a matching type can
				// react.
				cSaveDataComponent_Stats statsComponent = cSaveDataComponent_Stats.GetInstance();

				// Points
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_POINTS, cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED);

				//Distance
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE, cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN);
				// Area and restriction distances each have their own stat and are checked
				// alongside the overall distance.
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_JUNGLE, cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_JUNGLE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_BASE, cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_BASE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_TOWN, cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_TOWN);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_SNOW, cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_SNOW);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_NO_GADGETS, cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GADGETS);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_NO_GEMS, cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GEMS);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_NO_JUMPING, cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_JUMPING);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_NO_SLIDING, cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_SLIDING);
				//Gems				
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS, cStatsEnum.eIntStats.INTSTAT_GEMS_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_WITH_MAGNET, cStatsEnum.eIntStats.INTSTAT_GEMS_WITH_MAGNET);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_JUNGLE, cStatsEnum.eIntStats.INTSTAT_GEMS_JUNGLE_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_BASE, cStatsEnum.eIntStats.INTSTAT_GEMS_BASE_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_TOWN, cStatsEnum.eIntStats.INTSTAT_GEMS_TOWN_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_SNOW, cStatsEnum.eIntStats.INTSTAT_GEMS_SNOW_COLLECTED);
				//White Gems
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_WHITE, cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_WHITE_JUNGLE, cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_JUNGLE_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_WHITE_BASE, cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_BASE_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_WHITE_TOWN, cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_TOWN_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_WHITE_SNOW, cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_SNOW_COLLECTED);
				//Blue Gems
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_BLUE, cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_BLUE_JUNGLE, cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_JUNGLE_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_BLUE_BASE, cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_BASE_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_BLUE_TOWN, cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_TOWN_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_BLUE_SNOW, cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_SNOW_COLLECTED);
				//Red Gems
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_RED, cStatsEnum.eIntStats.INTSTAT_GEMS_RED_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_RED_JUNGLE, cStatsEnum.eIntStats.INTSTAT_GEMS_RED_JUNGLE_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_RED_BASE, cStatsEnum.eIntStats.INTSTAT_GEMS_RED_BASE_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_RED_TOWN, cStatsEnum.eIntStats.INTSTAT_GEMS_RED_TOWN_COLLECTED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_GEMS_RED_SNOW, cStatsEnum.eIntStats.INTSTAT_GEMS_RED_SNOW_COLLECTED);
				//Gadgets				
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_CONTINUE_GAME, cStatsEnum.eIntStats.INTSTAT_CONTINUES_USED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_BOOST_JETPACK, cStatsEnum.eIntStats.INTSTAT_BOOST_JETPACKS_USED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_BOOST_MAGNET, cStatsEnum.eIntStats.INTSTAT_BOOST_MAGNET_USED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_BOOST_SLOMO, cStatsEnum.eIntStats.INTSTAT_BOOST_SLOMO_USED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_BOOST_CLOAK, cStatsEnum.eIntStats.INTSTAT_BOOST_CLOAK_USED);
				//Weapons				
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SHOOT, cStatsEnum.eIntStats.INTSTAT_SHOTS_FIRED);
				//Airdrops				
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_AIRDROP, cStatsEnum.eIntStats.INTSTAT_AIRDROPS_USED);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_AIRDROP_JUNGLE, cStatsEnum.eIntStats.INTSTAT_AIRDROPS_JUNGLE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_AIRDROP_TOWN, cStatsEnum.eIntStats.INTSTAT_AIRDROPS_TOWN);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_AIRDROP_SNOW, cStatsEnum.eIntStats.INTSTAT_AIRDROPS_SNOW);
				//Areas				
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_START_FROM_JUNGLE, cStatsEnum.eIntStats.INTSTAT_STARTING_AREA_JUNGLE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_START_FROM_TOWN, cStatsEnum.eIntStats.INTSTAT_STARTING_AREA_TOWN);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_START_FROM_SNOW, cStatsEnum.eIntStats.INTSTAT_STARTING_AREA_SNOW);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_COMPLETE_AREA_JUNGLE, cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_JUNGLE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_COMPLETE_AREA_BASE, cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_BASE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_COMPLETE_AREA_TOWN, cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_TOWN);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_COMPLETE_AREA_SNOW, cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_SNOW);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_BASES_DESTROYED, cStatsEnum.eIntStats.INTSTAT_BASES_DESTROYED);
				//Jumps
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_JUMP, cStatsEnum.eIntStats.INTSTAT_JUMP);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_JUMP_LEFT_LANE, cStatsEnum.eIntStats.INTSTAT_JUMP_LEFT_LANE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_JUMP_MIDDLE_LANE, cStatsEnum.eIntStats.INTSTAT_JUMP_MIDDLE_LANE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_JUMP_RIGHT_LANE, cStatsEnum.eIntStats.INTSTAT_JUMP_RIGHT_LANE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_JUMP_JUNGLE_BARRELS, cStatsEnum.eIntStats.INTSTAT_JUMP_JUNGLE_BARRELS);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_JUMP_JUNGLE_WOODEN_BARRIERS, cStatsEnum.eIntStats.INTSTAT_JUMP_JUNGLE_WOODEN_BARRIERS);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_JUMP_BASE_LASERS, cStatsEnum.eIntStats.INTSTAT_JUMP_BASE_LASERS);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_JUMP_BASE_DANGER_BARRIERS, cStatsEnum.eIntStats.INTSTAT_JUMP_BASE_DANGER_BARRIERS);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_JUMP_TOWN_ROADBLOCKS, cStatsEnum.eIntStats.INTSTAT_JUMP_TOWN_ROADBLOCKS);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_JUMP_TOWN_METAL_BARRIERS, cStatsEnum.eIntStats.INTSTAT_JUMP_TOWN_METAL_BARRIERS);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_JUMP_SNOW_FENCES, cStatsEnum.eIntStats.INTSTAT_JUMP_SNOW_FENCES);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_JUMP_SNOW_DANGER_BARRIERS, cStatsEnum.eIntStats.INTSTAT_JUMP_SNOW_DANGER_BARRIERS);
				//Slides
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SLIDE, cStatsEnum.eIntStats.INTSTAT_SLIDE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SLIDE_LEFT_LANE, cStatsEnum.eIntStats.INTSTAT_SLIDE_LEFT_LANE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SLIDE_MIDDLE_LANE, cStatsEnum.eIntStats.INTSTAT_SLIDE_MIDDLE_LANE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SLIDE_RIGHT_LANE, cStatsEnum.eIntStats.INTSTAT_SLIDE_RIGHT_LANE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SLIDE_TIME, cStatsEnum.eIntStats.INTSTAT_HIGH_TIME_SLIDING);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SLIDE_JUNGLE_TREES, cStatsEnum.eIntStats.INTSTAT_SLIDE_JUNGLE_TREES);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SLIDE_JUNGLE_WOODEN_BARRIER, cStatsEnum.eIntStats.INTSTAT_SLIDE_JUNGLE_WOODEN_BARRIER);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SLIDE_BASE_DOORS, cStatsEnum.eIntStats.INTSTAT_SLIDE_BASE_DOORS);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SLIDE_BASE_DANGER_BARRIERS, cStatsEnum.eIntStats.INTSTAT_SLIDE_BASE_DANGER_BARRIERS);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SLIDE_TOWN_TRUCKS, cStatsEnum.eIntStats.INTSTAT_SLIDE_TOWN_TRUCKS);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SLIDE_TOWN_METAL_BARRIERS, cStatsEnum.eIntStats.INTSTAT_SLIDE_TOWN_METAL_BARRIERS);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SLIDE_SNOW_CABLECAR, cStatsEnum.eIntStats.INTSTAT_SLIDE_SNOW_CABLECAR);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SLIDE_SNOW_DANGER_BARRIERS, cStatsEnum.eIntStats.INTSTAT_SLIDE_SNOW_DANGER_BARRIERS);
				//Dodges
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DODGE_BASE_LAVA_PILLARS, cStatsEnum.eIntStats.INTSTAT_DODGE_BASE_LAVA_PILLARS);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DODGE_BASE_FALLING_ROCKS, cStatsEnum.eIntStats.INTSTAT_DODGE_BASE_FALLING_ROCKS);
				
				//Targets
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_AGENT_DASH, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_AGENT_DASH);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_DR_QUANTUM_FINGER, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_DR_QUANTUM_FINGER);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_GOODTUG, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_GOODTUG_CATSUIT, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_CATSUIT);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_GOODTUG_FLYING, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_FLYING);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_GOODTUG_GROOVY, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_GROOVY);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_GOODTUG_SWIMSUIT, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_SWIMSUIT);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_GROOVY_DASH, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GROOVY_DASH);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_TACTICALTURTLENECK_DASH, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_TACTICALTURTLENECK_DASH);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_TUXEDO_DASH, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_TUXEDO_DASH);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_VISCOUNT_VOODOO, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_VISCOUNT_VOODOO);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_BOBAJOB, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_BOBAJOB);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_DASH_JR, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_DASH_JR);				
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_JAWBONE, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_JAWBONE);				
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_RILEY, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_RILEY);				
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_USE_CHARACTER_THE_QUEEN, cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_THE_QUEEN);
				//Smash				
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SMASH_CRATES, cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED);
				// Crate smashing per area follows the overall count; these are the last checks in
				// each poll.
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SMASH_CRATES_JUNGLE, cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_JUNGLE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SMASH_CRATES_BASE, cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_BASE);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SMASH_CRATES_TOWN, cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_TOWN);
				CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SMASH_CRATES_SNOW, cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_SNOW);

		}
}
