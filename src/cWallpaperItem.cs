/*
 * Store item for a wallpaper. ShowPreview loads it into the shared preview. Buying it, or pressing
 * buy when already owned, loads the texture from Resources and saves it to the camera roll, and
 * Update unloads it a frame later.
 */
using UnityEngine;

public class cWallpaperItem : cStoreItem
{
	public string m_PathToWallPaperAsset;

	bool m_bQueuedForCleanup;
	Texture2D m_Wallpaper;

	void Start()
	{
		// The preview starts hidden until a wallpaper is previewed.
		if(cWallpaperPreview.GetInstance() != null)
		{
			cWallpaperPreview.GetInstance().SetPreviewObjectActive(false);
		}
	}

	void Update()
	{
		if(m_bQueuedForCleanup && m_Wallpaper != null)
		{
			m_bQueuedForCleanup = false;
			Resources.UnloadAsset(m_Wallpaper);
			m_Wallpaper = null;
			// Also releases any other assets no longer referenced.
			Resources.UnloadUnusedAssets();
		}
	}

	public void ShowPreview()
	{
		if(cWallpaperPreview.GetInstance() != null && m_PathToWallPaperAsset.Length > 0)
		{
			cWallpaperPreview.GetInstance().SetPreviewObjectActive(true);
			cWallpaperPreview.GetInstance().LoadAndDisplayImage(m_PathToWallPaperAsset);
		}

		cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS);
	}

	public override void PurchaseItem ()
	{
		if(m_AlreadyOwnLifetimePurchase)
		{
			SaveTextureToCameraRoll();
		}else{
			base.PurchaseItem();
		}
	}

	void SaveTextureToCameraRoll()
	{
		m_Wallpaper = Resources.Load<Texture2D>(m_PathToWallPaperAsset);
		if(m_Wallpaper != null)
		{
			FatApp.GetInstance().SaveTextureToCameraRoll(m_Wallpaper);

			//You can only free an asset after 1 LateUpdate, so we tell update to unload next frame
			m_bQueuedForCleanup = true;
		}		
	}

	public override void OnPurchaseSuccess ()
	{
		base.OnPurchaseSuccess();
		SaveTextureToCameraRoll();

		//needed to increment the goodie count
		cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_PURCHASE_GOODIE, 1);
		// The stat is incremented first so the mission check sees the new count.
		cMissionManager.GetInstance().CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_PURCHASE_GOODIE, cStatsEnum.eIntStats.INTSTAT_PURCHASE_GOODIE);
	}
}
