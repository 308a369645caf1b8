using UnityEngine;

public static class BuildInfo
{
	public static bool IsLoaded = false;

	public static int BundleVersion = -1;
	public static string DisplayVersion;
	public static int PatchCount;

	public static void Initiaize()
	{
		var ta  = Assets.GetBuildInfo();

		// Without the asset, the defaults remain: BundleVersion -1 and IsLoaded false.
		if(ta == null)
		{
			return;
		}

		var info = ta.text.Split('\n');


		BundleVersion = int.Parse(info[3]);
		DisplayVersion = info[4];
		PatchCount = int.Parse(info[5]);

		IsLoaded = true;
	}
}
