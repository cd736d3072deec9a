using UnityEngine;

/// <summary>
/// The belt: while enabled it carries every rigidbody lying on its trigger along its forward
/// direction at Speed units per second.
/// </summary>
public class ConveyorScript : MonoBehaviour
{
    public float Speed = 2f;

    void OnTriggerStay(Collider other)
    {
        // Trigger messages reach disabled scripts too, so the switch is checked here.
        if (!enabled)
        {
            return;
        }

        Rigidbody rb = other.GetComponent<Rigidbody>();
        if (rb != null)
        {
            rb.MovePosition(rb.position + transform.forward * Speed * Time.deltaTime);
        }
    }
}
