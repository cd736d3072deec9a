/*
 * Each press of left Shift fires one camera shake with the set magnitude, roughness and fade-out
 * time.
 */
using UnityEngine;

public class ShakeOnKeyPress : MonoBehaviour
{
	public float Magnitude = 2.0f;
	public float Roughness = 10.0f;
	public float FadeOutTime = 5.0f;

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.LeftShift))
			EZCameraShake.CameraShaker.Instance.ShakeOnce(Magnitude,Roughness,0, FadeOutTime);
	}
}
