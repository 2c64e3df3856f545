/*
 * Answers the GenerateEnemy message by creating a random enemy prefab at a random spawn point,
 * using that point's position and rotation.
 */
using System.Collections;
using UnityEngine;

public class EnemyController : MonoBehaviour 
{

    public GameObject[] generateposition;
    public GameObject[] enemy;
    ArrayList positionsx;
    ArrayList positionsz;
    Vector3 positions;
    void Start()
    {
        positionsx= new ArrayList();
        positionsz= new ArrayList();
    }
    void Update()
    {
    
    }
    void GenerateEnemy()
    {
        // The integer Random.Range excludes its maximum, so each index is valid; an empty array
        // makes the indexing fail.
        GameObject spawnPoint = generateposition[Random.Range(0, generateposition.Length)];
        positions = spawnPoint.transform.position;
        Instantiate(enemy[Random.Range(0, enemy.Length)], positions, spawnPoint.transform.rotation);
    }
}
