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
            command.PlayPoint = GetParameter(0);
            command.SoundLayer = Welravia.SoundLayer.Level;
            Debug.Log("playPoint : " + command.PlayPoint);

            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("SetFieldMusic End");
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
            command.Duration = GetParameterAsFloat(2);
            Debug.LogFormat("ChannelName : {0}, Volume : {1}, Duration : {2}", command.ChannelName, command.Volume, command.Duration);
            uFrameKernel.EventAggregator.Publish(command);

            Debug.Log("SetVolume End");
            Stop();
        }
    }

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
