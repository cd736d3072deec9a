/*
 * Starts one camera shake and scales its strength every frame by how close Player is.
 */
using UnityEngine;


public class ShakeByDistance : MonoBehaviour
{
	public GameObject Player;
	public float Distance = 10.0f;

	private EZCameraShake.CameraShakeInstance _shakeInstance;

	void Start ()
	{
		_shakeInstance = EZCameraShake.CameraShaker.Instance.StartShake(2f, 14f, 0f);
	}

	void Update ()
	{
		var dist = Vector3.Distance(Player.transform.position, transform.position);

		// A distance of 4 with Distance 10 gives 0.6; a distance of 10 or more gives 0.
		_shakeInstance.ScaleMagnitude = 1f - Mathf.Clamp01(dist / Distance);
	}
}
