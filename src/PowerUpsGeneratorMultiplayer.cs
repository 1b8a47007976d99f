using UnityEngine;

/// <summary>
/// Only the game server creates power-ups, through Photon so every client in the room gets them.
/// </summary>
public class PowerUpsGeneratorMultiplayer : PowerUpsGenerator
{

    protected override void CreatePowerUpObjects(PowerUpType type, float x, float y)
    {
        if (!GameController.Instance.IsGameServer())
        {
            return;
        }

        GameObject powerup = null;

        switch (type)
        {
            case PowerUpType.RecoveryMe:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpRecovery",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.ChargeMe:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpSpecial",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.SwitchControlOthers:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpSwitchOthers",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.SwitchControlMe:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpSwitch",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.GravityMe:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpGravity",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.GravityOthers:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpGravityOthers",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.BigMe:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpBig",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.SmallMe:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpSmall",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.SmallOthers:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpSmallOthers",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.FlexibleMe:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpFlexible",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.FlexibleOthers:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpFlexibleOthers",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.Attack:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpAttack",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.Defense:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpDefense",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.Kick:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpKick",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.Skull1:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpSkull1",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.Skull2:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpSkull2",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
            case PowerUpType.Skull3:
                powerup = PhotonNetwork.Instantiate("PowerUps/PowerUpSkull3",
                    new Vector3(x, y, 9), Quaternion.identity, 0);
                break;
        }
    }
}
