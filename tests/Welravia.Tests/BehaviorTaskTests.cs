// Tests of the Behavior Designer tasks (jobs 9.1–9.10 of the inventory): each task runs in a BehaviorTree
// component on a GameObject, as a tree asset would hold it.
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Welravia;
using Xunit;
using Task = BehaviorDesigner.Runtime.Tasks.Task;
using static FieldScenes;
using static Scenes;

public class BehaviorTaskTests
{
    /// <summary>Runs the tasks as a tree on the host until the tree ends, and gives its result.</summary>
    static TaskStatus Run(GameObject host, params Task[] tasks)
    {
        var tree = host.AddComponent<BehaviorTree>();
        tree.Tasks.AddRange(tasks);
        UnityHost.RunUntil(() => tree.ExecutionStatus == TaskStatus.Success || tree.ExecutionStatus == TaskStatus.Failure, 200);
        return tree.ExecutionStatus;
    }

    static GameObject Iso(float x, float y)
    {
        var go = new GameObject("Host");
        go.AddComponent<IsoObject>().Position = new Vector3(x, y, 0);
        return go;
    }

    [Fact] // 9.1
    public void MoveToPositionGlidesItsObjectToTheDestination()
    {
        Boot();
        var host = Iso(0, 0);
        Assert.Equal(TaskStatus.Success, Run(host, new MoveToPosition { destination = new Vector3(3, 4, 0), characterSpeed = 10 }));
        Assert.True(Vector3.Distance(new Vector3(3, 4, 0), host.GetComponent<IsoObject>().Position) < 0.01f);
    }

    [Fact] // 9.1: AwayFromTarget runs its run distance, not its square
    public void AwayFromTargetRunsItsDistanceFromTheTarget()
    {
        Boot();
        var host = Iso(0, 0);
        Assert.Equal(TaskStatus.Success, Run(host, new AwayFromTarget { target = new SharedGameObject { Value = Iso(-1, 0) }, speed = 6, runDistance = 3 }));
        Assert.InRange(host.GetComponent<IsoObject>().Position.x, 2.9f, 3.3f);
    }

    [Fact] // 9.2
    public void IsInBoundaryTellsWhetherItsObjectStandsInTheArea()
    {
        Boot();
        Assert.Equal(TaskStatus.Success, Run(Iso(1, 1), new IsInBoundary { boundary = new Rect(0, 0, 2, 2) }));
        Assert.Equal(TaskStatus.Failure, Run(Iso(3, 1), new IsInBoundary { boundary = new Rect(0, 0, 2, 2) }));
    }

    [Fact] // 9.3
    public void GetObjectWithNameFindsAFieldPositionByName()
    {
        Boot();
        var door = Kid(FieldScenes.Field, "Positions/Door");
        var found = new SharedGameObject();
        Run(new GameObject("Host"), new GetObjectWithName { objType = ObjectType.Position, name = "Door", result = found });
        Assert.Same(door, found.Value);
    }

    [Fact] // 9.4
    public void GenerateGameObjectMakesACopyUnderItsObjectAtTheIsoPlace()
    {
        Boot();
        var host = new GameObject("Host");
        var made = new SharedGameObject();
        Run(host, new GenerateGameObject { targetObject = UnityHost.NewPrefab("Crate", typeof(IsoObject)), positionToGenerate = new Vector3(2, 1, 0), generatedObject = made });
        Assert.Same(host.transform, made.Value.transform.parent);
        Assert.Equal(new Vector3(2, 1, 0), made.Value.GetComponent<IsoObject>().Position);
    }

    [Fact] // GenerateGameObject with nothing to copy
    public void GenerateGameObjectWithoutATemplateFailsAndMakesNothing()
    {
        Boot();
        var host = new GameObject("Host");
        Assert.Equal(TaskStatus.Failure, Run(host, new GenerateGameObject()));
        Assert.Equal(0, host.transform.childCount);
    }

    [Fact] // 9.5
    public void FadeOutFadesASpriteToClear()
    {
        Boot();
        var host = new GameObject("Sign");
        var sprite = host.AddComponent<SpriteRenderer>();
        Assert.Equal(TaskStatus.Success, Run(host, new FadeOut { target = host, duration = 0.5f }));
        Assert.Equal(0f, sprite.color.a);
    }

    [Fact] // 9.6
    public void PlayBoneAnimationPlaysTheClipForTheCharactersFacing()
    {
        Boot();
        var npc = Spawn("Stranger");
        Run(new GameObject("Host"), new PlayBoneAnimation { target = npc, animName = "Nod" });
        Assert.True(npc.GetComponentInChildren<SmoothMoves.BoneAnimation>().IsPlaying("Nod_1"));
    }

    [Fact] // 9.7
    public void CameraFxFadeInBringsTheScreenFilterBackToNeutral()
    {
        Boot();
        var filter = Camera.main.GetComponent<CameraFilter>();
        filter.SetFilter(Color.black);
        Assert.Equal(TaskStatus.Success, Run(new GameObject("Host"), new CameraFxFadeIn { duration = 0.5f }));
        Assert.Equal(Color.gray, filter.FilterColor);
    }

    [Fact] // 9.8
    public void PlaySfxAsksForItsSoundEffect()
    {
        Boot();
        var sounds = Catch<PlayEffectSoundCommand>();
        Run(new GameObject("Host"), new PlaySFX { sfxName = "Door" });
        Assert.Equal("Door", sounds.Single().SoundName);
    }

    [Fact] // 9.9
    public void SendEventToParentReachesTheParentsTree()
    {
        Boot();
        var parent = new GameObject("Manager");
        var heard = 0;
        parent.AddComponent<BehaviorTree>().RegisterEvent("FinishChasing", () => heard++);
        Run(Kid(parent, "Chaser"), new SendEventToParent { eventName = "FinishChasing" });
        Assert.Equal(1, heard);
    }

    [Fact] // 9.10
    public void MinigameStateEndsInSuccessWithTheFailuresCounted()
    {
        Boot();
        var cleared = Catch<AnalyticsMinigameClearEvent>();
        var result = new SharedBool();
        var tree = new GameObject("Minigame").AddComponent<BehaviorTree>();
        tree.Tasks.Add(new MinigameState { minigameResult = result });
        UnityHost.RunFrames(2);
        Pub(new MinigameOverEvent());
        Pub(new MinigameSuccessEvent());
        UnityHost.RunFrames(2);
        Assert.Equal(TaskStatus.Success, tree.ExecutionStatus);
        Assert.True(result.Value);
        Assert.Equal(1, cleared.Single().FailCount);
    }
}
