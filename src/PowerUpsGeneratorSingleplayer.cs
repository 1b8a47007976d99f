/*
 * Overrides the base generator's CreatePowerUpObjects so that a power-up type becomes a prefab
 * instance. The method loads the prefab for the type from the Resources folder PowerUps and
 * instantiates it at the given x and y. Every case uses the same depth of 9 and a
 * default-constructed Quaternion, and only the prefab path differs between cases.
 */
using UnityEngine;

/// <summary>
/// The override uses x and y exactly as given and adds only a fixed z, so any placement rules stay
/// with the caller.
/// </summary>
public class PowerUpsGeneratorSingleplayer : PowerUpsGenerator {
    
    //createPowerUpObjects
    protected override void CreatePowerUpObjects(PowerUpsGenerator.PowerUpType type, float x, float y) {
    	// The instance is not kept or returned; the spawned prefab handles its own pickup.
		// Types without a case spawn nothing, so a new PowerUpType needs its own prefab case here.
		switch (type) {
	    	// Depth 9 is the z at which the singleplayer controller places the player and computer
	    	// ragdolls, so power-ups appear at the same z as the fighters.
	    	case PowerUpsGenerator.PowerUpType.RecoveryMe: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpRecovery", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
	    	// The prefab name does not always follow the enum name: ChargeMe loads the prefab
	    	// named Special.
	    	case PowerUpsGenerator.PowerUpType.ChargeMe: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpSpecial", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
	    	// Types ending in Others keep that suffix in the prefab name, while types ending in Me
	    	// drop it. For example, GravityMe loads PowerUpGravity and GravityOthers loads
	    	// PowerUpGravityOthers.
	    	case PowerUpsGenerator.PowerUpType.SwitchControlOthers: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpSwitchOthers", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
	    	case PowerUpsGenerator.PowerUpType.SwitchControlMe: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpSwitch", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;	    	
	    	case PowerUpsGenerator.PowerUpType.GravityMe: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpGravity", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
	    	case PowerUpsGenerator.PowerUpType.GravityOthers: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpGravityOthers", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
	    	// BigMe has no matching BigOthers case here, while SmallMe and SmallOthers both do.
	    	case PowerUpsGenerator.PowerUpType.BigMe: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpBig", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
	    	case PowerUpsGenerator.PowerUpType.SmallMe: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpSmall", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
	    	case PowerUpsGenerator.PowerUpType.SmallOthers: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpSmallOthers", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;	    	
	    	case PowerUpsGenerator.PowerUpType.FlexibleMe: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpFlexible", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
	    	case PowerUpsGenerator.PowerUpType.FlexibleOthers: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpFlexibleOthers", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
	    	case PowerUpsGenerator.PowerUpType.Attack: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpAttack", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
	    	case PowerUpsGenerator.PowerUpType.Defense: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpDefense", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
	    	case PowerUpsGenerator.PowerUpType.Kick: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpKick", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
	    	// Resources.Load returns null for a missing path, and Instantiate then throws, so each
	    	// string must name a prefab under a Resources folder.
	    	case PowerUpsGenerator.PowerUpType.Skull1: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpSkull1", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
	    	case PowerUpsGenerator.PowerUpType.Skull2: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpSkull2", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
	    	case PowerUpsGenerator.PowerUpType.Skull3: GameObject.Instantiate(Resources.Load("PowerUps/PowerUpSkull3", typeof(GameObject)), new Vector3(x, y, 9f), new Quaternion()); break;
    	}

   }
}
