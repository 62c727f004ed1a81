/*
 * Turns the target's CharacterAutoAction to one of eight directions, mirroring the right-hand ones
 * onto left-hand animations.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("Welravia")]
public class SetBoneAnimationDirection : Action
{
   public SharedGameObject target;
   public SharedInt direction;
   private CharacterAutoAction _characterAutoAction;

   public override TaskStatus OnUpdate() {
       _characterAutoAction = target.Value.GetComponent<CharacterAutoAction>();
       if (_characterAutoAction == null) {
           _characterAutoAction = target.Value.GetComponentInChildren<CharacterAutoAction>();
           if (_characterAutoAction == null) {
               return TaskStatus.Failure;
           }
        }
       
        int dir = direction.Value;
        // Directions outside 0 to 7 fall back to 0.
        if (dir > 7 || dir < 0) {
            dir = 0;
        }

        // 5, 6 and 7 set flipToRight and map to 3, 2 and 1, so 6 plays animation index 2 flipped;
        // 0 to 4 play unflipped.
        if(dir > 4) {
            _characterAutoAction.flipToRight = true;
            dir = 8 - dir;
        } else {
            _characterAutoAction.flipToRight = false;
        }

        _characterAutoAction.SetFlipToRight(dir);
        _characterAutoAction.animIndex = dir;

       return TaskStatus.Success;
   }
}
