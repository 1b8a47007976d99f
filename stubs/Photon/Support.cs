// Stand-in for Photon PUN classic: the GizmoType enum of its GUI helpers and the SupportLogging component.
namespace ExitGames.Client.GUI {
	public enum GizmoType {
		WireSphere,
		Sphere,
		WireCube,
		Cube
	}
}

public class SupportLogging : UnityEngine.MonoBehaviour {
	public bool LogTrafficStats;
}
