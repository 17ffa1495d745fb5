/*
 * Records which objects currently hook this one, with no duplicates. Add and Remove check
 * membership first, so repeated calls have no effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hookable : MonoBehaviour, IHookable
{
    [ReadOnly, SerializeField] private List<GameObject> _hookedBy;

    public bool IsHookedBy(GameObject gameObject)
    {
        return _hookedBy.Contains(gameObject);
    }

    public void AddHookedBy(GameObject gameObject)
    {
        if (!IsHookedBy(gameObject))
        {
            _hookedBy.Add(gameObject);
        }
    }

    public void RemoveHookedBy(GameObject gameObject)
    {
        if (IsHookedBy(gameObject))
        {
            _hookedBy.Remove(gameObject);
        }
    }
}
