using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// A player-driven rope hook. The first press attaches to a Hookable in range, and the next press
/// releases it.
/// </summary>
public class PlayerHook : Hook
{
    public float hookRange = 3.0f;
    public float hookInterval = 2.0f;

    private GameControls _controls;
    private double lastHook;

    private void Start()
    {
        // The joint starts disabled. HookTo enables it once a target is taken.
        HookJoint = CreateDistanceJoint();

        // Input callbacks
        GameObject controlsController = GameObject.Find("GameControlsController");
        _controls = controlsController.GetComponent<GameControlsController>().controls;
        _controls.PlayerControls.Hook.performed += OnHook;
    }

    private void OnHook(InputAction.CallbackContext ctx)
    {
        if (HookedTo == null)
        {
            if (HookJoint != null && HookJoint.connectedBody == null && lastHook < ctx.time - hookInterval)
            // Only generate a hook if there is a joint, nothing already hooked and the last hook was long enough ago
            {
                // No layer mask is used, so any collider within hookRange is considered, in the
                // order returned.
                foreach (Collider2D target in Physics2D.OverlapCircleAll(transform.position, hookRange))
                {
                    if (target.gameObject != null                                                   // Only hook if target exists and is hookable
                        && target.gameObject.GetComponent<Hookable>() != null
                        && target.gameObject != gameObject                                          // Don't hook player
                        && target.GetComponent<Collider2D>() != null)                               // Only hook to object if it actually has a collider (weird bug)
                    {
                        HookTo(target.gameObject);
                        // Found is set for any Hookable taken, not only Castor.
                        GameObject.Find("GameStateController").GetComponent<GameStateController>().SetGameState(GameStateController.GameState.Found);
                        return; // Don't continue looping after found a suitable target
                    }
                }
            }
        }
        else // Already attached to something, release if second hook button is pressed
        {
            // "Rho" is found by name. If Rho also holds the target, letting go counts as delivery
            // (Released); otherwise the game goes back to Searching.
            if (HookedTo.GetComponent<Hookable>().IsHookedBy(GameObject.Find("Rho")))
            {
                GameObject.Find("GameStateController").GetComponent<GameStateController>().SetGameState(GameStateController.GameState.Released);
            }
            else
            {
                GameObject.Find("GameStateController").GetComponent<GameStateController>().SetGameState(GameStateController.GameState.Searching);
            }

            ReleaseCurrentHook();
            // ReleaseCurrentHook leaves the joint alone. Clearing and disabling it here ends the
            // physical link and lets the connectedBody check pass on the next press.
            HookJoint.connectedBody = null;
            HookJoint.enabled = false;
        }
    }

    private void OnJointBreak2D(Joint2D brokenJoint)
    {
        // The broken joint is removed by physics. The bookkeeping is cleared and a fresh disabled
        // joint is created for the next hook.
        ReleaseCurrentHook();
        HookJoint = CreateDistanceJoint();
    }

    private DistanceJoint2D CreateDistanceJoint()
    {
        DistanceJoint2D newHookJoint = gameObject.AddComponent<DistanceJoint2D>();
        newHookJoint.enabled = false;
        return newHookJoint;
    }
}
