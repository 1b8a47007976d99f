/*
 * Creates the networked object for a chosen power-up at (x, y) with depth 9, but only on the game
 * server. The override receives the type and position from PowerUpsGenerator and maps each
 * PowerUpType case to a prefab path under PowerUps/, which PhotonNetwork.Instantiate loads by
 * name. A type with no case creates nothing.
 */
using UnityEngine;

public class PowerUpsGeneratorMultiplayer : PowerUpsGenerator
{

    /// <summary>
    /// Called by the base generator with an already chosen type and position.
    /// </summary>
    protected override void CreatePowerUpObjects(PowerUpType type, float x, float y)
    {
        // Other clients return here, so each power-up is created once, by the server, and
        // PhotonNetwork.Instantiate makes it appear for the other players in the room.
        if (!GameController.Instance.IsGameServer())
        {
            return;
        }

        // Each case uses the same position, identity rotation and group 0; only the prefab name
        // differs, and it must match a prefab in a Resources folder or Instantiate cannot find it.
        switch (type)
        {
            case PowerUpType.RecoveryMe:
                PhotonNetwork.Instantiate("PowerUps/PowerUpRecovery",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.ChargeMe:
                PhotonNetwork.Instantiate("PowerUps/PowerUpSpecial",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            // Effects on others and on oneself are separate prefabs, so each pair needs two
            // entries.
            case PowerUpType.SwitchControlOthers:
                PhotonNetwork.Instantiate("PowerUps/PowerUpSwitchOthers",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.SwitchControlMe:
                PhotonNetwork.Instantiate("PowerUps/PowerUpSwitch",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.GravityMe:
                PhotonNetwork.Instantiate("PowerUps/PowerUpGravity",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.GravityOthers:
                PhotonNetwork.Instantiate("PowerUps/PowerUpGravityOthers",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.BigMe:
                PhotonNetwork.Instantiate("PowerUps/PowerUpBig",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.SmallMe:
                PhotonNetwork.Instantiate("PowerUps/PowerUpSmall",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.SmallOthers:
                PhotonNetwork.Instantiate("PowerUps/PowerUpSmallOthers",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.FlexibleMe:
                PhotonNetwork.Instantiate("PowerUps/PowerUpFlexible",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.FlexibleOthers:
                PhotonNetwork.Instantiate("PowerUps/PowerUpFlexibleOthers",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            // Attack, Defense and Kick have no Me or Others variant and map to one prefab each.
            case PowerUpType.Attack:
                PhotonNetwork.Instantiate("PowerUps/PowerUpAttack",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.Defense:
                PhotonNetwork.Instantiate("PowerUps/PowerUpDefense",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.Kick:
                PhotonNetwork.Instantiate("PowerUps/PowerUpKick",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            // The three skull types each spawn their own prefab.
            case PowerUpType.Skull1:
                PhotonNetwork.Instantiate("PowerUps/PowerUpSkull1",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.Skull2:
                PhotonNetwork.Instantiate("PowerUps/PowerUpSkull2",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.Skull3:
                PhotonNetwork.Instantiate("PowerUps/PowerUpSkull3",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                // There is no default case: an unlisted type leaves the switch without spawning
                // anything.
                break;
        }
    }
}
