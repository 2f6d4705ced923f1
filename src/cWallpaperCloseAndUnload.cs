/*
 * Button handler that unloads the previewed wallpaper and hides the preview.
 */
using UnityEngine;

public class cWallpaperCloseAndUnload : MonoBehaviour
{
	public void CloseAndUnload()
	{
		cWallpaperPreview.GetInstance().UnloadAndClose();
	}
}
