/*
 * The contract for an object that records the hooks attached to it. Hookable implements it.
 */
using UnityEngine;

internal interface IHookable
{
    bool IsHookedBy(GameObject gameObject);

    void AddHookedBy(GameObject gameObject);

    void RemoveHookedBy(GameObject gameObject);
}
