/*
 * Builds the special-skill object for the player whose id is this GameObject's tag. Each frame it
 * forwards Update to that object, and FireSpecialSkill calls the object's Fire.
 * GameControllerSingleplayer reads it through SpecialSkillActivator.
 */
using System;
using UnityEngine;

public class SpecialSkillScript : MonoBehaviour {

	//activator
	private GLSpecialSkill specialSkillActivator;
	
	//player
	private GLPlayer player;

	//awake
	private void Awake() {
		//get the specialSkillId
		int playerId = System.Convert.ToInt32(this.gameObject.tag);		
		player = null;
		// If the id is not among the controller's players, player stays null and Awake returns
		// without an activator, so Update and FireSpecialSkill then do nothing.
		GameController.Instance.Players.TryGetValue(playerId, out player);
		if (player == null) {
			return;
		}
		int specialSkillId = player.SpecialSkillId;
		int specialLvl = player.SpecialLvl;
		//create the activator
		switch (specialSkillId) {
			// Only skill ids 0 to 5 create an activator; any other id leaves it null.
			case 0: specialSkillActivator = new GLSpecialSkillPowerBall(specialLvl, player); break;
			case 1: specialSkillActivator = new GLSpecialSkillShield(specialLvl, player); break;
			case 2: specialSkillActivator = new GLSpecialSkillInvisible(specialLvl, player); break;
			case 3: specialSkillActivator = new GLSpecialSkillFireArms(specialLvl, player); break;
			case 4: specialSkillActivator = new GLSpecialSkillBig(specialLvl, player); break;
			case 5: specialSkillActivator = new GLSpecialSkillSmall(specialLvl, player); break;
		}
	} //awake()
	
	//update
	private void Update() {
		if (specialSkillActivator != null) {
			//send to activator
			specialSkillActivator.Update();
		}
	}
	
	//fire
	public void FireSpecialSkill() {
		if (player != null) {
		Debug.Log("special fired " + player.PlayerId);
		} else {
			Debug.Log("special fired  null");
		}
		if (specialSkillActivator != null) {
			specialSkillActivator.Fire();
		}
	}
	
	public GLSpecialSkill SpecialSkillActivator {
		get {
			return this.specialSkillActivator;
		}
	}
}
