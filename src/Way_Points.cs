/*
 * Moves its object toward each node in turn at speed units per second, taking the next node within
 * 0.01 and wrapping from the last to the first.
 */
using UnityEngine;

public class Way_Points : MonoBehaviour
{
    public Transform[] nodes;
    public float speed = 1f;
    int currentNode = 0;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, nodes[currentNode].position, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, nodes[currentNode].position) < 0.01f)
            checkAndChangeNextNode();
    }

    public void checkAndChangeNextNode()
    {
        currentNode = (currentNode + 1) % nodes.Length;
    }
}
