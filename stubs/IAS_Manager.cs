// Stand-in for the cross-promotion ad banners' manager, an ad service that is not rebuilt here.
using UnityEngine;

public class IAS_Manager
{
	public static IAS_Manager Instance = new IAS_Manager();
	public int resets;

	public void ResetBackscreenBanners() => Debug.Log($"IAS: back-screen banners reset ({++resets})");
}
