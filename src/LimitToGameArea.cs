/*
 * Sets this body's velocity to zero on every physics step it spends outside a circle around
 * gameArea. The circle's radius is half of gameArea's x scale, read once at Start.
 */
using UnityEngine;

public class LimitToGameArea : MonoBehaviour
{
    public GameObject gameArea;

    private Vector2 _position;
    private float _radius;
    private Rigidbody2D _rb;

    private void Start()
    {
        _position = gameArea.transform.position;
        _radius = gameArea.transform.localScale.x * 0.5f;

        _rb = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        if (!withinArea())
        {
            _rb.velocity = Vector2.zero;
        }
    }

    private bool withinArea()
    {
        float a = Mathf.Pow(transform.position.x - _position.x, 2);
        float b = Mathf.Pow(transform.position.y - _position.y, 2);

        // Squared distances are compared to avoid a square root. For example, with radius 10 a
        // point at offset (6,8) gives 100, which is not below 100, so it counts as outside.
        return a + b < _radius * _radius;
    }
}
