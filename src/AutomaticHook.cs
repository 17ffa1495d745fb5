using UnityEngine;

public class AutomaticHook : Hook
{
    public float hookRange = 1.0f;

    private void Start()
    {
        HookJoint = CreateSpringJoint();
    }

    private void FixedUpdate()
    {
        if (HookedTo != null) return;

        foreach (Collider2D target in Physics2D.OverlapCircleAll(transform.position, hookRange))
        {
            if (target.GetComponent<Hookable>() != null
                && target.transform != transform.parent)                                         // Don't hook the one carrying this hook
            {
                HookTo(target.gameObject);
                if (HookedTo != null)
                {
                    GameObject.Find("GameStateController").GetComponent<GameStateController>().AutomaticHookHappend(gameObject);
                }
                return;
            }
        }
    }

    private void OnDisable()
    {
        // Let go, so that enabled again it catches anew
        if (HookedTo != null)
        {
            ReleaseCurrentHook();
            HookJoint.connectedBody = null;
        }
    }

    private void OnJointBreak2D(Joint2D brokenJoint)
    {
        ReleaseCurrentHook();
        HookJoint = CreateSpringJoint();
    }

    private SpringJoint2D CreateSpringJoint()
    {
        return gameObject.AddComponent<SpringJoint2D>();
    }
}
