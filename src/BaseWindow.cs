/*
 * Common base for the modal popups. The constructor builds the shared label, icon and backdrop
 * styles, scaled by the screen ratio. drawOnGUI, called from an OnGUI pass, dims the screen and
 * opens a modal window whose body is the subclass's drawContent. Showing controls whether anything
 * is drawn, and subclasses clear it from a button to close themselves.
 */
using UnityEngine;

public abstract class BaseWindow {
	protected float ratio;
    private Rect rect;
    private bool showing = false;
    protected string caption;
    protected GUIStyle labelStyle;
    protected GUIStyle iconStyle;
    protected GUIStyle windowBgStyle;

	public BaseWindow(Rect rect) {
        this.rect = rect;
		this.ratio = ScreenHelper.GetScreenRatio();
        this.labelStyle = new GUIStyle();
		this.labelStyle.wordWrap = true;
		this.labelStyle.fontSize = Mathf.RoundToInt(16f * ratio);
        this.labelStyle.margin = new RectOffset(4, 4, 4, 4);
        this.labelStyle.padding = new RectOffset(0, 0,  16, 16);
        this.labelStyle.normal.textColor = Color.white;
		this.labelStyle.alignment = TextAnchor.UpperCenter;
        this.iconStyle = new GUIStyle();
        this.iconStyle.alignment = TextAnchor.MiddleCenter;
        this.windowBgStyle = new GUIStyle();
        this.windowBgStyle.normal.background = (Texture2D)Resources.Load("frame_full_light", typeof(Texture2D));
        this.windowBgStyle.overflow.bottom = 10;
		this.windowBgStyle.border = new RectOffset(24,24,24,24);
        this.windowBgStyle.fontSize = Mathf.RoundToInt(20f * ScreenHelper.GetScreenRatio() * 0.8f);
	}

	public void drawOnGUI() {
        if(!this.showing) return;
        GUI.Label(new Rect(-24, -24, Screen.width + 48, Screen.height + 48), string.Empty, this.windowBgStyle);
        // The caption is passed here before drawContent runs, so a caption that drawContent sets
        // is shown from the next pass on. Every window uses id 0.
        GUI.ModalWindow(0, rect, this.drawContent, this.caption);
	}

    public virtual void drawContent(int windowID) {
		
	}

    public bool Showing {
        get { return this.showing; }
        set { this.showing = value; }
    }
	
	/// <summary>
	/// Turns seconds into mm:ss. For example, 125.7 gives 2 minutes and floor(5.7) = 5 seconds, so
	/// "02:05"; minutes above 99 keep all their digits.
	/// </summary>
	protected string FormattedDuration(float time) {
		int minutes = Mathf.FloorToInt(time / 60f);
		int seconds = Mathf.FloorToInt(time % 60f);
		
		return minutes.ToString("00") + ":" + seconds.ToString("00");
	}
}
