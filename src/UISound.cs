/*
 * Runs game audio: SoundSystem owns an AudioListener, a Music front end for background tracks and
 * an Effect mixer for sound effects. Effect queues play requests, and in each LateUpdate it first
 * frees sources whose clip has ended, then assigns queued requests to one of ten AudioSources.
 * When all sources are busy it evicts the lowest-priority, longest-running one. Music forwards to
 * a BgmSystem component that crossfades between two AudioSources and fades on pause and resume;
 * volume changes made during a fade are deferred until the fade ends. Creation must run before
 * either subsystem is used.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using System.Linq;

using Object = UnityEngine.Object;



public class SoundSystem : MonoBehaviour
{
    private GameObject host;
    /// <summary>
    /// Stays a no-op until Creation replaces it, so LateUpdate does nothing before then.
    /// </summary>
    private System.Action update = () => { };
    
    public Music Bgm { get; private set; }
    public Effect Fx { get; private set; }
    
    public void Creation(App app)
    {
        // host must be assigned before the Music and Effect constructors run, because they parent
        // their child objects under host.transform.
        this.host = gameObject;
        this.host.transform.CreateSimple<AudioListener>();
        this.Bgm = new Music(this);
        this.Fx = new Effect(this);

        this.update = () =>
        {
            this.Fx.LateUpdate();
        };
    }

    void LateUpdate()
    {
        update();
    }

    
    public class Effect
    {
        /// <summary>
        /// One queued play request; a positive Delay in seconds is passed to PlayDelayed.
        /// </summary>
        public class RequestedSfxInfo
        {
            public AudioClip Clip;
            public eSFX_Priority Priority;
            public bool Loop;
            public float Delay;
        }

        /// <summary>
        /// State of one pooled AudioSource slot. A null clip on the source marks the slot free, and
        /// ElapsedTime counts unscaled seconds of playback, which is used to pick the oldest sound
        /// for eviction.
        /// </summary>
        public class ProcessingSfxInfo
        {
            public eSFX_Priority Priority;
            public AudioSource LinkedAudioSource;
            public float ElapsedTime;

            public void Play(RequestedSfxInfo request)
            {
                // Stopping first cuts the previous clip and restarts ElapsedTime at 0 for the new
                // one.
                if (this.LinkedAudioSource.isPlaying)
                {
                    this.Stop();
                }

                this.Priority = request.Priority;
                this.LinkedAudioSource.clip = request.Clip;
                this.LinkedAudioSource.loop = request.Loop;
                
                if(request.Delay > 0f)
                {
                    this.LinkedAudioSource.PlayDelayed(request.Delay);
                }
                else
                {
                    this.LinkedAudioSource.Play();
                }
            }

            /// <summary>
            /// Returns the slot to the free state: null clip, Low priority and zero elapsed time.
            /// </summary>
            public void Stop()
            {
                this.LinkedAudioSource.Stop();
                this.LinkedAudioSource.clip = null;
                this.Priority = eSFX_Priority.Low;
                this.ElapsedTime = 0f;
            }
        }

        /// <summary>
        /// Starts true, so AllowSFX is false and every Play call is ignored until Mute is cleared.
        /// </summary>
        public bool Mute = true;
        private readonly int s_maxAudioSourceCount;
        private ProcessingSfxInfo[] fxInfoArray;

        private Queue<RequestedSfxInfo> requestQueue;
        /// <summary>
        /// Clip names started during the current ProcessPlayRequests pass; a name is added only
        /// after its request actually plays.
        /// </summary>
        private HashSet<string> requestedClipNameSet;
        
        public Effect(SoundSystem soundSystem)
        {
            s_maxAudioSourceCount = 10;
            requestQueue = new Queue<RequestedSfxInfo>();
            requestedClipNameSet = new HashSet<string>();

            fxInfoArray = new ProcessingSfxInfo[s_maxAudioSourceCount];
            for(var i = 0; i < s_maxAudioSourceCount; ++i)
            {
                fxInfoArray[i] = new ProcessingSfxInfo();
                var host = new GameObject("AudioSource" + i);
                host.transform.parent = soundSystem.host.transform;
                fxInfoArray[i].LinkedAudioSource = host.AddComponent<AudioSource>();
                // Volumn reads UserProperty.SFX here, e.g. a setting of 7 gives volume 0.7.
                fxInfoArray[i].LinkedAudioSource.volume = Volumn;
            }
        }

        

        public bool AllowSFX { get { return !Mute && UserProperty.SFX > 0; } }
        /// <summary>
        /// The getter scales the stored setting. The setter takes the same raw scale and applies it
        /// to every source without writing UserProperty, e.g. 5 sets each volume to 0.5.
        /// </summary>
        public float Volumn
        {
            get { return (float)UserProperty.SFX * 0.1f; }
            set
            {
                Array.ForEach(fxInfoArray, e => { e.LinkedAudioSource.volume = value * 0.1f; });
            }
        }
        
        /// <summary>
        /// The eSFXType overloads map the type to a priority through PriorityBySfxType; the string
        /// path returns null when no clip is found.
        /// </summary>
        public Action Play(eSFXType type, string clipPath, float delay = 0, bool loop = false)
        {
            var sfxPriority = this.PriorityBySfxType(type);
            return this.Play(sfxPriority, clipPath, delay, loop);
        }

        public Action Play(eSFXType type, AudioClip clip, float delay = 0, bool loop =false)
        {
            var sfxPriority = this.PriorityBySfxType(type);
            return this.Play(sfxPriority, clip, delay, loop);
        }

        public Action Play(eSFX_Priority priority, string name, float delay = 0, bool loop = false)
        {
            var clip = Assets.GetSFX(name);
            if (null == clip)
                return null;

            return this.Play(priority, clip, delay, loop);
        }

        /// <summary>
        /// Only enqueues the request, so the sound starts in the next LateUpdate. The returned
        /// action stops every slot currently playing a clip of the same name, not only this
        /// request. It is returned even when SFX is disallowed and nothing was queued.
        /// </summary>
        public Action Play(eSFX_Priority priority, AudioClip clip, float delay = 0, bool loop = false)
        {
            Action disposable = () =>
            {
                this.Stop(clip.name);
            };

            if(this.AllowSFX)
            {
                var request = new RequestedSfxInfo();
                request.Priority = priority;
                request.Clip = clip;
                request.Loop = loop;
                request.Delay = delay;
                this.requestQueue.Enqueue(request);
            }

            return disposable;
        }

        public void LateUpdate()
        {
            // Freeing finished slots first lets this frame's requests reuse them.
            this.UpdatePlayingSoundState();
            this.ProcessPlayRequests();
        }

        /// <summary>
        /// A slot whose source holds a clip but is no longer playing has finished, so it is reset
        /// to free. Slots that are still playing accumulate ElapsedTime instead.
        /// </summary>
        private void UpdatePlayingSoundState()
        {
            foreach (var info in this.fxInfoArray)
            {
                if (null == info.LinkedAudioSource.clip)
                {
                    continue;
                }

                if(info.LinkedAudioSource.isPlaying)
                {
                    info.ElapsedTime += Time.unscaledDeltaTime;
                    continue;
                }

                info.LinkedAudioSource.clip = null;
                info.Priority = eSFX_Priority.Low;
                info.ElapsedTime = 0;
            }
        }

        private void ProcessPlayRequests()
        {
            // Duplicate clip names are filtered within one frame only. The same clip requested
            // twice in a frame plays once, while a request in a later frame can play it again in a
            // second slot.
            this.requestedClipNameSet.Clear();
            while(this.requestQueue.Count > 0)
            {
                var request = this.requestQueue.Dequeue();
                var clipName = request.Clip.name;
                if(this.requestedClipNameSet.Contains(clipName))
                    continue;

                // The scan stops at the first free slot. Otherwise it keeps the busy slot with the
                // numerically smallest priority, breaking ties by the largest ElapsedTime. Because
                // the scan starts from High with had at float.MinValue, the first slot becomes the
                // candidate when every slot is High.
                ProcessingSfxInfo lowestPriorityInfo = null;
                
                var highestPriority = eSFX_Priority.High;
                var had = float.MinValue;
                ProcessingSfxInfo emptyInfo = null;
                
                foreach (var info in this.fxInfoArray)
                {
                    if(null == info.LinkedAudioSource.clip) // 클립이 바인드되어있지 않은 경우
                    {
                        emptyInfo = info;
                        break;
                    }

                    var infoPriority = (int)info.Priority;
                    var highestPinfoPriority = (int)highestPriority;
                    if (infoPriority < highestPinfoPriority)  // 현재 재생되고 있는 사운드 중에, 우선순위가 가장 낮은 queue 게임의 경우
                    {
                        lowestPriorityInfo = info;
                        highestPriority = info.Priority;
                        had = info.ElapsedTime;
                    }
                    else if (infoPriority == highestPinfoPriority &&
                            info.ElapsedTime > had)  // 우선순위가 같을 때 재생된 시간이 더 오래된  queue 게임의 경우
                    {
                        lowestPriorityInfo = info;
                        had = info.ElapsedTime;
                    }
                }

                if (emptyInfo == null) 
                {
                    // Eviction happens only when the candidate's priority value is not greater
                    // than the request's. A request equal to the weakest busy slot replaces the
                    // oldest such slot; a weaker request is dropped and its name is not recorded.
                    if ((int)lowestPriorityInfo.Priority > (int)request.Priority)
                        continue;
                    emptyInfo = lowestPriorityInfo;
                }
                
                emptyInfo.Play(request);
                requestedClipNameSet.Add(request.Clip.name);
            }
            
        }

        /// <summary>
        /// Stops every slot whose current clip has this name, which frees those slots for reuse.
        /// </summary>
        private void Stop(string clipName)
        {
            foreach (var info in this.fxInfoArray)
            {
                var clip = info.LinkedAudioSource.clip;
                if (null == clip)
                    continue;

                if (clip.name != clipName)
                    continue;

                info.Stop();
            }
        }

        /// <summary>
        /// Battle maps to Low, UI to High, and every other type to Normal.
        /// </summary>
        private eSFX_Priority PriorityBySfxType(eSFXType type)
        {
            var priority = eSFX_Priority.Low;
            switch (type)
            {
                case eSFXType.Battle:
                    priority = eSFX_Priority.Low;
                    break;
                case eSFXType.UI:
                    priority = eSFX_Priority.High;
                    break;
                default:
                    priority = eSFX_Priority.Normal;
                    break;
            }
            return priority;
        }
    }

    /// <summary>
    /// Two-source music player in which main is the audible track and sub the one fading out.
    /// currentStatus records whether a pause or crossfade coroutine is driving the volumes.
    /// </summary>
    public class BgmSystem : MonoBehaviour
    {
        public AudioSource BgmSourceOne;
        public AudioSource BgmSourceTwo;

        AudioSource main;
        AudioSource sub;
        status currentStatus;
        /// <summary>
        /// Volume that fades ramp main up to; RequestChangeOptionVolumn sets it.
        /// </summary>
        float volumn = 1f;

        /// <summary>
        /// Volume changes deferred during a fade; each finishing crossfade, pause or resume runs at
        /// most one of them.
        /// </summary>
        Queue<Action> requestQueue = new Queue<Action>();

        /// <summary>
        /// Fraction of main's clip already played, e.g. 30 s into a 120 s clip gives 0.25. Returns
        /// 0 when main has no clip.
        /// </summary>
        public float TrackProcess
        {
            get
            {
                if (null == main.clip)
                    return 0f;
                var clipTotalTime = main.clip.length;
                var elapsedTime = main.time;
                var result = elapsedTime / clipTotalTime;
                return result;
            }
        }

        public bool Loop
        {
            get { return main.loop; }
            set { main.loop = value; }
        }

        public bool IsPlaying { get { return main.isPlaying; } }

        public static BgmSystem Attach(GameObject host)
        {
            var result = host.AddComponent<BgmSystem>();
            Func<string, Transform, float, AudioSource> create = (name, parent, volumn) =>
            {
                var source = UnityExtensions.CreateSimple<AudioSource>(name, (Transform)null);
                source.transform.parent = parent;
                source.loop = true;
                source.volume = volumn;
                return source;
            };

            // Both sources loop. The second starts silent, and main begins as the first.
            result.BgmSourceOne =
            result.main = create("one", result.transform, result.volumn);
            result.BgmSourceTwo =
            result.sub = create("two", result.transform, 0);

            result.currentStatus = status.Playing;
            return result;
        }

        /// <summary>
        /// Unpauses main before swapping, so a paused track becomes sub and can fade out in the
        /// crossfade that follows.
        /// </summary>
        void swap()
        {
            if (currentStatus == status.Pausing)
            {
                main.UnPause();
                currentStatus = status.Playing;
            }

            if (this.main == this.BgmSourceOne)
            {
                this.main = this.BgmSourceTwo;
                this.sub = this.BgmSourceOne;
            }
            else
            {
                this.main = this.BgmSourceOne;
                this.sub = this.BgmSourceTwo;
            }
        }

        /// <summary>
        /// The work runs on subscription. Only a Playing track fades and pauses; while already
        /// paused or crossfading, the observable completes at once. The returned disposable does
        /// nothing, so disposing it does not stop the fade.
        /// </summary>
        public IObservable<Unit> Pause(float duration = 0.5f)
        {
            return Observable.Create<Unit>(observer =>
            {
                if (this.currentStatus == status.Playing)
                {
                    this.StartCoroutine(
                        this.pausing(duration, () =>
                        {
                            observer.OnNext(Unit.Default);
                            observer.OnCompleted();
                        })
                    );
                }
                else
                {
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                }

                return Disposable.Create(() => { });
            });
        }
        /// <summary>
        /// Fades back in only when paused; in any other state it completes immediately.
        /// </summary>
        public IObservable<Unit> Resume(float duration = 0.5f)
        {
            return Observable.Create<Unit>(observer =>
            {
                if (this.currentStatus != status.Pausing)
                {
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                    return Disposable.Create(() => { });
                }

                this.StartCoroutine(
                    this.resuming(duration, () =>
                    {
                        observer.OnNext(Unit.Default);
                        observer.OnCompleted();
                    })
                );

                return Disposable.Create(() => { });
            });
        }

        public IObservable<Unit> Crossfading(AudioClip clip, float duration, bool ignoreEqualBgm)
        {
            return Observable.Create<Unit>(observer =>
            {
                // With ignoreEqualBgm set, asking for the clip already on main completes without
                // restarting it.
                if (ignoreEqualBgm && null != main.clip && this.main.clip.Equals(clip))
                {
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                    return Disposable.Create(() => { });
                }

                this.swap();

                this.StartCoroutine(
                    this.crossfading(clip, duration, () =>
                    {
                        observer.OnNext(Unit.Default);
                        observer.OnCompleted();
                    })
                );

                return Disposable.Create(() => { });

            });
        }

        /// <summary>
        /// Runs after swap, so main is the incoming track and sub the outgoing one. Both ramps are
        /// linear in unscaled time; e.g. duration 2, volumn 1 and sub at 0.8 give main 0.5 and sub
        /// 0.4 after one second. Once sub reaches 0 the loop ends and both volumes snap to their
        /// targets.
        /// </summary>
        IEnumerator crossfading(AudioClip clip, float duration, System.Action completed)
        {
            this.main.volume = 0f;

            float remainVolumn = this.sub.volume;
            float playTime = 0;
            this.currentStatus = status.Crossfading;

            this.main.clip = clip;
            // A null clip leaves main silent, so the crossfade simply fades the old track out.
            if (null != this.main.clip)
                this.main.Play();

            while (this.sub.volume > 0)
            {
                playTime += Time.unscaledDeltaTime;
                this.main.volume = this.volumn * (playTime / duration);
                this.sub.volume = remainVolumn - remainVolumn * (playTime / duration);

                yield return null;
            }

            this.currentStatus = status.Playing;
            this.main.volume = this.volumn;
            this.sub.volume = 0f;
                       
            if (requestQueue.Count > 0)
            {
                requestQueue.Dequeue().Invoke();
            }

            completed();
        }
        IEnumerator pausing(float duration, System.Action completed)
        {
            this.currentStatus = status.Pausing;
            float remainVolumn = this.main.volume;
            float playTime = 0; ;
            // Durations of 0.01 s or less skip the fade and pause immediately.
            if (duration > 0.01f)
                while (this.main.volume > 0f)
                {
                    playTime += Time.unscaledDeltaTime;
                    this.main.volume = remainVolumn - remainVolumn * (playTime / duration);

                    yield return null;
                }

            this.main.Pause();
            // Restores the pre-pause volume on the paused source; resuming then sets it to 0 and
            // ramps it up again.
            this.main.volume = remainVolumn;

            if (requestQueue.Count > 0)
            {
                requestQueue.Dequeue().Invoke();
            }

            completed();
        }
        /// <summary>
        /// Status stays Pausing until the ramp-up ends, so a Pause requested in the meantime
        /// completes without acting.
        /// </summary>
        IEnumerator resuming(float duration, System.Action completed)
        {
            this.main.UnPause();
            this.main.volume = 0;

            float playTime = 0;

            while (this.main.volume < this.volumn)
            {
                playTime += Time.unscaledDeltaTime;
                this.main.volume = this.volumn * (playTime / duration);

                yield return null;
            }
            this.currentStatus = status.Playing;
            this.main.volume = this.volumn;

            if (requestQueue.Count > 0)
            {
                var request = requestQueue.Dequeue();
                request();
            }

            completed();
        }


        /// <summary>
        /// Clears earlier deferred changes so only the latest one applies. Outside Playing, the new
        /// volume waits in the queue until a crossfade, pause or resume coroutine next finishes.
        /// </summary>
        public void RequestChangeOptionVolumn(float volumn)
        {
            requestQueue.Clear();
            this.volumn = volumn;

            if (this.currentStatus == status.Playing)
            {
                this.main.volume = this.volumn;
            }
            else
            {
                this.requestQueue.Enqueue(() =>
                {
                    this.main.volume = this.volumn;
                });
            }
        }

        enum status
        {
            Playing, Pausing, Crossfading
        }

    }

    /// <summary>
    /// Applies user settings before driving BgmSystem. When UserProperty.BGM is 0, Change, Pause
    /// and Resume do nothing and return an empty disposable.
    /// </summary>
    public class Music
    {
        BgmSystem system;
        
        public Music(SoundSystem soundSystem)
        {
            var bgmnode = new GameObject("Bgm");
            bgmnode.transform.parent = soundSystem.host.transform;
            this.system = BgmSystem.Attach(bgmnode);
            this.system.Loop = true;
        }

        public bool AllowBGM
        {
            get { return UserProperty.BGM > 0; }
        }

        public float TrackProcess
        {
            get { return system.TrackProcess; }
        }
        public bool Loop
        {
            get { return system.Loop; }
            set { system.Loop = value; }
        }
        public bool IsPlaying
        {
            get { return system.IsPlaying; }
        }
        public float Volumn
        {
            get { return (float)UserProperty.BGM * 0.1f; }
            set
            {
                // Converts the raw setting, e.g. 6 becomes 0.6.
                this.system.RequestChangeOptionVolumn(value * 0.1f);
            }
        }

        /// <summary>
        /// Loop is set right after Change subscribes. The subscription swaps sources synchronously,
        /// so when a crossfade starts the setting lands on the incoming track.
        /// </summary>
        public IDisposable Change(string bgmFileName, float duration = 0.0f, bool ignoreEqualBgm = true, bool isloop = true)
        {
            var clipPath = Assets.GetMusic(bgmFileName);
            var change = this.Change(clipPath, duration, ignoreEqualBgm);
            this.system.Loop = isloop;
            return change;
        }

        public IDisposable Change(AudioClip bgmClip, float duration = 0.0f, bool ignoreEqualBgm = true)
        {
            if (this.AllowBGM == false)
            {
                return Disposable.Create(() => { });
            }


            var changeChannel = this.system.Crossfading(bgmClip, duration, ignoreEqualBgm);
            // Subscribing starts the crossfade; disposing the returned handle does not cancel it.
            return changeChannel.Subscribe();
        }

        public IDisposable Pause(float duration = 0.5f)
        {
            if (this.AllowBGM == false)
            {
                return Disposable.Create(() => { });
            }


            var pause = this.system.Pause(duration);
            return pause.DoOnCompleted(() => {

            }).Subscribe();
        }

        public IDisposable Resume(float duration)
        {
            if (this.AllowBGM == false)
            {
                return Disposable.Create(() => { });
            }

            var resume = this.system.Resume(duration);
            return resume.DoOnCompleted(() => {

            }).Subscribe();
        }
    }
}
