using UnityEngine;

public class ShakeOnTrigger : MonoBehaviour
{
	private EZCameraShake.CameraShakeInstance _shakeInstance;

	void Start () {
		// Faded out at once, so nothing shakes until a Player-tagged collider enters; kept while
		// inactive so each entry fades it in again.
		_shakeInstance = EZCameraShake.CameraShaker.Instance.StartShake(2, 15, 2);
		_shakeInstance.StartFadeOut(0);
		_shakeInstance.DeleteOnInactive = false;
	}

	void OnTriggerEnter(Collider c)
	{
		if(c.CompareTag("Player"))
			_shakeInstance.StartFadeIn(1);
	}

	void OnTriggerExit(Collider c)
	{
		if(c.CompareTag("Player"))
			_shakeInstance.StartFadeOut(3);
	}
}
