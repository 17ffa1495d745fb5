/*
 * Places starCount stars at random points inside spawnArea, rejecting points near blockedArea.
 * Each star gets a random scale, and its gravity is then recalculated automatically.
 */
using UnityEngine;

public class SpawnStars : MonoBehaviour
{
    public GameObject starPrefab;
    public GameObject spawnArea;
    public GameObject blockedArea;
    public int starCount = 100;

    // Start is called before the first frame update
    private void Start()
    {
        Spawn();
    }

    private void Spawn()
    {
        int successfulSpawns = 0;
        // Rejected points do not count, so the loop only ends once exactly starCount stars exist.
        while (successfulSpawns < starCount)
        {
            // The point lies in a sphere whose radius is half of spawnArea's x scale. After
            // offsetting, z is set to 0 to place the point on the plane.
            Vector3 starSpawn = Random.insideUnitSphere * spawnArea.transform.localScale.x * 0.5f;
            starSpawn += spawnArea.transform.position;
            starSpawn.z = 0;

            if (!withinCircle(blockedArea, starSpawn))
            {
                GameObject star = Instantiate(starPrefab, starSpawn, Quaternion.identity, transform);
                float starScale = Random.Range(0.4f, 2.0f);
                star.transform.localScale = new Vector3(starScale, starScale, starScale);
                // Setting this property reruns SetAutomaticGravity after the new scale is applied,
                // so the star's size feeds into its minimum effect radius.
                star.GetComponent<StarGravityField>().AutomaticGravityCalculation = true;
                successfulSpawns++;
            }
        }
    }

    private bool withinCircle(GameObject go, Vector3 position)
    {
        Vector3 center = go.transform.position;

        float a = Mathf.Pow(position.x - center.x, 2);
        float b = Mathf.Pow(position.y - center.y, 2);

        // The rejection radius is blockedArea's full x scale. For example, a scale of 4 rejects
        // points closer than 4 units to its centre.
        return Mathf.Sqrt(a + b) < blockedArea.transform.localScale.x;
    }
}
