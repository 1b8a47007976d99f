using UnityEngine;


namespace ExitGames.Client.GUI
{
    /// <summary>
    /// Internal class to draw debug Gizmos in different forms.
    /// </summary>
    public class GizmoTypeDrawer
    {
        /// <summary>
        /// Helper method to draw Gizmos with Gizmos.DrawSphere/DrawWireSphere or Gizmos.DrawCube/DrawWireCube
        /// </summary>
        public static void Draw(Vector3 center, GizmoType type, Color color, float size)
        {
            // The color is set before the switch, so it applies to whichever shape is drawn.
            Gizmos.color = color;
            // Any other GizmoType value draws nothing.
            switch (type)
            {
                case GizmoType.Cube:
                    Gizmos.DrawCube(center, Vector3.one*size);
                    break;
                case GizmoType.Sphere:
                    // Size is a diameter: spheres use half of it as radius, so they span the same
                    // width as a cube of that size.
                    Gizmos.DrawSphere(center, size*0.5f);
                    break;
                case GizmoType.WireCube:
                    Gizmos.DrawWireCube(center, Vector3.one*size);
                    break;
                case GizmoType.WireSphere:
                    Gizmos.DrawWireSphere(center, size*0.5f);
                    break;
            }
        }
    }
}
