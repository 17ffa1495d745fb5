/*
 * Ties this object to hookTarget with a SpringJoint2D added at Start and draws a line to it. When
 * that joint breaks, OnJointBreak2D removes the line and adds a fresh, disabled, unconnected
 * joint. OnHook needs that empty joint before it searches. The Hook input then connects it to the
 * first other Player-layer collider within hookRange and draws a separate hookLine.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class HookToGemini : MonoBehaviour
{
    public GameObject hookTarget;
    [ReadOnly, SerializeField] private SpringJoint2D hook;
    public float breakForce = Mathf.Infinity;
    public GameObject linePrefab;
    private GameObject line;

    private float initialDistance;

    public float hookRange = 3f;
    public float hookInterval = 2.0f;

    private GameControls _controls;
    private double lastHook;

    public GameObject hookLinePrefab;
    private GameObject hookLine;

    private void Start()
    {
        GameObject controlsController = GameObject.Find("GameControlsController");
        _controls = controlsController.GetComponent<GameControlsController>().controls;

        _controls.PlayerControls.Hook.performed += OnHook;

        // The joint exists only after Start has added it at runtime, and OnHook reads it.
        hook = gameObject.AddComponent<SpringJoint2D>();

        hook.enableCollision = true;
        hook.connectedBody = hookTarget.GetComponent<Rigidbody2D>();
        hook.breakForce = breakForce;

        initialDistance = hook.distance;

        line = Instantiate(linePrefab, transform);
        LineRenderer renderer = line.GetComponent<LineRenderer>();
        renderer.SetPosition(0, transform.position);
        renderer.SetPosition(1, hookTarget.transform.position);
    }

    private void OnHook(InputAction.CallbackContext ctx)
    {
        // lastHook starts at 0. With the 2 second interval, a press at time 5 passes only if
        // lastHook is earlier than 3.
        if (hook.connectedBody == null && lastHook < ctx.time - hookInterval)
        {
            foreach (Collider2D target in Physics2D.OverlapCircleAll(transform.position, hookRange, LayerMask.GetMask("Player")))
            {
                // OverlapCircleAll can return this object's own collider when it is on the Player
                // layer, so that collider is skipped.
                if (target != null && target != GetComponent<Collider2D>())
                {
                    hook.connectedBody = target.gameObject.GetComponent<Rigidbody2D>();
                    hook.enabled = true;

                    hookLine = Instantiate(hookLinePrefab, transform);
                    LineRenderer renderer = hookLine.GetComponent<LineRenderer>();
                    renderer.SetPosition(0, transform.position);
                    renderer.SetPosition(1, hook.connectedBody.position);
                    break;
                }
                else
                {
                    lastHook = ctx.time;
                }
            }
        }
    }

    private void OnJointBreak2D(Joint2D brokenJoint)
    {
        Destroy(line);
        line = null;

        // The broken joint is destroyed: a new one, not connected, lets Hook hook again
        hook = gameObject.AddComponent<SpringJoint2D>();
        // The new joint stays disabled until OnHook connects it and enables it.
        hook.enabled = false;
        hook.breakForce = breakForce;
    }

    private void Update()
    {
        // After a break, line is null, so this loop only moves the original line and never
        // hookLine.
        if (line != null)
        {
            LineRenderer renderer = line.GetComponent<LineRenderer>();
            renderer.SetPosition(0, transform.position);
            renderer.SetPosition(1, hookTarget.transform.position);
        }
    }
}
