/*
 * Creates a persistent object named PunSupportLogger with a SupportLogging component and passes
 * this component's traffic-stats flag to it, unless one already exists.
 */
using UnityEngine;

public class SupportLogger : MonoBehaviour
{
    public bool LogTrafficStats = true;

    public void Start()
    {
        GameObject logger = GameObject.Find("PunSupportLogger");
        // If the object already exists, its flag is left unchanged.
        if (logger == null)
        {
            logger = new GameObject("PunSupportLogger");
            DontDestroyOnLoad(logger);
            SupportLogging supportClass = logger.AddComponent<SupportLogging>();
            supportClass.LogTrafficStats = LogTrafficStats;
        }
    }
}
