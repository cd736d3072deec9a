/*
 * Pulses a UI element's scale between its starting scale and that scale times Size, moving at
 * Speed units per second. It keeps running when Endless is set. Otherwise it waits until Pulse5
 * pulses it for about five seconds, or SinglePulse makes one round trip, and each ends at the
 * starting scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScaler : MonoBehaviour {

	Image IMG;
	Transform TR;
	Vector3 ls;
	bool S;
	public bool Endless;
	float tim;
	public float Size = 0.1f;
	public float Speed = 2;
	public bool SinglePulseBool;
	bool Pulse_5;
	bool Pulse_Single;
	public bool Shrink;
    float Dis1;
    float Dis2;
    bool SetupDone;

	void Awake () {
		Setup();
	}

	void Setup() {
		if(SetupDone == false) {
			TR = transform;
			IMG = GetComponent<Image>();
			ls = transform.localScale;

			if(Endless == false) {
				enabled = false;
			}

			SetupDone = true;
		}
	}

	void Update () {
		if(Shrink) {
			TR.localScale = Vector3.MoveTowards(TR.localScale, ls, Time.deltaTime * Speed);
		}
		else {
			TR.localScale = Vector3.MoveTowards(TR.localScale, ls * Size, Time.deltaTime * Speed);
		}

		Dis1 = Vector3.Distance(TR.localScale, ls);
		Dis2 = Vector3.Distance(TR.localScale, ls * Size);

		// Within 0.025 of either end the direction flips, so the scale bounces between the two
		// targets.
		if(Dis1 < 0.025f) {
			Shrink = false;
		}
		if(Dis2 < 0.025f) {
			Shrink = true;
		}

		if(Pulse_5) {
			tim += Time.deltaTime;
			if(tim > 5 && Dis1 < 0.025f) {
				tim = 0;
				TR.localScale = ls;
				enabled = false;
			}
		}

		if(Pulse_Single) {
			if(Dis2 < 0.025f) {
				SinglePulseBool = true;
			}
			if(SinglePulseBool && Dis1 < 0.025f) {
				TR.localScale = ls;
				Pulse_Single = false;
				SinglePulseBool = false;
				enabled = false;
			}

		}

	}

	/// <summary>
	/// Disabling always restores the starting scale captured in Setup.
	/// </summary>
	void OnDisable() {
		TR.localScale = ls;
	}

	public void Pulse5() {
		// Setup may not have run yet if the object was never active, and ls must be captured
		// before the scale is reset.
		Setup();
		if(TR == null) {
			TR = transform;
		}
		TR.localScale = ls;
		Pulse_5 = true;
		Pulse_Single = false;
		tim = 0;
		enabled = true;
	}

	public void SinglePulse() {
		Setup();
		if(TR == null) {
			TR = transform;
		}
		TR.localScale = ls;
		Pulse_Single = true;
		tim = 0;
		enabled = true;
	}

}
