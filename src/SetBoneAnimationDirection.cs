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
       
        if (direction.Value > 7 || direction.Value < 0) {
            direction.Value = 0;
        }

        if(direction.Value > 4) {
            _characterAutoAction.flipToRight = true;
            direction.Value = 8 - direction.Value;
        } else {
            _characterAutoAction.flipToRight = false;
        }

        _characterAutoAction.SetFlipToRight(direction.Value);
        _characterAutoAction.animIndex = direction.Value;

       return TaskStatus.Success;
   }
}
