using ExitGames.Client.Photon;
using UnityEngine;


public static class GameObjectExtensions
{
    /// <summary>
    /// Brings activeInHierarchy available as easy as activeSelf. Always good to know if you are disabled or not
    /// </summary>
    /// <param name="target">GameObject in question</param>
    /// <returns>is it disabled or not</returns>
    public static bool GetActive(this GameObject target)
    {
        // This is false when any parent is inactive, even if the object's own active flag is set.
        return target.activeInHierarchy;
    }
}
