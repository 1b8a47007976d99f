/*
 * Holds a gold icon texture beside the base window and overrides no drawing.
 */
using UnityEngine;

public class ShareWindow : BaseWindow {

	private Texture2D goldIcon;

	public ShareWindow(Rect rect, Texture2D goldIcon) : base(rect){
		this.goldIcon = goldIcon;
	}

}
