/*
 * Picks a random sky, cloud and weather look whenever the battle's time of day changes. It turns
 * on only the chosen sprite and particle objects and tints the chosen particles by blending their
 * original start colours toward the scene's ambient light. Start builds the lookup tables from the
 * inspector fields, records those colours, subscribes to the time broadcaster and applies the
 * current time once. OnDestroy calls the chained cancel delegates.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeatherMixer : MonoBehaviour
{
    /// <summary>
    /// One lens flare: with AlwaysOn it stays visible, and otherwise it shows only while the stage
    /// time equals ActiveTime.
    /// </summary>
    [System.Serializable]
    public class FlareInfo
    {
        public FlareState Condition;
        public TimeColorChanger.eDayTime ActiveTime;
        public LensFlare Sun;
    }

    /// <summary>
    /// FX and every particle system beneath it, itself included, are switched and tinted together.
    /// The three breed values are the blend weights for each time of day, and Color.Lerp clamps
    /// them to 0..1.
    /// </summary>
    [System.Serializable]
    public class WeatherInfo
    {
        public ParticleSystem FX;

        [Header("기상 효과가 새벽 주변광 영향을 얼마나 받는가? (0 ~ 1)")]
        public float DaybreakBreed;
        [Header("기상 효과가 낮 주변광 영향을 얼마나 받는가? (0 ~ 1)")]
        public float NoonTimeBreed;
        [Header("기상 효과가 저녁 주변광 영향을 얼마나 받는가? (0 ~ 1)")]
        public float DuskBreed;
    }

    /// <summary>
    /// FoulA and FoulB have the values 1 and 2 here and in Cloud, and SetRefreshEnvironment casts
    /// one to the other on that basis.
    /// </summary>
    public enum Weather
    {
        Clear = 0, FoulA, FoulB, C, D, E, F
    }

    public enum Cloud
    {
        NoCloud = 0, FoulA, FoulB, C, D
    }

    public enum Sky
    {
        A = 0, B, C
    }

    public enum FlareState
    {
        DependStageTime, AlwaysOn
    }

    [Header("태양 효과 및 플레어 발동 조건 설정. 렌즈 플레어")]
    public List<FlareInfo> SunInfo;

    [Space(10), Header("하늘 상태")]
    public SpriteRenderer SkyA;
    public SpriteRenderer SkyB;
    public SpriteRenderer SkyC;

    [Space(10), Header("구름 상태. 파티클")]
    public ParticleSystem CloudyFoulA;
    public ParticleSystem CloudyFoulB;
    public ParticleSystem CloudyC;
    public ParticleSystem CloudyD;

    [Space(10), Header("기상 상태(먼지, 비, 눈). A,B 는 구름 A,B 와 각각 짝을 이룸. 파티클")]
    public WeatherInfo WeatherFoulA;
    public WeatherInfo WeatherFoulB;
    public WeatherInfo WeatherC;
    public WeatherInfo WeatherD;
    public WeatherInfo WeatherE;
    public WeatherInfo WeatherF;

    [Header("구름 색상이 주변광 영향을 얼마나 받는가? (0 ~ 1)")]
    public float CloudAmbientColorBreed = 0.75f;

    public Sky StateSky { get; set; }
    public Cloud StateCloud { get; set; }
    public Weather StateWeather { get; set; }

    /// <summary>
    /// Clear and NoCloud map to null, so they count in the dictionary sizes used for the random
    /// picks while having nothing to show.
    /// </summary>
    Dictionary<Sky, SpriteRenderer> skyDic = new Dictionary<Sky, SpriteRenderer>();
    Dictionary<Cloud, ParticleSystem> cloudDic = new Dictionary<Cloud, ParticleSystem>();
    Dictionary<Weather, WeatherInfo> weatherDic = new Dictionary<Weather, WeatherInfo>();

    /// <summary>
    /// Original start colours, recorded once in Start. Each tint starts from these, so repeated
    /// time changes never compound. Clear and NoCloud have no entry.
    /// </summary>
    Dictionary<Cloud, ParticleColor> cloudDefColorDic = new Dictionary<Cloud, ParticleColor>();
    Dictionary<Weather, ParticleColor> weatherDefColorDic = new Dictionary<Weather, ParticleColor>();

    public class ParticleColor
    {
        public Dictionary<ParticleSystem, ParticleSystem.MinMaxGradient> ColorDic = new Dictionary<ParticleSystem, ParticleSystem.MinMaxGradient>();

        /// <summary>
        /// Records the start colour of every particle system under t, including inactive ones and t
        /// itself, keyed by system so tinting can find each default.
        /// </summary>
        public ParticleColor(Transform t)
        {
            ParticleSystem[] ps = t.GetComponentsInChildren<ParticleSystem>(true);
            foreach (ParticleSystem p in ps)
            {
                ParticleSystem.MainModule main = p.main;
                ColorDic.Add(p, main.startColor);
            }
        }
    }

    /// <summary>
    /// Starts as an empty delegate so OnDestroy can invoke it even if Start never ran.
    /// </summary>
    System.Action canceler = () => { };

    void Start()
    {
        skyDic.Add(Sky.A, SkyA);
        skyDic.Add(Sky.B, SkyB);
        // SkyC is optional; without it, only A and B can be drawn.
        if (SkyC != null)
            skyDic.Add(Sky.C, SkyC);


        cloudDic.Add(Cloud.NoCloud, null);
        cloudDic.Add(Cloud.FoulA, CloudyFoulA);
        cloudDic.Add(Cloud.FoulB, CloudyFoulB);
        cloudDic.Add(Cloud.C, CloudyC);
        cloudDic.Add(Cloud.D, CloudyD);
        // Each of the four cloud fields other than the NoCloud slot must be assigned, since its
        // transform is read here.
        foreach (KeyValuePair<Cloud, ParticleSystem> kv in cloudDic)
        {
            if (kv.Key == Cloud.NoCloud)
                continue;

            cloudDefColorDic.Add(kv.Key, new ParticleColor(kv.Value.transform));
        }

        weatherDic.Add(Weather.Clear, null);
        weatherDic.Add(Weather.FoulA, WeatherFoulA);
        weatherDic.Add(Weather.FoulB, WeatherFoulB);
        weatherDic.Add(Weather.C, WeatherC);
        weatherDic.Add(Weather.D, WeatherD);
        weatherDic.Add(Weather.E, WeatherE);
        weatherDic.Add(Weather.F, WeatherF);
        foreach (KeyValuePair<Weather, WeatherInfo> kv in weatherDic)
        {
            if (kv.Key == Weather.Clear)
                continue;

            weatherDefColorDic.Add(kv.Key, new ParticleColor(kv.Value.FX.transform));
        }

        var battle = GameHost.Bind.Battle;
        var timeColor = battle.TimeColorChanger;

        // The delegates returned by Subscribe are chained with +=, so the single call in OnDestroy
        // invokes all of them.
        canceler = timeColor.OnChangeTimeBroadcaster.Subscribe(SetRefreshEnvironment);

        if (SunInfo.Count > 0)
            canceler += timeColor.OnChangeTimeBroadcaster.Subscribe(SetFlareState);

        // Applies the current time once so the scene is set before the first change arrives.
        SetRefreshEnvironment(timeColor.CurrDayTime);
        SetFlareState(timeColor.CurrDayTime);
    }

    public void SetRefreshEnvironment(TimeColorChanger.eDayTime stageTime)
    {
        // Random.Range on ints excludes its maximum, and negative draws fold to 0, which favours
        // the first value. With three skies the draw is -3..2, so A comes up 4 times in 6 and B
        // and C once each. With seven weathers, Clear gets 8 chances in 14 and each other weather
        // gets 1.
        StateSky = (Sky)Mathf.Max(0, Random.Range(-skyDic.Count, skyDic.Count));
        StateWeather = (Weather)Mathf.Max(0, Random.Range(-weatherDic.Count, weatherDic.Count));

        // Foul weather forces the cloud with the same number. Any other weather draws one of the
        // five cloud states evenly, NoCloud included.
        if (StateWeather == Weather.FoulA || StateWeather == Weather.FoulB)
            StateCloud = (Cloud)StateWeather;
        else
            StateCloud = (Cloud)Random.Range(0, cloudDic.Count);

        SetSkyFX();
        SetCloudFX();
        SetWeatherFX(stageTime);
    }

    public void SetSkyFX()
    {
        foreach (Sky i in System.Enum.GetValues(typeof(Sky)))
        {
            // Sky values missing from the dictionary, such as C without SkyC, are left untouched.
            if (skyDic.ContainsKey(i) == false)
                continue;

            if (StateSky == i)
            {
                if (skyDic[i] != null)
                    skyDic[i].gameObject.SetActive(true);
            }
            else
            {
                if (skyDic[i] != null)
                    skyDic[i].gameObject.SetActive(false);
            }
        }
    }

    public void SetCloudFX()
    {
        foreach (Cloud i in System.Enum.GetValues(typeof(Cloud)))
        {
            if (StateCloud == i)
            {
                if (cloudDic[i] != null)
                {
                    cloudDic[i].gameObject.SetActive(true);

                    // Every system found here must have been recorded in Start, or the ColorDic
                    // lookup below throws.
                    ParticleSystem[] particles = cloudDic[i].GetComponentsInChildren<ParticleSystem>(true);

                    var cloudDefColor = cloudDefColorDic[i];
                    Color ambientLight = RenderSettings.ambientLight;

                    for (int p = 0; p < particles.Length; p++)
                    {
                        var foobar = particles[p];

                        var defColor = cloudDefColor.ColorDic[foobar];

                        // With the default breed of 0.75, the result is one quarter default and
                        // three quarters ambient. White (1,1,1) under ambient (0.2,0.2,0.4)
                        // becomes (0.4,0.4,0.55), and alpha is blended the same way.
                        Color color1 = Color.Lerp(defColor.colorMin, ambientLight, CloudAmbientColorBreed);
                        Color color2 = Color.Lerp(defColor.colorMax, ambientLight, CloudAmbientColorBreed);

                        ParticleSystem.MainModule main = foobar.main;
                        // MainModule is a handle, so assigning through this local copy changes the
                        // system itself.
                        main.startColor = new ParticleSystem.MinMaxGradient(color1, color2);                    
                    }

                    cloudDic[i].Play();
                }
            }
            else
            {
                if (cloudDic[i] != null)
                {
                    // Clear removes particles already in flight so nothing lingers after
                    // deactivation.
                    cloudDic[i].Stop();
                    cloudDic[i].Clear();
                    cloudDic[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public void SetWeatherFX(TimeColorChanger.eDayTime stageTime)
    {
        foreach (Weather i in System.Enum.GetValues(typeof(Weather)))
        {
            if (StateWeather == i)
            {
                if (weatherDic[i] != null)
                {
                    weatherDic[i].FX.gameObject.SetActive(true);
                    ParticleSystem[] particles = weatherDic[i].FX.GetComponentsInChildren<ParticleSystem>(true);

                    var weatherDefColor = weatherDefColorDic[i];
                    Color ambientLight = RenderSettings.ambientLight;

                    for (int p = 0; p < particles.Length; p++)
                    {
                        var foobar = particles[p];

                        var defColor = weatherDefColor.ColorDic[foobar];
                        
                        // DayBreak and NoonTime use their own weights, and every other time of day
                        // falls to DuskBreed. A weight of 0 keeps the recorded colour, and 1
                        // replaces it with the ambient light.
                        float breed = 0;
                        if (stageTime == TimeColorChanger.eDayTime.DayBreak)
                        {
                            breed = weatherDic[i].DaybreakBreed;
                        }
                        else if (stageTime == TimeColorChanger.eDayTime.NoonTime)
                        {
                            breed = weatherDic[i].NoonTimeBreed;
                        }
                        else
                        {
                            breed = weatherDic[i].DuskBreed;
                        }

                        Color color1 = Color.Lerp(defColor.colorMin, ambientLight, breed);
                        Color color2 = Color.Lerp(defColor.colorMax, ambientLight, breed);

                        ParticleSystem.MainModule main = foobar.main;
                        main.startColor = new ParticleSystem.MinMaxGradient(color1, color2);
                    }

                    weatherDic[i].FX.Play();
                }
            }
            else
            {
                if (weatherDic[i] != null)
                {
                    weatherDic[i].FX.Stop();
                    weatherDic[i].FX.Clear();
                    weatherDic[i].FX.gameObject.SetActive(false);
                }
            }
        }
    }

    public void SetFlareState(TimeColorChanger.eDayTime stageTime)
    {
        // Each entry is decided on its own, so several flares can be on at once.
        foreach (var info in SunInfo)
        {
            // 상시 온
            if (info.Condition == FlareState.AlwaysOn)
                info.Sun.gameObject.SetActive(true);

            // 스테이지 시간에 따라 온
            else if (info.ActiveTime == stageTime)
                info.Sun.gameObject.SetActive(true);

            else
                info.Sun.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        // Calls every delegate chained in Start.
        canceler();
    }
}
