/*
 * Each physics step, pulls every Player-layer rigidbody inside EffectRadius toward the star with a
 * force of the offset times SurfaceGravity. Because the offset is not normalized, the pull grows
 * with distance inside the radius. AutomaticGravityCalculation chooses whether radius and gravity
 * come from the manual fields or from random values set by SetAutomaticGravity.
 * SetAutomaticGravity runs in Awake and whenever the flag is set, and reads its random ranges from
 * the Range attributes on the private fields.
 */
#pragma warning disable IDE0044 // Add readonly keyword

using System.Reflection;
using UnityEngine;

public class StarGravityField : MonoBehaviour
{
    [Header("Manual gravity")]
    [Range(0.1f, 7f)]
    public float _manualEffectRadius = 2.0f;

    [Range(0.1f, 5f)]
    public float _manualSurfaceGravity = 2.0f;

    [Header("Automatic gravity calculation")]
    public bool _automaticGravityCalculation = true;

    [ReadOnly]
    [SerializeField]
    [Range(0.1f, 7f)]
    private float _automaticEffectRadius;

    [ReadOnly]
    [SerializeField]
    [Range(0.1f, 5f)]
    private float _automaticSurfaceGravity;

    public float minEffectRadiusBuffer = 1.5f;

    [Header("Debug output")]
    public Color gizmoColor = Color.red;

    public float EffectRadius { get => AutomaticGravityCalculation ? _automaticEffectRadius : _manualEffectRadius; }

    public float SurfaceGravity { get => AutomaticGravityCalculation ? _automaticSurfaceGravity : _manualSurfaceGravity; }

    public bool AutomaticGravityCalculation
    {
        get => _automaticGravityCalculation;
        set
        {
            _automaticGravityCalculation = value;
            SetAutomaticGravity();
        }
    }

    public void SetAutomaticGravity()
    {
        float starRadius = transform.localScale.x * 0.5f;

        float minEffectRadius = starRadius + minEffectRadiusBuffer;
        // Reflection reads the Range bounds on the field, so the random pick uses the same 0.1 to
        // 7 limits as the inspector slider.
        RangeAttribute attrEffectRadius = (RangeAttribute)typeof(StarGravityField).GetField("_automaticEffectRadius", BindingFlags.NonPublic | BindingFlags.Instance).GetCustomAttribute(typeof(RangeAttribute));
        // For example, scale 2 gives a minimum of 1 + 1.5 = 2.5, so a pick of 1.8 becomes 2.5
        // while a pick of 5 stays 5. A scale of 12 gives a minimum of 7.5, above the Range
        // maximum.
        _automaticEffectRadius = Mathf.Max(minEffectRadius, Random.Range(attrEffectRadius.min, attrEffectRadius.max));

        RangeAttribute attrSurfaceGravity = (RangeAttribute)typeof(StarGravityField).GetField("_automaticSurfaceGravity", BindingFlags.NonPublic | BindingFlags.Instance).GetCustomAttribute(typeof(RangeAttribute));
        _automaticSurfaceGravity = Random.Range(attrSurfaceGravity.min, attrSurfaceGravity.max);
    }

    private void Awake()
    {
        SetAutomaticGravity();
    }

    private void FixedUpdate()
    {
        Collider2D[] playerInRange = Physics2D.OverlapCircleAll(transform.position, EffectRadius, LayerMask.GetMask("Player"));

        foreach (Collider2D target in playerInRange)
        {
            // A player 3 units away is pulled three times as hard as one 1 unit away.
            Vector3 attractDirection = transform.position - target.transform.position;

            if (target.attachedRigidbody != null)
                target.attachedRigidbody.AddForce(attractDirection * SurfaceGravity);
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = gizmoColor;
        // Draws the current effect radius in the scene view, so it shows whichever source the flag
        // has chosen.
        Gizmos.DrawWireSphere(transform.position, EffectRadius);
    }
}
