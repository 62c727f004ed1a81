/*
 * A scene component that only carries a facing direction set in the inspector; Start just calls
 * the base.
 */
using Welravia;
using UnityEngine;
using UniRx;
using uFrame.Attributes;
using uFrame.Kernel;
using DynamicBinding;

public class Entrance : uFrameComponent {

    public ObjectDirection direction;

    protected override void Start()
    {
        base.Start();
	}
}
