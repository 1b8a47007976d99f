/*
 * Shows a modal congratulations card with the accomplishment icon and text, the experience gained
 * beside its icon, and an OK button that hides the window. The caller sets accIcon, accText and
 * xpPoints before turning Showing on, because drawContent reads them again on every pass.
 */
using UnityEngine;

public class AccomplishmentWindow : BaseWindow {
	MenuScreen menuScreen;
	public int reward;
	public int xpPoints;
	public string accText = string.Empty;
	public Texture2D accIcon;
	public Texture2D coinsIcon;
	public Texture2D xpIcon; 
	/// <summary>
	/// Taken from the constructor's rect, so the icon and the text each span the full window width.
	/// </summary>
	private float width;
	
	public AccomplishmentWindow(Rect rect, MenuScreen menuScreen, Texture2D coinsIcon, Texture2D xpIcon) : base(rect) {
		this.menuScreen = menuScreen;
		this.coinsIcon = coinsIcon;
		this.xpIcon = xpIcon;
		this.width = rect.width;
	}
	
	public override void drawContent(int windowID) {
		caption = Menu.Instance.Lang.GetString ("congratulations");
		GUILayout.Space(20 * ratio);
		GUILayout.Label(accIcon, iconStyle, new GUILayoutOption[]{GUILayout.Width(width), GUILayout.Height(57*ratio)});
		GUILayout.Label(accText, labelStyle, new GUILayoutOption[]{GUILayout.Width(width), GUILayout.Height(57*ratio)});
		
		GUILayout.Space(10 * ratio);
		
		GUILayout.BeginHorizontal();
		GUILayout.Space(80 * ratio);
		// Puts a plus sign before the number, so 25 points reads " +25" next to the experience
		// icon.
		GUILayout.Label(new GUIContent(" +" + xpPoints, xpIcon), Menu.instance.frameWhiteStyle, new GUILayoutOption[]{GUILayout.Width(100*ratio), GUILayout.Height(57*ratio)});
		GUILayout.Space(80 * ratio);
		GUILayout.EndHorizontal();

		GUILayout.Space(10 * ratio);
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if(GUILayout.Button("OK", new GUILayoutOption[]{GUILayout.Width(260*ratio), GUILayout.Height(57*ratio)})){
			Showing = false;
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	}
}
