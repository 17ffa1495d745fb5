/*
 * While enabled, moves this transform straight toward target at speed units per second, never
 * overshooting, and sets z to 0.
 */
using UnityEngine;

public class MoveToDestination : MonoBehaviour
{
    public GameObject target;
    public float speed;

    private void Update()
    {
        float step = speed * Time.deltaTime;
        transform.position = Vector2.MoveTowards(transform.position, target.transform.position, step);
    }
}
