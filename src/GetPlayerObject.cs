/*
 * Finds the player by the Player tag, preferring the object named Player when several carry the
 * tag, and fails when none is chosen.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class GetPlayerObject : Action
{
    public SharedGameObject result;

    public override TaskStatus OnUpdate()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");

        // With several tagged objects, the last one named Player is kept; if none is named so, the
        // result stays null.
        if (objs.Length > 1)
        {
            result.Value = null;
            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i].name == "Player")
                {
                    result.Value = objs[i];
                }
            }
        }
        else if (objs.Length == 1)
        {
            // A lone tagged object is used whatever its name.
            result.Value = objs[0];
        }
        else
        {
            result.Value = null;
        }

        if (result.IsNone || result.Value == null)
            return TaskStatus.Failure;

        return TaskStatus.Success;
    }
}
