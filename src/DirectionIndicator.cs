using UnityEngine;

public class DirectionIndicator : MonoBehaviour
{
    public GameObject direction;

    // Update is called once per frame
    private void Update()
    {
        transform.up = direction.transform.position - transform.position;
    }
}
