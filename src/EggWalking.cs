/*
 * Moves an egg toward a randomly chosen object tagged "WalkingPoint" and picks a new one when
 * within 1.5 units. Points are gathered once in Start.
 */
using UnityEngine;
public class EggWalking : MonoBehaviour
{
    public GameObject[] target;
    private int randomPoint;
    public float smoothTime = 7.5f;
    Vector3 velocity = Vector3.zero;
    private Rigidbody rb;
    int maxTargets;
    // Use this for initialization
    void Start()
    {
        target = GameObject.FindGameObjectsWithTag("WalkingPoint");
        rb = gameObject.GetComponent<Rigidbody>();
        maxTargets = target.Length;
        randomPoint = Random.Range(0, maxTargets);
    }
    // Update is called once per frame
    void Update()
    {


        Vector3 targetPosition = target[randomPoint].transform.position;
        if (rb != null)
        {
            // SmoothDamp carries velocity between frames; smoothTime 7.5 sets roughly how many
            // seconds the approach takes.
            rb.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);
        }
        if (Vector3.Distance(transform.position, targetPosition) <= 1.5f)
        {
            // The new pick may repeat the current point.
            randomPoint = Random.Range(0, maxTargets);
        }
    }
}
