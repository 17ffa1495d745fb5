// Stand-in for Unity's 2D physics (not Unity): bodies move by their velocity, overlap queries find circle
// colliders, and a joint keeps its connected body within its distance until the pull breaks it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum ForceMode2D
{
    Force,
    Impulse
}

public class Rigidbody2D : Component
{
    public float mass = 1;
    public Vector2 velocity;
    private Vector2 _force;

    public Vector2 position { get => transform.position; set => transform.position = value; }

    public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
    {
        if (mode == ForceMode2D.Impulse)
        {
            velocity += force / mass;
        }
        else
        {
            _force += force;
        }
    }

    internal void Step()
    {
        velocity += _force / mass * Time.deltaTime;
        _force = Vector2.zero;
        position += velocity * Time.deltaTime;
    }
}

public class Collider2D : Behaviour
{
    public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
}

public class Joint2D : Behaviour
{
    private Rigidbody2D _connectedBody;

    public float breakForce = Mathf.Infinity;
    public bool enableCollision;
    public float distance;

    // The distance is the one at the moment the body is connected
    public Rigidbody2D connectedBody
    {
        get => _connectedBody;
        set
        {
            _connectedBody = value;
            distance = value == null ? distance : Vector2.Distance(transform.position, value.position);
        }
    }

    internal void Step()
    {
        Vector2 offset = connectedBody.position - (Vector2)transform.position;
        float excess = offset.magnitude - distance;
        if (excess <= 0)
        {
            return;
        }
        if (connectedBody.mass * excess / (Time.deltaTime * Time.deltaTime) > breakForce)
        {
            Destroy(this);
            gameObject.components.ToList().ForEach(component => Engine.Send(component, "OnJointBreak2D", this));
            return;
        }
        Vector2 direction = offset.normalized;
        connectedBody.position -= direction * excess;
        connectedBody.velocity -= direction * Mathf.Max(0, Vector2.Dot(connectedBody.velocity, direction));
    }
}

public class AnchoredJoint2D : Joint2D
{ }

public class SpringJoint2D : AnchoredJoint2D
{ }

public class DistanceJoint2D : AnchoredJoint2D
{
    public bool maxDistanceOnly;
}

public class LineRenderer : Component
{
    public List<Vector3> positions;

    public void SetPosition(int index, Vector3 position)
    {
        while (positions.Count <= index)
        {
            positions.Add(position);
        }
        positions[index] = position;
    }
}

public struct LayerMask
{
    // The layers of the project's settings, declared by the game's scene code
    public static string[] layers = { "Default" };

    public static int NameToLayer(string layerName)
    {
        return System.Array.IndexOf(layers, layerName);
    }

    public static int GetMask(params string[] layerNames)
    {
        return layerNames.Sum(name => 1 << NameToLayer(name));
    }
}

public static class Physics2D
{
    public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
    {
        return Engine.objects.Where(o => (layerMask & (1 << o.layer)) != 0)
            .SelectMany(o => o.components.OfType<CircleCollider2D>())
            .Where(c => c.enabled && Vector2.Distance(point, c.transform.position) < radius + c.radius * c.transform.localScale.x)
            .ToArray();
    }

    internal static void Step()
    {
        List<Component> components = Engine.Components();
        foreach (Rigidbody2D body in components.OfType<Rigidbody2D>())
        {
            body.Step();
        }
        foreach (Joint2D joint in components.OfType<Joint2D>().Where(j => j.enabled && !j.destroyed && j.connectedBody != null))
        {
            joint.Step();
        }
    }
}
