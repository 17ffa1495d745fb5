/*
 * Reads the Move input into directionValue and applies it as a force on every physics step. At
 * most once per boostInterval, the Boost input adds a burst in that direction and starts a
 * coroutine that brakes against the current velocity. A new boost first stops the previous braking
 * coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerControls : MonoBehaviour
{
    public float thrust = 3.0f;
    public float boost = 10f;
    public float boostInterval = 2.0f;

    public ForceMode2D boostMode;

    private double lastBoost;

    public float boostSlowdownRate = 0.013f;

    private Rigidbody2D rb;

    private GameControls _controls;
    private Vector2 directionValue;
    private Coroutine lastBoostSlowdown;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void Awake()
    {
        GameObject controlsController = GameObject.Find("GameControlsController");
        _controls = controlsController.GetComponent<GameControlsController>().controls;

        _controls.PlayerControls.Move.performed += ctx => directionValue = ctx.ReadValue<Vector2>();
        _controls.PlayerControls.Move.canceled += ctx => directionValue = Vector2.zero;

        _controls.PlayerControls.Boost.performed += OnBoost;
    }

    private void FixedUpdate()
    {
        rb.AddForce(directionValue * thrust);
    }

    private void Update()
    {
    }

    private void OnBoost(InputAction.CallbackContext ctx)
    {
        // lastBoost starts at 0. With the 2 second interval, a boost at time 3 passes only if the
        // last one was before 1.
        if (lastBoost < ctx.time - boostInterval)
        {
            if (lastBoostSlowdown != null) StopCoroutine(lastBoostSlowdown);

            rb.AddForce(directionValue * boost, boostMode);
            lastBoostSlowdown = StartCoroutine(SlowDown(boost));
            lastBoost = ctx.time;
        }
    }

    private IEnumerator SlowDown(float boostVal)
    {
        // With boost 10 and a rate of 0.013, the loop runs 770 physics steps, since 10 / 0.013 is
        // about 769.2. Each step pushes against 1.3% of the velocity.
        while (boostVal > 0)
        {
            Vector2 slowDownForce = rb.velocity * -1.0f;
            rb.AddForce(slowDownForce * boostSlowdownRate, boostMode);
            boostVal -= boostSlowdownRate;

            yield return new WaitForFixedUpdate();
        }
    }
}
