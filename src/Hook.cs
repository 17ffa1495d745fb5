/*
 * Base class for hooks that tie this object to a Hookable target with an AnchoredJoint2D and draw
 * a line between them. HookTo first releases any current hook. It then claims the target in both
 * HookedTo and the target's Hookable list, connects the joint and spawns the line.
 * ReleaseCurrentHook undoes the claim and removes the line. Subclasses must assign HookJoint
 * before hooking, since a null joint makes HookTo do nothing.
 */
using UnityEngine;

public abstract class Hook : MonoBehaviour, IHook
{
    [ReadOnly, SerializeField] private GameObject _hookedTo;
    [ReadOnly, SerializeField] private AnchoredJoint2D _hookJoint;

    /// <summary>
    /// Only reaches the joint when HookJoint is a SpringJoint2D.
    /// </summary>
    public float breakForce;

    public GameObject hookLinePrefab;
    protected GameObject hookLine;

    public GameObject HookedTo { get => _hookedTo; set => _hookedTo = value; }

    public AnchoredJoint2D HookJoint { get => _hookJoint; set => _hookJoint = value; }

    public virtual void HookTo(GameObject target)
        // Only generate a hook if the target is "Hookable" and not already hooked,
        // the hook is set, and the target has a rigidbody to hook to
        {
            // Releasing first means hooking a new target moves the hook instead of holding two
            // targets.
            if (HookedTo != null)
            {
                ReleaseCurrentHook();
            }

            Hookable hookable = target.GetComponent<Hookable>();

            // The earlier release has already removed this object from the old target's list, so
            // hooking the same target again passes the IsHookedBy check.
            if (
                hookable != null
                && !hookable.IsHookedBy(gameObject)
                && HookJoint != null
                && target.GetComponent<Rigidbody2D>() != null
            )
            {
                // Take over target
                HookedTo = target;
                hookable.AddHookedBy(gameObject);

                // Configure joint
                HookJoint.enableCollision = true;
                HookJoint.connectedBody = HookedTo.GetComponent<Rigidbody2D>();

                if (HookJoint is SpringJoint2D springJoint)
                {
                    springJoint.breakForce = breakForce;
                }
                else if (HookJoint is DistanceJoint2D distanceJoint)
                {
                    // With maxDistanceOnly set, the joint acts like a rope: the two bodies can
                    // come closer but cannot be more than 4 units apart.
                    distanceJoint.enabled = true;
                    distanceJoint.maxDistanceOnly = true;
                    distanceJoint.enableCollision = true;
                    distanceJoint.distance = 4.0f;
                }

                // Draw hook line
                hookLine = Instantiate(hookLinePrefab, transform);
                LineRenderer renderer = hookLine.GetComponent<LineRenderer>();
                renderer.SetPosition(0, transform.position);
                renderer.SetPosition(1, HookedTo.transform.position);
            }
        }

    public virtual void ReleaseCurrentHook()
    {
        if (hookLine != null)
        {
            Destroy(hookLine);
        }

        hookLine = null;

        // Requires a current target that carries a Hookable component.
        HookedTo.GetComponent<Hookable>().RemoveHookedBy(gameObject);

        HookedTo = null;
    }

    private void Update()
    {
        // hookLine exists only while hooked, so HookedTo is set whenever this branch runs.
        if (hookLine != null)
        {
            LineRenderer renderer = hookLine.GetComponent<LineRenderer>();
            renderer.SetPosition(0, transform.position);
            renderer.SetPosition(1, HookedTo.transform.position);
        }
    }
}
