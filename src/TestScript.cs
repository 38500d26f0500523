/*
 * Spawns 13 copies of tPrefab under pRnt, one at once and then one every 3 seconds, each at
 * whole-number x and y from 0 to 799 with z of 0.
 */
using UnityEngine;
using System.Collections;

public class TestScript : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(Respawner());
    }

    public GameObject tPrefab;
    public GameObject newResp;
    public Transform pRnt;

    public IEnumerator Respawner()
    {
        for (int spawnIndex = 0; spawnIndex < 13; spawnIndex++)
        {
            newResp = Instantiate(tPrefab, pRnt);

            newResp.transform.position = new Vector2(Random.Range(0, 800), Random.Range(0, 800));

            yield return new WaitForSeconds(3);
        }
    }

    private void Update()
    {

    }
}
