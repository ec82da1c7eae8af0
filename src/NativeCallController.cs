/*
 * Declares enums for platform, app, notification and UI options, and a component that passes URL
 * opening to a native function linked into the app under "__Internal".
 */
using UnityEngine;
using System.Runtime.InteropServices;

public enum UIInterfaceOrientation 
{ 
	Portrait = 1, 
	PortraitUpsideDown = 2, 
	LandscapeLeft = 4, 
	LandscapeRight = 3 
}; 

public enum PlatformType
{
    IPhone = 0,
	IPad,
	IUniversal,
	GooglePlay,
	AmazonKindle
}


public enum AppType
{
	Free = 0,
	Paid
};

/// <summary>
/// The values are bit flags, so they combine: Badge | Alert is 1 + 4 = 5.
/// </summary>
public enum P31RemoteNotificationType
{	
	None = 0,
	Badge = 1 << 0,
	Sound = 1 << 1,
	Alert = 1 << 2
};

public enum TTSQueueMode{
	Flush,
	Add
};

public enum LanguageSetting
{
	English,
};

public enum PhotoPromptType
{
	Camera,
	Album,
	CameraAndAlbum
};
public enum FlurryAdPlacement
{
    BannerBottom,
    BannerTop,
    FullScreen
};

public class NativeCallController : MonoBehaviour {

	static private NativeCallController _Instance;
	
	//Native Function calls --> unity calls: Use 'extern'

		[DllImport ("__Internal")]
		public static extern string OpenURL(string url);
		
		/// <summary>
		/// Gives instance access to the static extern; its string result is dropped.
		/// </summary>
		public void openURL(string url)
		{
			OpenURL( url );
		}


	void Awake()
	{
		_Instance = this;
		
	}
	
	
	/// <summary>
	/// Each Awake overwrites _Instance, so this returns the last component woken, or null before
	/// any.
	/// </summary>
	static public NativeCallController GetInstance()
	{
		return _Instance;
	}
	
}
