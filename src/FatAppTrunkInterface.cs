using System.Runtime.InteropServices;

public class FatAppTrunkInterface
{
#if UNITY_IPHONE && !UNITY_EDITOR
    [DllImport("__Internal")]
    public static extern			void FatAppTrunk_Init(string googlePlayClientID, string appTrunkKey);
	
    [DllImport("__Internal")]
    public static extern string 	FatAppTrunk_Serialise();

    [DllImport("__Internal")]
    public static extern			void FatAppTrunk_Deserialise(string data);

    [DllImport("__Internal")]
    public static extern			void FatAppTrunk_Update();

    [DllImport("__Internal")]
    public static extern			void FatAppTrunk_MarkAllAsSeen();
#endif
}
