using UnityEngine;
using System.Collections.Generic;
using System.IO;

public static class PhoneInfo
{
	public static bool IsEnableNetwork
	{
		get
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}
	}

	#region Privacy Agreement
	public static bool IsKRAgreementAccepted
	{
		get
		{
			return File.Exists(GetSavePath("KRAgrAccepted"));
		}

		set
		{
			if(value)
				File.WriteAllText(GetSavePath("KRAgrAccepted"), string.Empty);
		}
	}
	#endregion

	#region OptionData
	public static OptionData OptionData
	{
		get
		{
			var ret = new OptionData();

			if(File.Exists(GetSavePath("Config")))
			{
				var str_array = File.ReadAllLines(GetSavePath("Config"));

				ret.BGM = int.Parse(str_array[0]);
				ret.SFX = int.Parse(str_array[1]);
				ret.Frame = int.Parse(str_array[2]);
				ret.PreventSleep = bool.Parse(str_array[3]);
				ret.PushNotice = bool.Parse(str_array[4]);
				ret.DidRating = bool.Parse(str_array[5]);
				//New OPtionData
				try
				{
					ret.AllowHaptic = bool.Parse(str_array[6]);
				}
				catch
				{
					ret.AllowHaptic = true;
				}
			}
			else
			{
				SetCurrentConfigData();

				ret.BGM = UserProperty.BGM;
				ret.SFX = UserProperty.SFX;
				ret.Frame = UserProperty.Frame;
				ret.PreventSleep = UserProperty.PreventSleep;
				ret.PushNotice = UserProperty.PushNotice;
				ret.DidRating = UserProperty.DidRating;
				ret.AllowHaptic = UserProperty.AllowHaptic;
			}

			return ret;
		}
	}
	#endregion

	#region EU Agreement
	public static bool IsEUAgreementAccepted
	{
		get
		{
			return File.Exists(GetSavePath("EUAgrAccepted"));
		}

		set
		{
			if(value)
			{
				File.WriteAllText(GetSavePath("EUAgrAccepted"), string.Empty);
			}
			else
			{
				if(File.Exists(GetSavePath("EUAgrAccepted")))
					File.Delete(GetSavePath("EUAgrAccepted"));
			}
		}
	}
	#endregion

	#region Language Methods
	public static eLang Language
	{
		get
		{
			return GetLanguage();
		}
		set
		{
			language = value;
			SetLanguage(value);
		}
	}
	#endregion

	#region Screen Info
	public static float ScreenRatio;
	public static eScreenType ScreenType;
	public static float ScreenMatchValue = 0;

	public static void InitializeScreenInfo()
	{
		float screen_ratio_16_9 = 9.0f / 16.0f;
		float screen_ratio_10_16 = 10.0f / 16.0f;
		float screen_ratio_18_9 = 9.0f / 18.0f;

		float screen_width = Screen.width;
		float screen_height = Screen.height;

		ScreenRatio = screen_width / screen_height;

		ScreenMatchValue = 0f;
		ScreenType = eScreenType.Wide16_9;

		// 3:4
		if(ScreenRatio > screen_ratio_10_16 + 0.01f)
		{
			ScreenMatchValue = 0.86f;
			ScreenType = eScreenType.Wide3_4;
		}
		// 16:10
		else if(ScreenRatio > screen_ratio_16_9 + 0.01f)
		{
			ScreenMatchValue = 0.6f;
			ScreenType = eScreenType.Wide16_10;
		}
		// 16:9
		else if(ScreenRatio > screen_ratio_18_9 + 0.01f)
		{
			ScreenMatchValue = 0.4f;
			ScreenType = eScreenType.Wide16_9;
		}
		// 18:9
		else
		{
			ScreenMatchValue = 0f;
			ScreenType = eScreenType.Wide18_9;
	    }
	}
	#endregion

	#region EU Check Methods
	private static bool isBelongToEU = false;

	public static void ForceSetToEUCountry()
	{
		isBelongToEU = true;
	}

	public static bool IsEUCountry()
	{
		return false;
	}
	#endregion

	#region Device Information
	public static string UserID
	{
		get
		{
			return "UserID";
		}
	}
	public static int OSAPI
	{
		get
		{
			var result = 99;

#if UNITY_ANDROID && !UNITY_EDITOR
			var version_class = new AndroidJavaClass("android.os.Build$VERSION");
			result = version_class.GetStatic<int>("SDK_INT");
			version_class.Dispose();
#endif

			return result;
		}
	}
	public static string Model
	{
		get
		{
			var result = string.Empty;

#if UNITY_ANDROID && !UNITY_EDITOR
			var device_class = new AndroidJavaClass("android.os.Build");
			result = device_class.GetStatic<string>("MODEL");
			device_class.Dispose();
#endif

			return result;
		}
	}
	#endregion

	#region Screen Information
	private enum ScreenInfoT
	{
		DPI,
		Density,
		DensityDPI,
		Height,
		Width,
		ScaledDensity,
		PhySize
	}
	static Dictionary<ScreenInfoT, float> screenInfoDic = new Dictionary<ScreenInfoT, float>();

	public static float DPI
	{
		get
		{
			if(screenInfoDic.ContainsKey(ScreenInfoT.DPI))
			{
				return screenInfoDic[ScreenInfoT.DPI];
			}
			else
			{
				generateScreenInfo();
				return screenInfoDic[ScreenInfoT.DPI];
			}
		}
	}
	public static float Density
	{
		get
		{
			if(screenInfoDic.ContainsKey(ScreenInfoT.Density))
			{
				return screenInfoDic[ScreenInfoT.Density];
			}
			else
			{
				generateScreenInfo();
				return screenInfoDic[ScreenInfoT.Density];
			}
		}
	}
	public static float DensityDPI
	{
		get
		{
			if(screenInfoDic.ContainsKey(ScreenInfoT.DensityDPI))
			{
				return screenInfoDic[ScreenInfoT.DensityDPI];
			}
			else
			{
				generateScreenInfo();
				return screenInfoDic[ScreenInfoT.DensityDPI];
			}
		}
	}
	public static float ScreenHeight
	{
		get
		{
			if(screenInfoDic.ContainsKey(ScreenInfoT.Height))
			{
				return screenInfoDic[ScreenInfoT.Height];
			}
			else
			{
				generateScreenInfo();
				return screenInfoDic[ScreenInfoT.Height];
			}
		}
	}
	public static float ScreenWidth
	{
		get
		{
			if(screenInfoDic.ContainsKey(ScreenInfoT.Width))
			{
				return screenInfoDic[ScreenInfoT.Width];
			}
			else
			{
				generateScreenInfo();
				return screenInfoDic[ScreenInfoT.Width];
			}
		}
	}
	public static float ScaledDensity
	{
		get
		{
			if(screenInfoDic.ContainsKey(ScreenInfoT.ScaledDensity))
			{
				return screenInfoDic[ScreenInfoT.ScaledDensity];
			}
			else
			{
				generateScreenInfo();
				return screenInfoDic[ScreenInfoT.ScaledDensity];
			}
		}
	}
	public static float PhySize
	{
		get
		{
			if(screenInfoDic.ContainsKey(ScreenInfoT.PhySize))
			{
				return screenInfoDic[ScreenInfoT.PhySize];
			}
			else
			{
				generateScreenInfo();
				return screenInfoDic[ScreenInfoT.PhySize];
			}
		}
	}

	private static void generateScreenInfo()
	{
#if UNITY_ANDROID && !UNITY_EDITOR
		var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject dMetric = new AndroidJavaObject("android.util.DisplayMetrics");
		activity.Call<AndroidJavaObject>("getWindowManager").Call<AndroidJavaObject>("getDefaultDisplay").Call("getMetrics", dMetric);

		var xdpi = dMetric.Get<float>("xdpi");
		var ydpi= dMetric.Get<float>("ydpi");

		screenInfoDic.Add(ScreenInfoT.DPI, (xdpi + ydpi) * 0.5f);
		screenInfoDic.Add(ScreenInfoT.Density, dMetric.Get<float>("density"));
		screenInfoDic.Add(ScreenInfoT.DensityDPI, dMetric.Get<int>("densityDpi"));
		screenInfoDic.Add(ScreenInfoT.Height, dMetric.Get<int>("heightPixels"));
		screenInfoDic.Add(ScreenInfoT.Width, dMetric.Get<int>("widthPixels"));
		screenInfoDic.Add(ScreenInfoT.ScaledDensity, dMetric.Get<float>("scaledDensity"));

		activity.Dispose();
		player.Dispose();
#else
		var dpi = Screen.dpi;

		screenInfoDic.Add(ScreenInfoT.DPI, dpi);
		screenInfoDic.Add(ScreenInfoT.Density, dpi / 160f);
		screenInfoDic.Add(ScreenInfoT.DensityDPI, dpi);
		screenInfoDic.Add(ScreenInfoT.Height, Screen.height);
		screenInfoDic.Add(ScreenInfoT.Width, Screen.width);
		screenInfoDic.Add(ScreenInfoT.ScaledDensity, dpi / 160f);
#endif

		screenInfoDic.Add(ScreenInfoT.PhySize, screenInfoDic[ScreenInfoT.Height] / screenInfoDic[ScreenInfoT.DensityDPI]);
	}
	#endregion

	#region Save Methods
	public static void SetCurrentConfigData()
	{
		var str_array = new string[]
		{
			UserProperty.BGM.ToString(),
			UserProperty.SFX.ToString(),
			UserProperty.Frame.ToString(),
			UserProperty.PreventSleep.ToString(),
			UserProperty.PushNotice.ToString(),
			UserProperty.DidRating.ToString(),
			UserProperty.AllowHaptic.ToString()
		};

		File.WriteAllLines(GetSavePath("Config"), str_array);
	}

	public static string GetSavePath(string filename)
	{
		string fileFullName = string.Format("{0}.data", filename);

		return Path.Combine(Application.persistentDataPath, fileFullName);
	}

	public static string GetEmergencyBackupSavePath()
	{
		var root_path = Path.Combine(Application.persistentDataPath, "Backups");

		if(Directory.Exists(root_path) == false)
		{
			for(var i = 0; i < 10; ++i)
			{
				var path = Path.Combine(root_path, i.ToString());
				Directory.CreateDirectory(path);
			}
		}

		var now = System.DateTime.Now;
		var filename =
			now.Year +
			now.Month.ToString("00") +
			now.Day.ToString("00") +
			now.Hour.ToString("00") +
			now.Minute.ToString("00") +
			now.Second.ToString("00") +
			".data";

		return Path.Combine(root_path, filename);
	}

	public static string GetBackupSavePath(int slot)
	{
		var root_path = Path.Combine(Application.persistentDataPath, "Backups");

		if(Directory.Exists(root_path) == false)
		{
			for(var i = 0; i < 10; ++i)
			{
				var path = Path.Combine(root_path, i.ToString());
				Directory.CreateDirectory(path);
			}
		}

		return Path.Combine(root_path, slot.ToString());
	}
	#endregion

	#region Local Methods
	static eLang language = eLang.Unknown;

	public static void SetLanguage(eLang _lang)
	{
		File.WriteAllText(GetSavePath("Language"), _lang.ToString());
	}

	public static eLang GetLanguage()
	{
		if(language == eLang.Unknown)
		{
			// 회차별 언어 설정이 있다면 해당 언어로 세팅
			if(File.Exists(GetSavePath("Language")))
			{
				var language_str = File.ReadAllText(GetSavePath("Language"));

				foreach(eLang _lang in App.Instance.LanguageWord.Keys)
				{
					if(_lang == eLang.Unknown)
						continue;

					if(_lang.ToString() == language_str)
					{
						language = _lang;
						return language;
					}
				}
			}

			// 없다면 기기 언어로 세팅
			var lang = Application.systemLanguage;

			if(lang == SystemLanguage.Korean)				language = eLang.KR;
			else if(lang == SystemLanguage.English)			language = eLang.EN;
			else if(lang == SystemLanguage.Japanese)		language = eLang.JP;
			else if(lang == SystemLanguage.ChineseTraditional)	language = eLang.ZhHant;
			else if(lang == SystemLanguage.ChineseSimplified || lang == SystemLanguage.Chinese) 	language = eLang.ZhHans;
			else if(lang == SystemLanguage.German)			language = eLang.DE;
			else if(lang == SystemLanguage.French)			language = eLang.FR;
			else if(lang == SystemLanguage.Spanish)			language = eLang.ES;
			else if(lang == SystemLanguage.Portuguese)		language = eLang.PT;
			else if(lang == SystemLanguage.Russian)			language = eLang.RU;
			else											language = eLang.EN;

			SetLanguage(language);
			return language;
		}
		else
		{
			return language;
		}
	}
	#endregion

	#region UID
	private static string uid;
	public static string UID
	{
		get
		{
			if(string.IsNullOrEmpty(uid))
			{
				uid = GetUID();
			}

			return uid;
		}
	}

	public static string GetUID()
	{
		string ret = null;

		using(var actClass	= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			var actObject = actClass.GetStatic<AndroidJavaObject>("currentActivity");
			var contentResolver = actObject.Call<AndroidJavaObject>("getContentResolver");

			using(var secureClass = new AndroidJavaClass("android.provider.Settings$Secure"))
			{
				ret = secureClass.CallStatic<string>("getString",
					contentResolver, "android_id");
			}
		}

		return ret;
	}
	#endregion


	public static bool IsInDeveloperZone()
	{
		bool result = false;

		string ssid = string.Empty;

		if(Application.platform == RuntimePlatform.Android)
		{
			ssid = getAndroidSSID();
			if(string.Compare(ssid, "\"studio-wifi-a\"") == 0 ||
			   string.Compare(ssid, "\"studio-wifi-b\"") == 0)
			{
				result = true;
			}
		}
		return result;
	}

	// android
	private static string getAndroidSSID()
	{
		string result = "N/A";

		using(var actClass	= new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			var actObject = actClass.GetStatic<AndroidJavaObject>("currentActivity");
			result = actObject
				.Call<AndroidJavaObject>("getSystemService", "wifi")
				.Call<AndroidJavaObject>("getConnectionInfo")
				.Call<string>("getSSID");
		}

		return result;
	}
}
