/*
 * Periodically picks a random power-up type and a position inside the level and hands them to
 * CreatePowerUpObjects. Update counts frame time against a random interval drawn between minTime
 * and maxTime, and GeneratePowerUp chooses among the allowed types using the level size read in
 * Start.
 */
using UnityEngine;
using System.Collections;

public class PowerUpsGenerator : MonoBehaviour {

	public enum PowerUpType
	{
		RecoveryMe,
		ChargeMe,
		SwitchControlOthers,
		SwitchControlMe,
		GravityMe,
		GravityOthers,
		BigMe,
		SmallOthers,
		SmallMe,
		FlexibleOthers,
		FlexibleMe,
		Attack,
		Defense,
		Kick,
		Skull1,
		Skull2,
		Skull3
	}

	private float levelWidth;
	private float levelHeight;

	private float generationTime;
	private float generationDelta;
	// min and max delay between generated power-ups
	private float minTime = 5f;
	private float maxTime = 12f;

	// Use this for initialization
	void Start () {
		GameObject boundaries = GameObject.Find("Boundaries");
		BoundaryScript bScript = boundaries.GetComponent<BoundaryScript>();
		levelWidth = bScript.levelSize.x;
		levelHeight = bScript.levelSize.y;
		if (GameController.Instance.PowerUpsSpecialDisabled) {
			// With special power-ups disabled, intervals stretch to 5–15 seconds instead of 5–12.
			minTime = 5f;
			maxTime = 15f;
		}
		generationTime = Random.Range(minTime, maxTime);
	}
	
	// Update is called once per frame
	void Update () {
		if (generationDelta > generationTime)
		{
			generationDelta = 0;
			generationTime = Random.Range (minTime, maxTime);
			GeneratePowerUp ();
		}
		generationDelta += Time.deltaTime;
	}

	void GeneratePowerUp() {
		// The timer was already reset in Update, so a disabled spawn just waits for the next
		// interval.
		if (GameController.Instance.PowerUpsDisabled) return;
		ArrayList pows = new ArrayList ();
		pows.Add (PowerUpType.Attack);
		pows.Add (PowerUpType.Defense);
		pows.Add (PowerUpType.Kick);
		pows.Add (PowerUpType.RecoveryMe);
		pows.Add (PowerUpType.ChargeMe);
		if (!GameController.Instance.PowerUpsSpecialDisabled) {
			pows.Add (PowerUpType.Skull1);
			pows.Add (PowerUpType.Skull2);
		}
		System.Random random = new System.Random();
		PowerUpType pow = (PowerUpType)pows[random.Next(pows.Count)];
		// NextDouble is in [0,1), so x spans [-width/2, width/2); the 0.9 factor then pulls it
		// inward, e.g. width 20 gives x in [-9, 9).
		float x = (float)random.NextDouble () * levelWidth - levelWidth / 2 ;
		float y = (float)random.NextDouble () * levelHeight - levelHeight / 2;
		x *= 0.9f;
		y *= 0.9f;
		CreatePowerUpObjects (pow, x, y);
	}

	/// <summary>
	/// The body is empty, so nothing is placed unless an override handles the chosen type and
	/// coordinates.
	/// </summary>
	protected virtual void CreatePowerUpObjects(PowerUpType type, float x, float y) {
	}
}
