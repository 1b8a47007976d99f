/*
 * Holds GUI styles assigned in the Inspector. In Start it scales their font sizes and top and
 * bottom padding by ScreenHelper.GetScreenRatio, so IMGUI text keeps its size relative to the
 * screen. Other code reaches the component through the static Instance, which stays null until
 * Start has run.
 */
using UnityEngine;

public class Styles : MonoBehaviour
{
    public GUIStyle thumbnailLabelStyle;
    public GUIStyle matchGreenStyle;
    public GUIStyle matchRedStyle;
    public GUIStyle matchBlackStyle;
    public GUIStyle progressFillStyle;
    public GUIStyle progressBorderStyle;
    public GUIStyle frameBigStyle;
    public GUIStyle frameVeryBigStyle;
    public GUIStyle emptyBigStyle;
    public GUIStyle emptyWhiteStyle;
    public GUIStyle emptyVeryBigStyle;
    public GUIStyle emptyBigWhiteStyle;
    public GUIStyle buttonBigStyle;
    public GUIStyle myFighterButtonStyle;
    public GUIStyle powerUpStyle;
    public GUIStyle recoverButtonStyle;
    public GUIStyle equipmentOfferStyle;
   
    /// <summary>
    /// Applies to font sizes only, while padding is scaled by the screen ratio alone. At a ratio of
    /// 1.5, a base font of 20 becomes round(20 × 1.5 × 0.8) = 24 and a padding of 16 becomes 24.
    /// </summary>
    private float fontRatio = 0.8f;
    private static Styles instance = null;
    
    void Start()
    {
        // With more than one Styles in a scene, Instance points to whichever ran Start last.
        instance = this;

        // Each size is computed from a fixed base number, not from the style's current size, so
        // running Start again gives the same result instead of compounding.
        thumbnailLabelStyle.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
        matchGreenStyle.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
        matchRedStyle.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
        matchBlackStyle.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
        frameBigStyle.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
        emptyBigStyle.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
        emptyWhiteStyle.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio() * fontRatio);
        emptyBigWhiteStyle.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
        emptyVeryBigStyle.fontSize = Mathf.RoundToInt(28 * ScreenHelper.GetScreenRatio() * fontRatio);
        frameVeryBigStyle.fontSize = Mathf.RoundToInt(28 * ScreenHelper.GetScreenRatio() * fontRatio);
        buttonBigStyle.fontSize = Mathf.RoundToInt(28 * ScreenHelper.GetScreenRatio() * fontRatio);
        myFighterButtonStyle.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
        // The smallest font here: at ratio 1 it is round(15 × 0.8) = 12.
        powerUpStyle.fontSize = Mathf.RoundToInt(15 * ScreenHelper.GetScreenRatio() * fontRatio);
        recoverButtonStyle.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio() * fontRatio);

        // Only top and bottom padding are set, so left and right keep their Inspector values.
        // progressFillStyle, progressBorderStyle and equipmentOfferStyle are not rescaled at all.
        thumbnailLabelStyle.padding.top = Mathf.RoundToInt(8 * ScreenHelper.GetScreenRatio());
        thumbnailLabelStyle.padding.bottom = Mathf.RoundToInt(8 * ScreenHelper.GetScreenRatio());

        matchGreenStyle.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        matchGreenStyle.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        matchRedStyle.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        matchRedStyle.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        matchBlackStyle.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        matchBlackStyle.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        frameBigStyle.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        frameBigStyle.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        emptyBigStyle.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        emptyBigStyle.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        emptyWhiteStyle.padding.top = Mathf.RoundToInt(4 * ScreenHelper.GetScreenRatio());
        emptyWhiteStyle.padding.bottom = Mathf.RoundToInt(5 * ScreenHelper.GetScreenRatio());
        emptyBigWhiteStyle.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        emptyBigWhiteStyle.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        buttonBigStyle.padding.top = Mathf.RoundToInt(24 * ScreenHelper.GetScreenRatio());
        buttonBigStyle.padding.bottom = Mathf.RoundToInt(24 * ScreenHelper.GetScreenRatio());
        // Zero times the ratio is always 0, so the very big styles get no top padding.
        emptyVeryBigStyle.padding.top = Mathf.RoundToInt(0 * ScreenHelper.GetScreenRatio());
        emptyVeryBigStyle.padding.bottom = Mathf.RoundToInt(5 * ScreenHelper.GetScreenRatio());
        frameVeryBigStyle.padding.top = Mathf.RoundToInt(0 * ScreenHelper.GetScreenRatio());
        frameVeryBigStyle.padding.bottom = Mathf.RoundToInt(5 * ScreenHelper.GetScreenRatio());

        myFighterButtonStyle.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        myFighterButtonStyle.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        recoverButtonStyle.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
        recoverButtonStyle.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
    }
    
    void Update()
    {
    }

    /// <summary>
    /// Returns the component saved in Start, or null if none has started.
    /// </summary>
    public static Styles Instance
    {
        get { return instance; }
    }
}
