/*
 * Keeps four music layers, each with one looping background clip and several ambient clips
 * replayed after random delays, and plays only the highest layer that has content. Commands and
 * game events change a layer through SetMusic or ClearMusic, which load clips from Resources via
 * GDE tables and mark a refresh as pending. Nothing changes audibly until RefreshMusic fades the
 * mixer to the mute snapshot, stops everything, starts the chosen layer and fades back to the
 * default snapshot. Sound effects are cached by name, volumes are set in decibels on mixer
 * parameters, and event music is saved in a Dialogue System variable for the next start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using UniRx;
using uFrame.Kernel;

using GameDataEditor;

using PixelCrushers.DialogueSystem;

namespace Welravia
{
    /// <summary>
    /// Layer priority is Stone, then Event, then Level, then Menu. A layer counts as present when
    /// it has a background clip or at least one ambient clip.
    /// </summary>
    public class GameSoundService : GameSoundServiceBase
    {
        /// <summary>
        /// One ambient sound row for a play point. Several rows may share a play point, and all of
        /// them play together.
        /// </summary>
        private struct EnvBGM
        {
            public string fileName; // 사운드 파일명
            public float loopDelayMin; // 최소 반복재생 대기시간
            public float loopDelayMax; // 최대 반복재생 대기시간
        }

        /// <summary>
        /// Per-level music choice: the level plays defaultPlayPoint unless alterPlayCondition, run
        /// as a Lua expression, is true, in which case it plays alterPlayPoint.
        /// </summary>
        private struct LevelMuiscInfo
        {
            public string defaultPlayPoint;
            public string alterPlayPoint;
            public string alterPlayCondition;
        }


        // Inspector - AudioMixer
        public UnityEngine.Audio.AudioMixer mixer;

        // Inspector - AudioMixerSnapshot 
        public UnityEngine.Audio.AudioMixerSnapshot snapshotDefault;
        /// <summary>
        /// FadeOut moves to snapshotMute and FadeIn to snapshotDefault. UI screen pushes and pops
        /// move to snapshotOnUI and snapshotDefault, and whichever transition starts last takes
        /// over the mixer.
        /// </summary>
        public UnityEngine.Audio.AudioMixerSnapshot snapshotMute;
        public UnityEngine.Audio.AudioMixerSnapshot snapshotOnUI;
        /// <summary>
        /// True after Play started a layer and false after StopAllBGM. RefreshMusicSequence only
        /// fades out and stops the old music when it is true.
        /// </summary>
        private bool _isPlaying;  
        /// <summary>
        /// Raised by SetMusic and by clearing a layer that held content. Without it,
        /// RefreshMusicSequence only raises setMusicEnd and changes nothing.
        /// </summary>
        private bool _needRefresh; 
        /// <summary>
        /// Both loading flags are set just before a synchronous load and cleared at its end, so the
        /// wait loops in RefreshMusicSequence normally pass on the first check.
        /// </summary>
        private bool _bgmLoading; 
        private bool _envBgmLoading; 
        [HideInInspector]
        public bool setMusicEnd = true; // caller가 set 신호 받는 플래그.
        [HideInInspector]
        public bool setVolumeEnd = true; // caller가 볼륨셋 신호 받는 플래그.

        /// <summary>
        /// _bgm loops the selected layer's background clip. _envBgm is one shared source for all
        /// ambient one-shots, so stopping it cuts them all at once.
        /// </summary>
        private AudioSource _bgm;
        private AudioSource _envBgm;
        /// <summary>
        /// _uiEffect takes effects while the game status is Popup or Minigame, and _soundEffect
        /// takes all others. The two feed different mixer groups.
        /// </summary>
        private AudioSource _soundEffect;
        private AudioSource _uiEffect;

        // 사운드레이어별 클립 정보
        private AudioClip _menuBgmClip;
        /// <summary>
        /// Each clip list pairs by index with its info list, where x is the minimum and y the
        /// maximum delay in seconds before that clip plays again.
        /// </summary>
        private List<AudioClip> _menuEnvBGMList;
        private List<Vector2> _menuEnvBGMInfoList;
        private AudioClip _levelBgmClip;
        private List<AudioClip> _levelEnvBGMList;
        private List<Vector2> _levelEnvBGMInfoList;
        private AudioClip _eventBgmClip;
        private List<AudioClip> _eventEnvBGMList;
        private List<Vector2> _eventEnvBGMInfoList;
        private AudioClip _stoneBgmClip;
        private List<AudioClip> _stoneEnvBGMList;
        private List<Vector2> _stoneEnvBGMInfoList;
        
        private const float _defaultFadeOutDuration = 1.5f;
        private const float _defaultFadeInDuration = 1f;
        /// <summary>
        /// One coroutine slot per ambient clip of the playing layer. Clip i runs in slot i, so a
        /// layer holds at most five ambient clips.
        /// </summary>
        private Coroutine[] _envBgmPlayer;

        // 사운드 파일 딕셔너리
        private Dictionary<string, string> _bgmFile; // key : playPoint, (bgm)value : soundName
        /// <summary>
        /// Both tables map a play point to file names: background files live under Resources/BGM
        /// and ambient rows under Resources/SFX. The file name empty means no sound.
        /// </summary>
        private Dictionary<string, List<EnvBGM>> _envBgmFile; // key : playPoint, (env_bgm)value(list) : soundName
        private Dictionary<string, LevelMuiscInfo> _levelDefaultMusic; // key : levelName
        /// <summary>
        /// Holds loaded effect clips by the name callers pass, without the SE_ prefix. Failed loads
        /// are not stored, so they are tried again on every call.
        /// </summary>
        private Dictionary<string, AudioClip> _sfxCache; // key : soundEffectName

        // string builder
        private StringBuilder _sb;

        /// <summary>
        /// Every subscription is tied to this service's lifetime by DisposeWith. UI depth pushes
        /// and pops switch snapshots, and a quest conversation's end clears event or stone music.
        /// Level start and end load or drop the level layer, and RefreshMusicCommand starts the
        /// fade sequence.
        /// </summary>
        public override void Setup()
        {
            base.Setup();

            OnEvent<UIDepthChangeEvent>()
                .Where(a => a.UIDepthChangeType == UIDepthChangeType.Push)
                .Subscribe(_ => UIDisplayOn())
                .DisposeWith(this);

            OnEvent<UIDepthChangeEvent>()
                .Where(a => a.UIDepthChangeType == UIDepthChangeType.Pop)
                .Subscribe(_ => UIDisplayOff())
                .DisposeWith(this);

            // Only quest conversations that reach their end state are passed on.
            OnEvent<ConversationEvent>()
                .Where(a => a.State == ConversationEventState.End
                            && a.EventType == EventType.Quest)
                .Subscribe(OnQuestEnd)
                .DisposeWith(this);

            OnEvent<GameStartEvent>()
                .Subscribe(OnGameStart)
                .DisposeWith(this);

            OnEvent<LevelStartReadyEvent>()
                .Where(a => a.State == LevelStartReadyEventState.Start)
                .Subscribe(a => OnLevelStartReady(a))
                .DisposeWith(this);

            OnEvent<LevelEndReadyEvent>()
                .Where(a => a.State == LevelEndReadyEventState.Start)
                .Subscribe(a => OnLevelEndReady(a))
                .DisposeWith(this);

            OnEvent<IAPQuestEventEvent>()
                .Subscribe(OnIAPQuestEvent)
                .DisposeWith(this);

            OnEvent<RefreshMusicCommand>().Subscribe(a =>
            {
                RefreshMusic(a);
            }).DisposeWith(this);
        } 

        // init
        public override void KernelLoaded() 
        {            
            // Builds the four audio sources and the empty layer state, then reads the GDE tables.
            // mixer must be assigned and each group path must match, since the first match is
            // taken.
            base.KernelLoaded();
                        
            // Shared by every path and Lua string built here. Each use clears it first and calls
            // ToString before the next use.
            _sb = new StringBuilder();

            // Only _bgm loops. Ambient sounds are fired as one-shots on _envBgm by the
            // EnvBGMPlayer coroutines.
            _bgm = gameObject.AddComponent<AudioSource>();
            _bgm.outputAudioMixerGroup = mixer.FindMatchingGroups("DirectionSource/Music/BGM")[0];
            _bgm.loop = true;
            _envBgm = gameObject.AddComponent<AudioSource>();
            _envBgm.outputAudioMixerGroup = mixer.FindMatchingGroups("DirectionSource/Music/BGM_env")[0];
            _soundEffect = gameObject.AddComponent<AudioSource>();
            _soundEffect.outputAudioMixerGroup = mixer.FindMatchingGroups("DirectionSource/SFX")[0];            
            _uiEffect = gameObject.AddComponent<AudioSource>();
            _uiEffect.outputAudioMixerGroup = mixer.FindMatchingGroups("UI")[0];

            _menuEnvBGMList = new List<AudioClip>();
            _levelEnvBGMList = new List<AudioClip>();
            _eventEnvBGMList = new List<AudioClip>();
            _stoneEnvBGMList = new List<AudioClip>();

            _menuEnvBGMInfoList = new List<Vector2>();
            _levelEnvBGMInfoList = new List<Vector2>();
            _eventEnvBGMInfoList = new List<Vector2>();
            _stoneEnvBGMInfoList = new List<Vector2>();

            // All five slots stay empty until PlayEnvBGM fills the first N for a layer with N
            // ambient clips.
            _envBgmPlayer = new Coroutine[5];
            for (int i = 0; i < _envBgmPlayer.Length; ++i)
                _envBgmPlayer[i] = null;
            
            _bgmFile = new Dictionary<string, string>();
            _envBgmFile = new Dictionary<string, List<EnvBGM>>();
            _levelDefaultMusic = new Dictionary<string, LevelMuiscInfo>();
            _sfxCache = new Dictionary<string, AudioClip>();
            // LoadSoundData needs the dictionaries created above, so it must run after them.
            LoadSoundData();

            _isPlaying = false;
            _needRefresh = false;
            _bgmLoading = false;
            _envBgmLoading = false;
        }

        #region Private Methods
        /// <summary>
        /// GDE 데이터를 읽어옴
        /// </summary>
        public void LoadSoundData()
        {
            // Rebuilds the three lookup tables from GDE. It can run again to reload them, since
            // each table is cleared first.
            Debug.Log("[LoadSoundData] Game_BGM");
            _bgmFile.Clear();
            // BGM
            List<string> keys;
            GDEDataManager.GetAllDataKeysBySchema("Game_BGM", out keys);
            for (int i = 0; i < keys.Count; ++i)
            {
                var data = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_BGMData>(keys[i]);
                // data.playPoint : key, data.soundName : file path
                if (_bgmFile.ContainsKey(data.playPoint))
                {
                    Debug.LogError("same key exists : " + data.playPoint);
                    continue;
                }
                _bgmFile.Add(data.playPoint, data.soundName);
                Debug.LogFormat("playPoint : {0}, soundName: {1}", data.playPoint, data.soundName);
            }

            Debug.Log("[LoadSoundData] Game_EnvBGM");
            _envBgmFile.Clear();
            // EnvBGM
            GDEDataManager.GetAllDataKeysBySchema("Game_EnvBGM", out keys);
            for (int i = 0; i < keys.Count; ++i)
            {
                var data = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_EnvBGMData>(keys[i]);

                EnvBGM envBGM;

                envBGM.fileName = data.soundName;
                envBGM.loopDelayMin = data.loopDelayMin;
                envBGM.loopDelayMax = data.loopDelayMax;

                // Rows with the same play point are appended in key order. Example: two rows for
                // play point A give _envBgmFile[A] a two-item list.
                if (_envBgmFile.ContainsKey(data.playPoint))
                {
                    _envBgmFile[data.playPoint].Add(envBGM);
                }
                else
                {
                    _envBgmFile.Add(data.playPoint, new List<EnvBGM>());
                    _envBgmFile[data.playPoint].Add(envBGM);
                }
                Debug.Log("EnvBGM playPoint : " + data.playPoint);
            }

            Debug.Log("[LoadSoundData] LevelInfo");
            _levelDefaultMusic.Clear();
            GDEDataManager.GetAllDataKeysBySchema(GDESchemaKeys.Game_LevelInfo, out keys);
            for (int i = 0; i < keys.Count; ++i)
            {
                var data = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_LevelInfoData>(keys[i]);

                LevelMuiscInfo music;

                music.defaultPlayPoint = data.defaultPlayPoint;
                music.alterPlayPoint = data.alterPlayPoint;
                music.alterPlayCondition = data.alterPlayCondition;

                Debug.LogFormat("levelName : {0}", data.levelName);
                // Each levelName must be unique, because Dictionary.Add throws on a repeated key
                // and that would end the load midway.
                _levelDefaultMusic.Add(data.levelName, music);
            }
        }

        /// <summary>
        /// BGM레이어에 BGM 파일을 load
        /// </summary>
        /// <param name="path">Resouces 폴더 내의 상대경로</param>
        /// <param name="layer">사운드레이어</param>
        private void LoadBgm(string path, SoundLayer layer)
        {
            // Resources.Load returns null for a missing file and the null is stored, so that layer
            // then has no background clip.
            var clip = Resources.Load<AudioClip>(path);
            switch (layer)
            {
                case SoundLayer.Menu:
                    _menuBgmClip = clip;
                    break;
                case SoundLayer.Level:
                    _levelBgmClip = clip;
                    break;
                case SoundLayer.Event:
                    _eventBgmClip = clip;
                    break;
                case SoundLayer.Stone:
                    _stoneBgmClip = clip;
                    break;
            }
            _bgmLoading = false;
        }

        /// <summary>
        /// env bgm 레이어에 패스에 따른 파일을 로드하여 List에 넣음
        /// </summary>
        /// <param name="pathList">path 리스트</param>
        /// <param name="audioClipList">audio clip을 저장할 리스트</param>
        private void LoadEnvBgm(List<EnvBGM> pathList, List<AudioClip> audioClipList, List<Vector2> audioClipDelayList)
        {
            // Both target lists are emptied first and then grown together, so a clip and its delay
            // range always share an index.
            audioClipList.Clear();
            audioClipDelayList.Clear();

            for (int i = 0; i < pathList.Count; ++i)
            {
                EnvBGM bgm = pathList[i];

                // Rows named empty add nothing. Example: rows rain, empty, wind give clips rain
                // and wind, with their delays at indices 0 and 1.
                if (bgm.fileName == "empty")
                    continue;

                var path = _sb.Clear().Append("SFX/").Append(bgm.fileName).ToString();

                var clip = Resources.Load<AudioClip>(path);
                // A file that fails to load still adds a null clip with its delay range, which
                // keeps the two lists aligned.
                audioClipList.Add(clip);
                audioClipDelayList.Add(new Vector2(bgm.loopDelayMin, bgm.loopDelayMax));
            }
            _envBgmLoading = false;
        }

        /// <summary>
        /// 볼륨 설정
        /// </summary>
        /// <param name="channelName">채널 이름</param>
        /// <param name="volume">볼륨 (0~10)</param>
        private void SetVolume(string channelName, float volume, float duration)
        {
            // Values outside 0 to 10 are clamped, so 12 acts as 10 and -3 acts as 0.
            volume = Mathf.Clamp(volume, 0f, 10f);

            // The fourth root of volume/10 is mapped onto -80 to 0 dB. Example: 10 gives 0 dB; 5
            // gives 0.5^0.25 ≈ 0.841, about -12.7 dB; 1 gives about -35 dB; 0 gives -80 dB.
            volume = Mathf.Sqrt(Mathf.Sqrt(volume / 10f));

            float dB = -80f + volume * 80f;
            Debug.Log(dB);
            // A duration below float.Epsilon, including zero or a negative value, sets the value
            // at once. Otherwise a coroutine fades it and setVolumeEnd stays false until it is
            // done.
            if (duration < float.Epsilon)
            {
                var result = mixer.SetFloat(channelName, dB);
                if (!result)
                {
                    Debug.LogError("no such channalName or parameter controlled by other side");
                    return;
                }
            }
            else
            {
                setVolumeEnd = false;
                StartCoroutine(SetVolumeWithDuration(channelName, dB, duration));
            }
        }

        /// <summary>
        /// Starts from the parameter's current dB value, so the fade begins wherever an earlier
        /// change left it.
        /// </summary>
        private IEnumerator SetVolumeWithDuration(string channelName, float volume, float duration)
        {
            float elapsed = 0f;
            float from;
            var result = mixer.GetFloat(channelName, out from);
            float to = volume;

            if (!result)
            {
                Debug.LogError("no such channalName or parameter controlled by other side");
                setVolumeEnd = true;
                yield break;
            }
            while (elapsed < duration)
            {
                elapsed += Time.deltaTime;

                // SmoothStep clamps its fraction to 1, so the frame that passes duration writes
                // the exact target. Example: from -80 to 0 over 2 s, the value at 1 s is -40.
                float value = Mathf.SmoothStep(from, to, elapsed / duration);

                mixer.SetFloat(channelName, value);
                yield return null;
            }
            setVolumeEnd = true;
        }

        /// <summary>
        /// 믹서 스냅샷을 리프레시 한다
        /// </summary>
        /// <param name="cmd">fade In/Out 시간</param>
        private void RefreshMusic(RefreshMusicCommand cmd = null)
        {
            // Lowers setMusicEnd before the coroutine starts, so a polling caller sees false from
            // this call on. A command, if given, only changes how long the sequence waits.
            Debug.Log("RefreshMusic");
            setMusicEnd = false;

            if (cmd != null)
            {
                Debug.LogFormat("cmd args : {0}, {1}", cmd.FadeInDuration, cmd.FadeOutDuration);
            }

            StartCoroutine(RefreshMusicSequence(cmd));
        }

        private IEnumerator RefreshMusicSequence(RefreshMusicCommand cmd = null)
        {
            // Waits for any load still marked in progress, so Play reads complete layer lists.
            while (_bgmLoading)
            {
                yield return null;
            }

            while (_envBgmLoading)
            {
                yield return null;
            }

            // With no pending change, the current music keeps playing untouched.
            if (_needRefresh)
            {
                if (_isPlaying)
                {
                    // The snapshot fade always uses the default length. A command's
                    // FadeOutDuration only sets how long to wait before stopping.
                    this.FadeOut(_defaultFadeOutDuration);
                    if (cmd != null)
                        yield return new WaitForSeconds(cmd.FadeOutDuration);
                    else
                        yield return new WaitForSeconds(_defaultFadeOutDuration);
                    // Stopping after the wait keeps the cut inaudible, since the mixer is on the
                    // mute snapshot by then.
                    StopAllBGM();
                }

                // Play picks the highest layer with content at this moment, so changes made during
                // the fade-out are heard as well.
                _needRefresh = false;
                Play();

                // The sources start while the mixer is still muted, and the default snapshot then
                // brings them up over the default fade-in time.
                FadeIn(_defaultFadeInDuration);
                if (cmd != null)
                    yield return new WaitForSeconds(cmd.FadeInDuration);
                else
                    yield return new WaitForSeconds(_defaultFadeInDuration);
            }
            setMusicEnd = true;
        }

        /// <summary>
        /// BGM과 EnvBGM을 재생
        /// </summary>
        private void Play()
        {
            // PlayBGM and PlayEnvBGM test the same layer conditions, so they succeed or fail
            // together. When no layer has content, everything is stopped and _isPlaying stays
            // false.
            bool resultBGM = PlayBGM();
            bool resultEnvBGM = PlayEnvBGM();

            if (resultBGM || resultEnvBGM)
                _isPlaying = true;
            else
                StopAllBGM();
        }

        /// <summary>
        /// BGM을 재생
        /// </summary>
        /// <returns>재생 성공 여부</returns>
        private bool PlayBGM()
        {
            // A layer with ambient clips but no background clip still wins. _bgm then gets a null
            // clip, and the lower layers' background music is not heard.
            if (_stoneBgmClip != null || _stoneEnvBGMList.Count > 0)                      // 레이어 : Stone
            {
                _bgm.clip = this._stoneBgmClip;
            }
            else if (_eventBgmClip != null || _eventEnvBGMList.Count > 0)                 // 레이어 : Event
            {
                _bgm.clip = this._eventBgmClip;
            }
            else if (_levelBgmClip != null || _levelEnvBGMList.Count > 0)                 // 레이어 : Level
            {
                _bgm.clip = this._levelBgmClip;
            }
            else if (_menuBgmClip != null || _menuEnvBGMList.Count > 0)                   // 레이어 : Menu
            {
                _bgm.clip = this._menuBgmClip;
            }
            else                                                                         // 레이어 : empty
            {
                return false;
            }
            _bgm.Play();
            return true;
        }

        /// <summary>
        /// ENV BGM을 재생. 현재 레이어에 조정된 audio clip 리스트가 없을 경우 하위 레이어 리스트를 참조함
        /// </summary>
        /// <returns>재생 성공 여부</returns>
        private bool PlayEnvBGM()
        {
            // These new lists are only placeholders and are replaced by the selected layer's own
            // lists.
            List<AudioClip> clipList = new List<AudioClip>();
            List<Vector2> randomRangeList = new List<Vector2>();

            if (_stoneBgmClip != null || _stoneEnvBGMList.Count > 0)                     // 레이어 : Stone
            {
                clipList = this._stoneEnvBGMList;
                randomRangeList = _stoneEnvBGMInfoList;
                Debug.Log("EnvBGM : stoneSelected");
            }
            else if (_eventBgmClip != null || _eventEnvBGMList.Count > 0)                // 레이어 : Event
            {
                clipList = this._eventEnvBGMList;
                randomRangeList = _eventEnvBGMInfoList;
                Debug.Log("EnvBGM : eventSelected");
            }
            else if (_levelBgmClip != null || _levelEnvBGMList.Count > 0)                // 레이어 : Level
            {
                clipList = this._levelEnvBGMList;
                randomRangeList = _levelEnvBGMInfoList;
                Debug.Log("EnvBGM : levelSelected");
            }
            else if (_menuBgmClip != null || _menuEnvBGMList.Count > 0)                  // 레이어 : Menu
            {
                clipList = this._menuEnvBGMList;
                randomRangeList = _menuEnvBGMInfoList;
                Debug.Log("EnvBGM : menuSelected");
            }
            else                                                                        // 레이어 : empty
            {
                return false;
            }


            // Every running player is stopped first, so a refresh never leaves the previous
            // layer's ambient loops running.
            for (int i = 0; i < _envBgmPlayer.Length; ++i)
            {
                if (_envBgmPlayer[i] != null)
                    StopCoroutine(_envBgmPlayer[i]);
                _envBgmPlayer[i] = null;
            }

            // Clip i starts in slot i with delay range i. Example: a level with three ambient
            // clips fills slots 0 to 2 and leaves 3 and 4 empty.
            for (int i = 0; i < clipList.Count; ++i)
            {
                _envBgmPlayer[i] = StartCoroutine(EnvBGMPlayer(clipList[i], randomRangeList[i]));
            }

            return true;
        }

        /// <summary>
        /// EnvBGM 재생 코루틴
        /// </summary>
        /// <param name="clip">재생할 오디오 클립</param>
        /// <param name="randomRange">최소, 최대 반복재생 시간 대기</param>
        /// <returns></returns>
        private IEnumerator EnvBGMPlayer(AudioClip clip, Vector2 randomRange)
        {
            // A range of (0, 0) means the sound never plays, and its coroutine ends at once.
            if (randomRange[0] == 0f && randomRange[1] == 0f)
            {
                yield break;
            }
            while (true)
            {
                // Each round waits a fresh random time between min and max seconds. Example: (10,
                // 20) plays the clip every 10 to 20 seconds until StopEnvBGM or PlayEnvBGM stops
                // the coroutine.
                yield return new WaitForSeconds(UnityEngine.Random.Range(randomRange[0], randomRange[1]));
                _envBgm.PlayOneShot(clip);
            }
        }

        /// <summary>
        /// 현재 재생 중인 BGM(env 포함)을 중지한다. 
        /// </summary>
        private void StopAllBGM()
        {
            // Stops both music sources and all ambient coroutines at once, with no fade. Layer
            // contents stay, so a later refresh can play them again.
            StopBGM();
            StopEnvBGM();
            _isPlaying = false;
        }

        /// <summary>
        /// 재생 중인 BGM을 중지한다.
        /// </summary>
        private void StopBGM()
        {
            _bgm.Stop();            
        }

        /// <summary>
        /// 재생 중인 EnvBGM을 중지한다.
        /// </summary>
        private void StopEnvBGM()
        {
            // Stopping _envBgm also cuts ambient one-shots that are still sounding, not only the
            // future ones.
            _envBgm.Stop();
            for (int i = 0; i < _envBgmPlayer.Length; ++i)
            {
                if (_envBgmPlayer[i] != null)
                {
                    StopCoroutine(_envBgmPlayer[i]);
                    _envBgmPlayer[i] = null;
                }
            }
        }

        /// <summary>
        /// 페이드 아웃 하며 사운드를 중지
        /// </summary>
        private void StopWithFade()
        {
            // Leaves the mixer on the mute snapshot after stopping, until a later transition to
            // the default snapshot, such as the fade-in of RefreshMusicSequence or UIDisplayOff.
            StartCoroutine(StopWithFadeSequence());            
        }

        private IEnumerator StopWithFadeSequence()
        {
            FadeOut(_defaultFadeOutDuration);
            yield return new WaitForSeconds(_defaultFadeOutDuration);
            StopAllBGM();
        }

        /// <summary>
        /// 사운드 레이어에 있는 파일들을 삭제
        /// </summary>
        private void ClearAllMusic()
        {
            // Each layer raises _needRefresh only if it held content, and the saved event play
            // point is reset. Nothing stops until a refresh runs.
            Debug.Log("ClearAllMusic");
            // Clear Sound
            ClearMusic(SoundLayer.Menu);
            ClearMusic(SoundLayer.Level);
            ClearMusic(SoundLayer.Event);
            ClearMusic(SoundLayer.Stone);
        }

        /// <summary>
        /// 효과음 사운드를 플레이 한다.
        /// </summary>
        /// <param name="soundName">효과음 이름. 확장자나 "SE_" 붙이지 않은 파일 명</param>
        private void PlaySoundEffect(string soundName)
        {
            // A cached clip plays at once. Otherwise the GDE row SE_ plus the name gives a file
            // under Resources/SFX, which is loaded, cached and played. Example: the name Click
            // reads row SE_Click.
            Debug.Log("sound name : " + soundName);
            if (_sfxCache.ContainsKey(soundName))
            {
                Debug.Log("sound cache hit");
                // Effects while the game status is Popup or Minigame go through _uiEffect and its
                // UI mixer group. All other effects go through _soundEffect.
                if (MMTools.GameManager.GameStatus == GameStatus.Popup || MMTools.GameManager.GameStatus == GameStatus.Minigame)
                {
                    _uiEffect.PlayOneShot(_sfxCache[soundName]);
                }
                else
                {
                    _soundEffect.PlayOneShot(_sfxCache[soundName]);
                }
            }
            else
            {
                Debug.Log("Sound Load From GDE data.");
                var gdeData = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_SoundEffectData>("SE_" + soundName);
                // If the row or the file is missing, only a log is written and nothing is cached.
                if (gdeData != null)
                {
                    var path = _sb.Clear().Append("SFX/").Append(gdeData.soundName).ToString();
                    var clip = Resources.Load<AudioClip>(path);
                    if (clip != null)
                    {
                        _sfxCache.Add(soundName, clip);
                        if (MMTools.GameManager.GameStatus == GameStatus.Popup || MMTools.GameManager.GameStatus == GameStatus.Minigame)
                        {
                            _uiEffect.PlayOneShot(clip);
                        }
                        else
                        {
                            _soundEffect.PlayOneShot(clip);
                        }
                    }
                    else
                    {
                        Debug.Log("Sound load Error : fail to load AudioClip");
                    }
                }
                else
                {
                    Debug.Log("Sound load Error : fail to load GDE data");
                }
            } 
        }

        /// <summary>
        /// 효과음 사운드를 중지한다.
        /// </summary>
        private void StopSoundEffect()
        {
            // Only _soundEffect is stopped, so effects playing through _uiEffect continue.
            _soundEffect.Stop();
        }

        private void UIDisplayOn()
        {
            // Both UI transitions take half a second and replace any snapshot transition in
            // progress, including a music fade.
            snapshotOnUI.TransitionTo(.5f);
        }

        private void UIDisplayOff()
        {
            snapshotDefault.TransitionTo(.5f);
        }

        private void FadeOut(float duration)
        {
            // Fades all music by moving to the mute snapshot over duration seconds. The sources
            // keep playing until they are stopped.
            snapshotMute.TransitionTo(duration);
        }

        private void FadeIn(float duration)
        {
            snapshotDefault.TransitionTo(duration);
        }

        /// <summary>
        /// 음악 세팅
        /// </summary>
        /// <param name="playPoint"></param>
        /// <param name="soundLayer"></param>
        private void SetMusic(string playPoint, SoundLayer soundLayer)
        {
            // Event music is saved in the Dialogue System variable that OnGameStart reads. During
            // an IAP quest event the music is not saved, so it is not restored on the next start.
            if (soundLayer == SoundLayer.Event)
            {
                if (!JHTools.IsOnIAPQuestEvent())
                    DialogueLua.SetVariable("LastSavedEventMusicPlayPoint", playPoint);
            }

            Debug.LogFormat("playPoint : {0}, soundLayer : {1}", playPoint, soundLayer);
            // Both loads replace this layer's contents, and _needRefresh marks that a refresh must
            // run. SetMusic itself does not change what is heard.
            SetBGM(playPoint, soundLayer);
            SetEnvBGM(playPoint, soundLayer);

            _needRefresh = true;
        }

        private void SetBGM(string playPoint, SoundLayer soundLayer)
        {
            Debug.LogFormat("playPoint : {0}, soundLayer : {1}", playPoint, soundLayer);
            // 사운드 레이어 확인 후 기존 파일 삭제
            if (soundLayer == SoundLayer.Menu)
            {
                _menuBgmClip = null;
            }
            else if (soundLayer == SoundLayer.Level)
            {
                _levelBgmClip = null;
            }
            else if (soundLayer == SoundLayer.Event)
            {
                _eventBgmClip = null;
            }
            else if (soundLayer == SoundLayer.Stone)
            {
                _stoneBgmClip = null;
            }
            else
            {
                return;
            }

            // load bgm
            // file path 딕셔너리에서 find
            if (_bgmFile.ContainsKey(playPoint))
            {
                // An empty entry gives the layer ambient sound only, or nothing, for this play
                // point.
                if (_bgmFile[playPoint] == "empty")
                    return;

                // Example: a play point mapped to file Town loads Resources/BGM/Town.
                var path = _sb.Clear().Append("BGM/").Append(_bgmFile[playPoint]).ToString();
                _bgmLoading = true;
                LoadBgm(path, soundLayer);
            }
        }

        private void SetEnvBGM(string playPoint, SoundLayer soundLayer)
        {
            Debug.LogFormat("playPoint : {0}, soundLayer : {1}", playPoint, soundLayer);
            // Load envBGM
            // file path 딕셔너리에서 find
            if (_envBgmFile.ContainsKey(playPoint))
            {
                List<AudioClip> tempAudioClipList;
                List<Vector2> tempRandomDelayRange;
                if (soundLayer == SoundLayer.Menu)
                {
                    tempAudioClipList = _menuEnvBGMList;
                    tempRandomDelayRange = _menuEnvBGMInfoList;
                }
                else if (soundLayer == SoundLayer.Level)
                {
                    tempAudioClipList = _levelEnvBGMList;
                    tempRandomDelayRange = _levelEnvBGMInfoList;
                }
                else if (soundLayer == SoundLayer.Event)
                {
                    tempAudioClipList = _eventEnvBGMList;
                    tempRandomDelayRange = _eventEnvBGMInfoList;
                }
                else if (soundLayer == SoundLayer.Stone)
                {
                    tempAudioClipList = _stoneEnvBGMList;
                    tempRandomDelayRange = _stoneEnvBGMInfoList;
                }
                else
                {
                    Debug.LogError("Should not occur!!. make sure soundLayer is correct : " + soundLayer);
                    return;
                }
                // The flag is cleared again inside LoadEnvBgm before this call returns.
                _envBgmLoading = true;
                LoadEnvBgm(_envBgmFile[playPoint], tempAudioClipList, tempRandomDelayRange);
            }
            else
            {
                ClearEnvBGM(soundLayer);
            }
        }

        // 사운드 레이어의 모든 파일 삭제
        private void ClearMusic(SoundLayer soundLayer)
        {
            Debug.Log("soundLayer : " + soundLayer);
            // Clearing the event layer also empties the saved play point, so the next game start
            // restores no event music.
            if (soundLayer == SoundLayer.Event)
            {
                DialogueLua.SetVariable("LastSavedEventMusicPlayPoint", string.Empty);
            }

            ClearBGM(soundLayer);
            ClearEnvBGM(soundLayer);
        }

        /// <summary>
        /// Raises _needRefresh only when the layer actually held a clip, so clearing an empty layer
        /// causes no fade on the next refresh.
        /// </summary>
        private void ClearBGM(SoundLayer soundLayer)
        {
            if (soundLayer == SoundLayer.Menu)
            {
                // 재생 중인 게 있었으면 새로고침을 함. 이걸 해야 효과음만 있는 경우에도 없앨 수 있음.
                if (this._menuBgmClip != null)
                    _needRefresh = true;
                _menuBgmClip = null;
            }
            else if (soundLayer == SoundLayer.Level)
            {
                if (this._levelBgmClip != null)
                    _needRefresh = true;
                _levelBgmClip = null;
            }
            else if (soundLayer == SoundLayer.Event)
            {
                if (this._eventBgmClip != null)
                    _needRefresh = true;
                _eventBgmClip = null;
            }
            else if (soundLayer == SoundLayer.Stone)
            {
                if (this._stoneBgmClip != null)
                    _needRefresh = true;
                _stoneBgmClip = null;
            }
            else
            {
                Debug.LogError("Should not occur!!. make sure soundLayer is correct : " + soundLayer);
                return;
            }
        }

        /// <summary>
        /// Follows the same rule for ambient clips: a refresh is requested only when the layer had
        /// any, and both aligned lists are emptied together.
        /// </summary>
        private void ClearEnvBGM(SoundLayer soundLayer)
        {
            if (soundLayer == SoundLayer.Menu)
            {
                if (_menuEnvBGMList.Count > 0)
                    _needRefresh = true;
                _menuEnvBGMList.Clear();
                _menuEnvBGMInfoList.Clear();
            }
            else if (soundLayer == SoundLayer.Level)
            {
                if (_levelEnvBGMList.Count > 0)
                    _needRefresh = true;
                _levelEnvBGMList.Clear();
                _levelEnvBGMInfoList.Clear();
            }
            else if (soundLayer == SoundLayer.Event)
            {
                if (_eventEnvBGMList.Count > 0)
                    _needRefresh = true;
                _eventEnvBGMList.Clear();
                _eventEnvBGMInfoList.Clear();
            }
            else if (soundLayer == SoundLayer.Stone)
            {
                if (_stoneEnvBGMList.Count > 0)
                    _needRefresh = true;
                _stoneEnvBGMList.Clear();
                _stoneEnvBGMInfoList.Clear();
            }
            else
            {
                Debug.LogError("Should not occur!!. make sure soundLayer is correct : " + soundLayer);
                return;
            }
        }
        #endregion

        #region Command Handler
        // Sound
        public override void SetMusicCommandHandler(SetMusicCommand data)
        {
            base.SetMusicCommandHandler(data);
            Debug.LogFormat("playPoint : {0}, layer : {1}", data.PlayPoint, data.SoundLayer);
            // A play point must exist in the BGM table even when it carries only ambient sound, or
            // the command is logged and ignored. The new music is heard only after a later
            // refresh.
            if (!_bgmFile.ContainsKey(data.PlayPoint))
            {
                Debug.LogError("no such playPoint : " + data.PlayPoint);
                return;
            }
            SetMusic(data.PlayPoint, data.SoundLayer);
        }

        public override void ClearMusicCommandHandler(ClearMusicCommand data)
        {
            base.ClearMusicCommandHandler(data);
            // Clears the layer's contents, but the current sound keeps playing until a refresh
            // runs.
            ClearMusic(data.SoundLayer);
        }

        public override void ClearAllMusicCommandHandler(ClearAllMusicCommand data)
        {
            base.ClearAllMusicCommandHandler(data);
            ClearAllMusic();
        }

        public override void PlayEffectSoundCommandHandler(PlayEffectSoundCommand data)
        {
            base.PlayEffectSoundCommandHandler(data);
            PlaySoundEffect(data.SoundName);
        }

        public override void SetVolumeCommandHandler(SetVolumeCommand data)
        {
            base.SetVolumeCommandHandler(data);
            Debug.Log("SetVolumeCommandHandler");
            // Volume uses the 0 to 10 scale that SetVolume converts, and ChannelName must be an
            // exposed mixer parameter.
            SetVolume(data.ChannelName, data.Volume, data.Duration);
            Debug.Log("SetVolumeCommandHandler End");
        }

        private void OnLevelStartReady(LevelStartReadyEvent e)
        {
            Debug.Log("LevelName : " + e.LevelScene.levelName);

            string levelName = e.LevelScene.levelName;

            // Unlike in SetMusicCommandHandler, the chosen play point is not checked against the
            // BGM table here.
            if (_levelDefaultMusic.ContainsKey(levelName))
            {
                var playPoint = _levelDefaultMusic[levelName].defaultPlayPoint;
                // A null condition means the default play point always plays.
                if (_levelDefaultMusic[levelName].alterPlayCondition != null)
                {
                    // The condition is prefixed with return so that Lua yields its value. Example:
                    // x > 3 becomes return x > 3, and when that is true alterPlayPoint plays.
                    var luaPhrase = _sb.Clear().Append("return ").Append(_levelDefaultMusic[levelName].alterPlayCondition).ToString();
                    Debug.Log(luaPhrase + "/ result : " + Lua.Run(luaPhrase).AsString);
                    if (Lua.Run(luaPhrase).AsBool)
                    {
                        playPoint = _levelDefaultMusic[levelName].alterPlayPoint;
                    }
                }

                SetMusic(playPoint, SoundLayer.Level);

                // Refreshes at once, fading into the highest layer, which is the level layer
                // unless event or stone music is set.
                RefreshMusic();
            }
            else
            {
                Debug.LogError("no such level music playpoint");
            }
        }

        private void OnLevelEndReady(LevelEndReadyEvent e)
        {
            // Clears the level layer and, after the fade-out, stops all music whatever layer was
            // playing. The remaining layers play again only when a later refresh has a pending
            // change.
            ClearMusic(SoundLayer.Level);
            StopWithFade();
        }

        private void OnQuestEnd(ConversationEvent data)
        {
            // Event music survives the end of an unfinished quest's conversation and is dropped
            // once the quest is completed. Stone music is always dropped, and the change is then
            // played at once.
            if (data.EventInfo.QuestInfo.IsCompleted())
            {
                ClearMusic(SoundLayer.Event);
            }
            ClearMusic(SoundLayer.Stone);
            RefreshMusic();
        }

        private void OnIAPQuestEvent(IAPQuestEventEvent data)
        {
            // Clears the event layer, which also empties the saved event play point. No refresh
            // runs here.
            ClearMusic(SoundLayer.Event);
        }

        private void OnGameStart(GameStartEvent data)
        {
            // Restores the event music saved by SetMusic in an earlier session. It only sets the
            // layer and raises _needRefresh, so the music plays at the next refresh.
            var playPoint = DialogueLua.GetVariable("LastSavedEventMusicPlayPoint").AsString;
            if (!MMTools.IsNullOrEmptyOrNil(playPoint))
            {
                SetMusic(playPoint, SoundLayer.Event);
            }
        }        
        #endregion
    }
}
