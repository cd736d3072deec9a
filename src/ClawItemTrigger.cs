/*
 * When a collider tagged "Item" enters while the claw is empty, marks the item grabbed, stores it
 * on the claw, stops the descent and closes the claw.
 */
using UnityEngine;

public class ClawItemTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.tag);
        if (other.CompareTag("Item"))
        {
            if (ClawHandler.Instance.ItemInClaw == null)
            {
                other.GetComponent<Item>().ItemGrabbed();
                ClawHandler.Instance.ItemInClaw = other.GetComponent<Item>();
                ClawHandler.Instance.CurrentClawMovementState = ClawHandler.ClawState.Idle;
                ClawHandler.Instance.CloseClaw();
            }
        }
    }
}
