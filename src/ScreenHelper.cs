/*
 * Scales immediate-mode GUI drawing so that layouts sized for a 480-pixel-tall screen fill the
 * real height, scaling uniformly around the screen centre. Calls are paired, with ScaleScreen
 * before drawing and RescaleScreen after it.
 */
using UnityEngine;

public class ScreenHelper {
    /// <summary>
    /// Computed once, when the class is first used; for example, a 960-pixel-tall screen gives 2.
    /// </summary>
    protected static float screenRatio = Screen.height / 480f;

    private static Vector2 scale;
    private static Vector2 pivotPoint;

    public static void ScaleScreen() {
        scale = new Vector2(screenRatio, screenRatio);
        pivotPoint = new Vector2(Screen.width / 2, Screen.height / 2);
        GUIUtility.ScaleAroundPivot(scale, pivotPoint);
    }
    public static void RescaleScreen() {
        // ScaleAroundPivot multiplies the GUI matrix, so the inverse scale around the same centre
        // undoes ScaleScreen.
        scale = new Vector2(1 / screenRatio, 1 / screenRatio);
        pivotPoint = new Vector2(Screen.width / 2, Screen.height / 2);
        GUIUtility.ScaleAroundPivot(scale, pivotPoint);
    }
    public static float GetScreenRatio() {
        return screenRatio;
    }
}
