/*
 * Routes five sound command types from the event stream to overridable handlers. Setup subscribes
 * each command type to a virtual method that does nothing here, so a subclass supplies the
 * behavior by overriding those handlers. An override of Setup has to call base.Setup, or none of
 * the subscriptions are made.
 */
namespace Welravia
{
    using UnityEngine;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using UniRx;

    public class GameSoundServiceBase : SystemServiceMonoBehavior
    {
        public override void Setup()
        {
            base.Setup();
                this.OnEvent<PlayEffectSoundCommand>().Subscribe(PlayEffectSoundCommandHandler);
                this.OnEvent<ClearMusicCommand>().Subscribe(ClearMusicCommandHandler);
                this.OnEvent<ClearAllMusicCommand>().Subscribe(ClearAllMusicCommandHandler);
                this.OnEvent<SetVolumeCommand>().Subscribe(SetVolumeCommandHandler);
                this.OnEvent<SetMusicCommand>().Subscribe(SetMusicCommandHandler);
        }

        /// <summary>
        /// This is an empty default. Each handler runs whenever its matching command is published
        /// after Setup has run.
        /// </summary>
        public virtual void PlayEffectSoundCommandHandler(PlayEffectSoundCommand data)
        {
        }

        public virtual void ClearMusicCommandHandler(ClearMusicCommand data)
        {
        }

        public virtual void ClearAllMusicCommandHandler(ClearAllMusicCommand data)
        {
        }

        public virtual void SetVolumeCommandHandler(SetVolumeCommand data)
        {
        }

        public virtual void SetMusicCommandHandler(SetMusicCommand data)
        {
        }
    }
}
