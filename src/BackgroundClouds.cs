/*
 * Drifts an object sideways each frame by move2, optionally spinning it. Once it passes MaxXLeft
 * while moving left, or MaxXRight while moving right, it either respawns through SetDirection or
 * disables the component. Start copies move into move2 and records StartScale, which SetDirection
 * mirrors so the object faces its new heading. For an ItemTap marked FlyingEgg, leaving the screen
 * also clears RandomEvents.Instance.EventRunning.
 */
using System;
using UnityEngine;

public class BackgroundClouds : MonoBehaviour
{

	public Vector3 move;
	public float MaxXLeft, MaxXRight, SpawnXLeft, SpawnXRight, MinY, MaxY;
	public bool Rotation;
	public bool BothDirections;
	public bool CanSpawn = true;
	private Transform Tr;
	public Vector3 move2;
	public bool RandomizeSize;
	public Vector3 StartScale;
	public int DirectionOveride;
	ItemTap IT;


	void Start()
	{
		IT = GetComponent<ItemTap>();
		Tr = transform;
		move2 = move;
		if (RandomizeSize)
		{
			// Each axis is drawn within ±25% of its current value. For example, a scale x of 2
			// becomes something between 1.5 and 2.5.
			Tr.localScale = new Vector3(UnityEngine.Random.Range(Tr.localScale.x - Tr.localScale.x / 4, Tr.localScale.x + Tr.localScale.x / 4), UnityEngine.Random.Range(Tr.localScale.y - Tr.localScale.y / 4, Tr.localScale.y + Tr.localScale.y / 4), UnityEngine.Random.Range(Tr.localScale.z - Tr.localScale.z / 4, Tr.localScale.z + Tr.localScale.z / 4));
		}

		StartScale = Tr.localScale;
		if (!CanSpawn)
		{
			enabled = false;
		}
	}

	public void SetDirection(int Xoveride = 0)
	{
		// Integer Range excludes 10, so Rnd is 0–9 and the left spawn wins half the time.
		// DirectionOveride 1 forces the left spawn and 2 forces the right one. Without
		// BothDirections every respawn is on the right.
		int Rnd = UnityEngine.Random.Range(0, 10);
		if (DirectionOveride == 1)
			Rnd = 3;
		if (DirectionOveride == 2)
			Rnd = 6;
		if (Rnd < 5 && BothDirections)
		{
			move2 = new Vector3(Mathf.Abs(UnityEngine.Random.Range(move.x - move.x / 4, move.x + move.x / 4)), UnityEngine.Random.Range(-move.y, move.y), UnityEngine.Random.Range(move.z - move.z / 4, move.z + move.z / 4));
			// Random.Range(0, 2) on ints yields 0 or 1, so the spawn x sits zero or one unit past
			// SpawnXLeft, plus Xoveride.
			Tr.position = new Vector3(SpawnXLeft - UnityEngine.Random.Range(0, 2) - Xoveride, UnityEngine.Random.Range(MinY, MaxY), 0);
			Tr.localScale = new Vector3(-StartScale.x, StartScale.y, StartScale.z);
		}
		else
		{
			move2 = new Vector3(-Mathf.Abs(UnityEngine.Random.Range(move.x - move.x / 4, move.x + move.x / 4)), UnityEngine.Random.Range(-move.y, move.y), UnityEngine.Random.Range(move.z - move.z / 4, move.z + move.z / 4));
			Tr.position = new Vector3(SpawnXRight + UnityEngine.Random.Range(0, 2) + Xoveride, UnityEngine.Random.Range(MinY, MaxY), 0);
			Tr.localScale = new Vector3(StartScale.x, StartScale.y, StartScale.z);
		}

	}

	void Update()
	{
		Tr.Translate(move2 * Time.deltaTime);
		if (Rotation)
		{
			Tr.Rotate(0, 0, 200 * Time.deltaTime);
		}
		// When move2.x is exactly 0 neither edge check runs, so the object never respawns.
		if (move2.x < 0)
		{
			if (Tr.position.x < MaxXLeft)
			{
				if (IT != null)
				{
					if (IT.ThisItem == ItemTap.ThisItems.FlyingEgg)
					{
                        RandomEvents.Instance.EventRunning = false;

					}
				}
				if (CanSpawn)
				{
					SetDirection();
				}
				else
				{
					enabled = false;
				}
			}
		}
		if (move2.x > 0)
		{
			if (Tr.position.x > MaxXRight)
			{
				if (IT != null)
				{
					if (IT.ThisItem == ItemTap.ThisItems.FlyingEgg)
					{
						RandomEvents.Instance.EventRunning = false;

					}
				}
				if (CanSpawn)
				{
					SetDirection();

				}
				else
				{
					enabled = false;
				}
			}
		}
	}
}
