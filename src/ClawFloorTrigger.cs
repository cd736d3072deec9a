/*
 * Ends the claw's descent when it touches a Floor-tagged collider, switching to Idle and then
 * closing the claw.
 */
using UnityEngine;

public class ClawFloorTrigger : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Floor") && ClawHandler.Instance.CurrentClawMovementState == ClawHandler.ClawState.MoveDown)
		{
			ClawHandler.Instance.CurrentClawMovementState = ClawHandler.ClawState.Idle;
			ClawHandler.Instance.CloseClaw();
		}
	}
}
