/*
 * Makes a pickup that spins its Bg2Img child and, on the first trigger contact, applies its Type
 * to the touching player through GameController, then removes itself. The player is found by
 * parsing the contacting rigidbody's tag as an integer id and looking it up in GameController's
 * player dictionaries.
 */
using UnityEngine;

public class PowerUpScript : MonoBehaviour {

	public PowerUpsGenerator.PowerUpType Type;
	GameObject bgObject;

	// Use this for initialization
	void Start () {
		foreach (Transform child in transform)
		{			
			if (child.name == "Bg2Img")
			{
				bgObject = child.gameObject;
			}
		}
	}

	void Update() {
		// Turns the background 30 degrees per second regardless of frame rate; Start must have
		// found a child named Bg2Img.
		bgObject.transform.Rotate (Vector3.back, 30 * Time.deltaTime);
	}

	void OnTriggerEnter2D(Collider2D c) {
		Rigidbody2D rb = c.GetComponent<Rigidbody2D>();
		Debug.Log ("POWER UP" + rb.tag);
		// The tag must be an integer string such as "2"; otherwise Convert.ToInt32 throws and the
		// Destroy below is never reached.
		int id = System.Convert.ToInt32 (rb.tag);
		GameObject playerGameObject = null;
		GameController.Instance.PlayersGameObjects.TryGetValue (id, out playerGameObject);
		GLPlayer player = null;
		// TryGetValue leaves player null when the id is unknown, and that null is passed on to
		// GameController.
		GameController.Instance.Players.TryGetValue (id, out player);
		// For paired types the flag is true for the Others variant and false for the Me variant;
		// Skull types match no case but still reach the Destroy below.
		switch (Type) {
		case PowerUpsGenerator.PowerUpType.RecoveryMe:
			GameController.Instance.RecoverLife(player);
			break;
		case PowerUpsGenerator.PowerUpType.ChargeMe:
			GameController.Instance.Recharge(player);
			break;
		case PowerUpsGenerator.PowerUpType.SwitchControlOthers:
			GameController.Instance.SetSwitchedControl(player, true);
			break;
		case PowerUpsGenerator.PowerUpType.SwitchControlMe:
			GameController.Instance.SetSwitchedControl(player, false);
			break;
		case PowerUpsGenerator.PowerUpType.GravityMe:
			GameController.Instance.SetHeavy(player, false);
			break;
		case PowerUpsGenerator.PowerUpType.GravityOthers:
			GameController.Instance.SetHeavy(player, true);
			break;
		case PowerUpsGenerator.PowerUpType.BigMe:
			GameController.Instance.SetBig(player, false);
			break;
		case PowerUpsGenerator.PowerUpType.SmallMe:
			GameController.Instance.SetSmall(player, false);
			break;
		case PowerUpsGenerator.PowerUpType.SmallOthers:
			GameController.Instance.SetSmall(player, true);
			break;
		case PowerUpsGenerator.PowerUpType.FlexibleMe:
			GameController.Instance.SetFlexible(player, false);
			break;
		case PowerUpsGenerator.PowerUpType.FlexibleOthers:
			GameController.Instance.SetFlexible(player, true);
			break;
		case PowerUpsGenerator.PowerUpType.Attack:
			GameController.Instance.AttackUpgrade(player);
			break;
		case PowerUpsGenerator.PowerUpType.Defense:
			GameController.Instance.DefenseUpgrade(player);
			break;
		case PowerUpsGenerator.PowerUpType.Kick:
			GameController.Instance.KickUpgrade(player);
			break;
		}
		Destroy (this.gameObject);
	}
}
