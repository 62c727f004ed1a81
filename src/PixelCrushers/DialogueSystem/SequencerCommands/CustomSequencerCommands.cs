/*
 * Sequencer commands that forward sequence arguments to game systems through
 * uFrameKernel.EventAggregator. Each Start reads its positional parameters into a Welravia command
 * object, logs them and publishes it, and every command except StartMinigame then calls Stop at
 * once, so the sequence does not wait for the music, sound, effect or popup to finish.
 * StartMinigame instead subscribes to FinishMinigameCommand before publishing, stops only when one
 * arrives, and releases the subscription in OnDestroy. Parameters are read by index, so argument
 * order in the sequence text must match the order in each summary.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.SequencerCommands;
using uFrame.Kernel;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// 필드 배경음악을 설정한다
    /// 
    /// Sequencer:
    /// SetLevelMusic(LevelMusicPlayPoint)
    /// </summary>
    public class SequencerCommandSetLevelMusic : SequencerCommand
    {
        public SequencerCommandSetLevelMusic()
        {
        }

        public void Start()
        {
            Debug.Log("SetLevelMusic");

            var command = new Welravia.SetMusicCommand();
            // PlayPoint is passed as the raw string; this command does not check it, so its
            // meaning is up to whatever handles SetMusicCommand.
            command.PlayPoint = GetParameter(0);
            // The layer is the only difference between the three Set...Music commands, so Level,
            // Event and Stone each keep their own setting.
            command.SoundLayer = Welravia.SoundLayer.Level;
            Debug.Log("playPoint : " + command.PlayPoint);

            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("SetFieldMusic End");
            // Stop follows the publish directly, so the sequence moves on without waiting for the
            // track to start.
            Stop();
        }
    }

    /// <summary>
    /// 이벤트 배경음을 설정한다
    /// 
    /// Sequencer:
    /// SetEventMusic(EventMusicPlayPoint)
    /// </summary>
    public class SequencerCommandSetEventMusic : SequencerCommand
    {
        public SequencerCommandSetEventMusic()
        {
        }

        public void Start()
        {
            Debug.Log("SetEventMusic");

            var command = new Welravia.SetMusicCommand();
            command.PlayPoint = GetParameter(0);
            command.SoundLayer = Welravia.SoundLayer.Event;
            Debug.Log("playPoint : " + command.PlayPoint);

            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("SetEventMusic End");
            Stop();
        }
    }

    /// <summary>
    /// 세상의 조각 배경음을 설정한다
    /// 
    /// Sequencer:
    /// SetStoneMusic(StoneMusicPlayPoint)
    /// </summary>
    public class SequencerCommandSetStoneMusic : SequencerCommand
    {
        public SequencerCommandSetStoneMusic()
        {
        }

        public void Start()
        {
            Debug.Log("[SetStoneMusic] " + GetParameter(0));

            var command = new Welravia.SetMusicCommand();
            // Same flow as SetLevelMusic and SetEventMusic, on the Stone layer.
            command.PlayPoint = GetParameter(0);
            command.SoundLayer = Welravia.SoundLayer.Stone;
            Debug.Log("playPoint : " + command.PlayPoint);

            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("SetStoneMusic End");
            Stop();
        }
    }

    /// <summary>
    /// 필드 배경음악을 제거한다.
    /// 
    /// Sequencer:
    /// ClearLevelMusic()
    /// </summary>
    public class SequencerCommandClearLevelMusic : SequencerCommand
    {
        public SequencerCommandClearLevelMusic()
        {
        }

        public void Start()
        {
            Debug.Log("ClearLevelMusic");

            var command = new Welravia.ClearMusicCommand();
            // Clears only the Level layer; music set on the Event or Stone layers is left as it
            // is.
            command.SoundLayer = Welravia.SoundLayer.Level;

            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("ClearFieldMusic End");
            Stop();
        }
    }

    /// <summary>
    /// 이벤트 배경음을 제거한다.
    /// 
    /// Sequencer:
    /// ClearEventMusic()
    /// </summary>
    public class SequencerCommandClearEventMusic : SequencerCommand
    {
        public SequencerCommandClearEventMusic()
        {
        }

        public void Start()
        {
            Debug.Log("[ClearEventMusic]");

            var command = new Welravia.ClearMusicCommand();
            command.SoundLayer = Welravia.SoundLayer.Event;

            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("ClearEventMusic End");
            Stop();
        }
    }

    /// <summary>
    /// 세상의 조각 배경음을 제거한다.
    /// 
    /// Sequencer:
    /// ClearStoneMusic()
    /// </summary>
    public class SequencerCommandClearStoneMusic : SequencerCommand
    {
        public SequencerCommandClearStoneMusic()
        {
        }

        public void Start()
        {
            Debug.Log("[ClearStoneMusic]");

            var command = new Welravia.ClearMusicCommand();
            command.SoundLayer = Welravia.SoundLayer.Stone;

            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("ClearStoneMusic End");
            Stop();
        }
    }

    /// <summary>
    /// 모든 배경음을 제거한다.
    /// 
    /// Sequencer:
    /// ClearAllMusic()
    /// </summary>
    public class SequencerCommandClearAllMusic : SequencerCommand
    {
        public SequencerCommandClearAllMusic()
        {
        }

        public void Start()
        {
            Debug.Log("[ClearAllMusic]");

            // Unlike ClearMusicCommand this carries no layer, so one publish addresses every
            // layer.
            var command = new Welravia.ClearAllMusicCommand();

            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("ClearAllMusic End");
            Stop();
        }
    }

    /// <summary>
    /// 효과음을 재생한다.
    /// 
    /// Sequencer:
    /// PlayEffectSound(SoundName)
    /// </summary>
    public class SequencerCommandPlayEffectSound : SequencerCommand
    {
        public SequencerCommandPlayEffectSound()
        {
        }

        public void Start()
        {
            Debug.Log("[PlayEffectSound] " + GetParameter(0));

            var command = new Welravia.PlayEffectSoundCommand();
            // The sound name is the first argument as written; nothing here checks that such a
            // sound exists.
            command.SoundName = GetParameter(0);
            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("[PlayEffectSound End]");
            Stop();
        }
    }

    /// <summary>
    /// 사운드 채널의 볼륨을 조정한다.
    /// 
    /// Sequencer:
    /// SetVolume(ChannelName, Volume)
    /// SetVolume(ChannelName, Volume, Duration)
    /// </summary>
    public class SequencerCommandSetVolume : SequencerCommand
    {
        public SequencerCommandSetVolume()
        {
        }

        public void Start()
        {
            Debug.Log("[SetVolume]");

            var command = new Welravia.SetVolumeCommand();
            command.ChannelName = GetParameter(0);
            command.Volume = GetParameterAsFloat(1);
            // In the two-argument form index 2 is absent, so Duration is GetParameterAsFloat's
            // fallback for a missing parameter; SetVolume(BGM, 0.5, 2) gives ChannelName "BGM",
            // Volume 0.5, Duration 2.
            command.Duration = GetParameterAsFloat(2);
            Debug.LogFormat("ChannelName : {0}, Volume : {1}, Duration : {2}", command.ChannelName, command.Volume, command.Duration);
            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("SetVolume End");
            Stop();
        }
    }

    /// <summary>
    /// 미니게임을 시작하고, 미니게임이 끝나면 종료한다.
    /// 
    /// Sequencer:
    /// StartMinigame(MinigameCategory, MinigameNumber, Timer, Goal)
    /// StartMinigame(MinigameCategory, MinigameNumber, Timer, Goal, Password)
    /// </summary>
    public class SequencerCommandStartMinigame : SequencerCommand
    {
        /// <summary>
        /// Holds the FinishMinigameCommand subscription from Start until this component is
        /// destroyed; stays null if Start never ran.
        /// </summary>
        private System.IDisposable _finishDisposer;

        public SequencerCommandStartMinigame()
        {
        }

        public void Start()
        {
            Debug.Log("[StartMinigame]");

            var command = new Welravia.StartMinigameCommand();
            // The category is converted from the first argument's text; the remaining arguments
            // are read by index as int, float, int and string.
            command.MinigameCategory = MMTools.ConvertStringToEnum<Welravia.MinigameCategory>(GetParameter(0));
            command.MinigameNumber = GetParameterAsInt(1);
            command.Timer = GetParameterAsFloat(2);
            command.Goal = GetParameterAsInt(3);
            // In the four-argument form index 4 is absent, so Password takes GetParameter's value
            // for a missing parameter.
            command.Password = GetParameter(4);
            Debug.LogFormat("MinigameCategory : {0}, MinigameNumber : {1}, Timer : {2}, Goal : {3}, Password : {4}",
                command.MinigameCategory, command.MinigameNumber, command.Timer, command.Goal, command.Password);

            // Subscribed before the start command is published, so a FinishMinigameCommand raised
            // while that publish is still being handled is not missed. Any FinishMinigameCommand
            // ends this command; category and number are not compared.
            _finishDisposer = uFrameKernel.EventAggregator.GetEvent<Welravia.FinishMinigameCommand>().Subscribe(_ =>
            {
                Debug.Log("StartMinigame End");
                Stop();
            });
            // No Stop here: the sequence stays on this command until the finish subscription
            // fires.
            uFrameKernel.EventAggregator.Publish(command);
        }

        public void OnDestroy()
        {
            // Guarded because OnDestroy can run without Start having subscribed; disposing keeps a
            // later FinishMinigameCommand from calling Stop on a destroyed command.
            if (_finishDisposer != null)
                _finishDisposer.Dispose();
        }
    }

    /// <summary>
    /// 비밀번호 미니게임의 힌트 또는 자물쇠 팝업을 연다.
    /// 
    /// Sequencer:
    /// ShowPasswordMiniGamePopup(HintType)
    /// ShowPasswordMiniGamePopup(HintType, GdeKey)
    /// </summary>
    public class SequencerCommandShowPasswordMiniGamePopup : SequencerCommand
    {
        public SequencerCommandShowPasswordMiniGamePopup()
        {
        }

        public void Start()
        {
            Debug.Log("[ShowPasswordMiniGamePopup]");

            var command = new Welravia.ShowPasswordMiniGamePopupCommand();
            command.hintType = GetParameter(0);
            // In the one-argument form index 1 is absent, so gdeKey takes GetParameter's value for
            // a missing parameter.
            command.gdeKey = GetParameter(1);
            Debug.LogFormat("hintType : {0}, gdeKey : {1}", command.hintType, command.gdeKey);
            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("ShowPasswordMiniGamePopup End");
            Stop();
        }
    }

    /// <summary>
    /// 아이소 좌표에 이펙트를 생성한다.
    /// 
    /// Sequencer:
    /// GenerateFx(FxName, PositionX, PositionY, Name, LoopDelay, PlayOnAwake)
    /// </summary>
    public class SequencerCommandGenerateFx : SequencerCommand
    {
        public SequencerCommandGenerateFx()
        {
        }

        public void Start()
        {
            Debug.Log("[GenerateFx]");

            var command = new Welravia.GenerateFxCommand();
            command.FxName = GetParameter(0);
            // Only X and Y come from the sequence and Z is fixed at 0, so GenerateFx(Spark, 3,
            // -1.5, ...) gives Position (3, -1.5, 0).
            command.Position = new Vector3(GetParameterAsFloat(1), GetParameterAsFloat(2), 0);
            command.Name = GetParameter(3);
            command.LoopDelay = GetParameterAsFloat(4);
            command.PlayOnAwake = GetParameterAsBool(5);
            Debug.LogFormat("FxName : {0}, Position : {1}, Name : {2}, LoopDelay : {3}, PlayOnAwake : {4}",
                command.FxName, command.Position, command.Name, command.LoopDelay, command.PlayOnAwake);
            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("GenerateFx End");
            Stop();
        }
    }

    /// <summary>
    /// 대상 오브젝트에 이펙트를 붙여 생성한다.
    /// 
    /// Sequencer:
    /// GenerateFxToTarget(FxName, TargetType, TargetName, Name, LoopDelay, PlayOnAwake)
    /// </summary>
    public class SequencerCommandGenerateFxToTarget : SequencerCommand
    {
        public SequencerCommandGenerateFxToTarget()
        {
        }

        public void Start()
        {
            Debug.Log("[GenerateFxToTarget]");

            var command = new Welravia.GenerateFxToTargetCommand();
            command.FxName = GetParameter(0);
            // The target is looked up when this command starts, from the object type named in the
            // second argument and the object name in the third; the published command carries the
            // object, not the names.
            command.TargetObject = MMTools.GetObject(MMTools.ConvertStringToEnum<Welravia.ObjectType>(GetParameter(1)), GetParameter(2));
            command.Name = GetParameter(3);
            // The trailing Name, LoopDelay and PlayOnAwake arguments sit at the same indexes as in
            // GenerateFx.
            command.LoopDelay = GetParameterAsFloat(4);
            command.PlayOnAwake = GetParameterAsBool(5);
            Debug.LogFormat("FxName : {0}, TargetObject : {1}, Name : {2}, LoopDelay : {3}, PlayOnAwake : {4}",
                command.FxName, command.TargetObject, command.Name, command.LoopDelay, command.PlayOnAwake);
            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("GenerateFxToTarget End");
            Stop();
        }
    }

    /// <summary>
    /// 생성된 이펙트를 재생(play)하거나 정지(stop)한다.
    /// 
    /// Sequencer:
    /// ControlFx(ObjectName, ControlCommand)
    /// </summary>
    public class SequencerCommandControlFx : SequencerCommand
    {
        public SequencerCommandControlFx()
        {
        }

        public void Start()
        {
            Debug.Log("[ControlFx]");

            var command = new Welravia.ControlFxCommand();
            command.ObjectName = GetParameter(0);
            // ControlCommand is forwarded as text; this command does not check it against play or
            // stop.
            command.ControlCommand = GetParameter(1);
            Debug.LogFormat("ObjectName : {0}, ControlCommand : {1}", command.ObjectName, command.ControlCommand);
            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("ControlFx End");
            Stop();
        }
    }

    /// <summary>
    /// 생성된 이펙트를 모두 제거한다.
    /// 
    /// Sequencer:
    /// ClearFx()
    /// </summary>
    public class SequencerCommandClearFx : SequencerCommand
    {
        public SequencerCommandClearFx()
        {
        }

        public void Start()
        {
            Debug.Log("[ClearFx]");

            // One parameterless command clears every generated effect.
            uFrameKernel.EventAggregator.Publish(new Welravia.ClearFxCommand());

            Debug.Log("ClearFx End");
            Stop();
        }
    }

    /// <summary>
    /// Awake, Start and OnDestroy do no work here; run from a sequence, this command does nothing
    /// and ends at once through Stop.
    /// </summary>
    public class SequencerCommandTempletet : SequencerCommand
    {
        public SequencerCommandTempletet()
        {
        }

        public void Awake()
        {
        }

        public void Start()
        {
            Stop();
        }

        public void OnDestroy()
        {
        }
    }
}
