/*
 * Plays a sound effect by publishing a command carrying the sound name through uFrame's event
 * aggregator.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using uFrame.Kernel;
using Welravia;


[TaskDescription("plays effect sound")]
[TaskCategory("Welravia")]
public class PlaySFX : Action {
    public SharedString sfxName;
    private PlayEffectSoundCommand cmd;
    public override void OnAwake() {
        base.OnAwake();
         // One command is made at Awake and reused for every publish.
         this.cmd = new PlayEffectSoundCommand();
         this.cmd.SoundName = this.sfxName.Value;
    }
    public override TaskStatus OnUpdate() {
        // The name is copied again each update, so a change to the shared string after Awake is
        // picked up.
        this.cmd.SoundName = this.sfxName.Value;
        uFrameKernel.EventAggregator.Publish(this.cmd);
        return TaskStatus.Success;
    }
}
