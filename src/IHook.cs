/*
 * The contract a hook meets, with its target, its joint, and the hook and release operations. Hook
 * implements it.
 */
using UnityEngine;

internal interface IHook
{
    GameObject HookedTo { get; set; }
    AnchoredJoint2D HookJoint { get; set; }

    void HookTo(GameObject target);

    void ReleaseCurrentHook();
}
