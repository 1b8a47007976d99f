/*
 * Lets the player pick a fill colour and an outline colour by clicking on a colour-space texture,
 * with a ragdoll preview in the scene. The constructor loads the textures, sets up picker
 * rectangles scaled by ratio, and spawns the preview, pushing the current colours and equipment to
 * it through SendMessage. LeftColumn draws both pickers, reads the pixel under the mouse, stores
 * the colour and pick offset on playerDef and forwards the colour to the preview. The outline
 * picker unlocks at level 5. Changes are saved when the back button is pressed, and OnScreenLeave
 * destroys the preview.
 */
using UnityEngine;

public class ColorScreen : MenuScreen
{
	/// <summary>
	/// The margin is given in unscaled units and multiplied by ratio once in the constructor. The
	/// inner rectangles shrink each picker by the margin on every side, so clicks near the edge are
	/// ignored. At ratio 1 a 260x124 picker takes input only in the 240x104 area starting 10 units
	/// in.
	/// </summary>
	float clrSpaceMargin = 10f;

	Texture2D clrSpaceTexture;
	Texture2D clrSpaceRing;

	Rect clrSpaceRect1;
	Rect clrSpaceInRect1;
	Rect clrSpaceRect2;
	Rect clrSpaceInRect2;

	Vector2 clrSpacePos1;
	Vector2 clrSpacePos2;

	GameObject playerGameObject;

	string nick;

	public ColorScreen()
	{
		OnScreenChanged();

		clrSpaceTexture = Resources.Load("hsv_space2", typeof(Texture2D)) as Texture2D;
		clrSpaceRing = Resources.Load("color_picker_ring", typeof(Texture2D)) as Texture2D;

		clrSpaceMargin *= ratio;
		// Both pickers share x and are stacked vertically at y 65 and 260, scaled, inside the
		// column's local coordinates.
		clrSpacePos1 = new Vector2(0f, 65f*ratio);
		clrSpacePos2 = new Vector2(0f, 260f*ratio);
		clrSpaceRect1 = new Rect(clrSpacePos1.x, clrSpacePos1.y, 260f*ratio, 124f*ratio);
		clrSpaceInRect1 = new Rect(clrSpacePos1.x + clrSpaceMargin, clrSpacePos1.y + clrSpaceMargin,
		                           260f*ratio-2f*clrSpaceMargin, 124f*ratio-2f*clrSpaceMargin);

		clrSpaceRect2 = new Rect(clrSpacePos2.x, clrSpacePos2.y, 260f*ratio, 124f*ratio);
		clrSpaceInRect2 = new Rect(clrSpacePos2.x + clrSpaceMargin, clrSpacePos2.y+ clrSpaceMargin,
		                           260f*ratio-2f*clrSpaceMargin, 124f*ratio-2f*clrSpaceMargin);

		// The preview is spawned at (3, 0, 0) and kept in playerGameObject, so that OnScreenLeave
		// can destroy it.
		playerGameObject = (GameObject)Object.Instantiate(Resources.Load("RagdollPhotonColor4", typeof(GameObject)), new Vector3(3f, 0f, 0f), new Quaternion());
		playerGameObject.name = "1";
		playerGameObject.SendMessage("SetFillColor", playerDef.fillClr);
		playerGameObject.SendMessage("SetOutlineColor", playerDef.outlineClr);
		playerGameObject.SendMessage("SetHats", playerDef.hatEqupId);
		playerGameObject.SendMessage("SetGloves", playerDef.glowesEqupId);
		playerGameObject.SendMessage("SetShorts", playerDef.shortsEqupId);

		nick = playerDef.nick;
	}

	protected override void OnScreenChanged()
	{
		
	}

	protected override void OnScreenLeave()
	{
		// Destroying the preview keeps it from staying in the scene after the screen is left.
		Object.Destroy(playerGameObject);
	}

	protected override void LeftColumn()
	{
		// colors

		GUILayout.Label(Menu.Instance.Lang.GetString("fill_color"), Menu.Instance.frameStyle,
		                GUILayout.Width(260f*ratio), GUILayout.Height(57f*ratio));
		GUILayout.Space(10f*ratio);
		// GUI.DrawTexture draws at absolute positions and takes no layout space. This empty label
		// reserves the picker's height so that later layout items sit below it.
		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle,
		                GUILayout.Height(57f*ratio));
		// 1st clrSpace
		
		// determine position of circle based on color
		Vector2 fillClrCirclePoint = playerDef.fillClrPos + clrSpacePos1;
		
		GUI.DrawTexture(clrSpaceRect1, clrSpaceTexture);
		GUI.DrawTexture(new Rect(fillClrCirclePoint.x-5f, fillClrCirclePoint.y-5f, 10f, 10f), clrSpaceRing);

		Vector2 eventPos = Event.current.mousePosition;
		Event e = Event.current;
		
		// isMouse is true for mouse down, up and drag events, so dragging inside the picker keeps
		// updating the colour.
		if(clrSpaceInRect1.Contains(e.mousePosition) && e.isMouse)
		{
			// picks coordinates relative to left upper corner of texture
			float xRatio = clrSpaceTexture.width/(260f*ratio);
			// The scale factors map a GUI offset to texture pixels. The row is flipped because
			// GetPixel counts rows from the bottom while GUI y grows downward. Example: a
			// 124-pixel-high texture at ratio 1 picked at y 0 reads row 123, the top row.
			float yRatio = clrSpaceTexture.height/(124f*ratio);
			Vector2 picked = eventPos - clrSpacePos1;
						
			Color playerFillClr = clrSpaceTexture.GetPixel((int)(xRatio*picked.x), 
																			clrSpaceTexture.height-(int)(yRatio*picked.y)-1);
			// playerDef is changed in memory at once. It is written to storage only when the back
			// button saves.
			playerDef.fillClr = playerFillClr;
			playerDef.fillClrPos = picked;
						
			playerGameObject.SendMessage("SetFillColor", playerDef.fillClr);
			
		}
		GUILayout.Space(10f*ratio);
		// border color
		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle,
		                GUILayout.Height(57f*ratio));
		GUILayout.Space(10f*ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("border_color"), Menu.Instance.frameStyle,
		                GUILayout.Width(260f*ratio), GUILayout.Height(57f*ratio));
		GUILayout.Space(10f*ratio);

		// check availability
		if(playerDef.lvl < 5)
		{
			GUIContent img = new GUIContent(Menu.Instance.Lang.GetString("border_color_msg"), i_lock);
			GUILayout.Label(img, Menu.Instance.frameStyle,
			                GUILayout.Width(260f*ratio), GUILayout.Height(57f*ratio));
		}
		else
		{
			// 2nd clrSpace
			Vector2 outlineClrCirclePoint = playerDef.outlineClrPos + clrSpacePos2;
			
			GUI.DrawTexture(clrSpaceRect2, clrSpaceTexture);
			// The ring is a 10 by 10 texture centred on the stored outline pick point.
			GUI.DrawTexture(new Rect(outlineClrCirclePoint.x-5f*ratio, outlineClrCirclePoint.y-5f*ratio, 10f*ratio, 10f*ratio), clrSpaceRing);
			
			if(clrSpaceInRect2.Contains(e.mousePosition) && e.isMouse)
			{
				// picks coordinates relative to left upper corner of texture
				float xRatio = clrSpaceTexture.width/(260f*ratio);
				float yRatio = clrSpaceTexture.height/(124f*ratio);
				Vector2 picked = eventPos - clrSpacePos2;
				
				Color playerOutlineClr = clrSpaceTexture.GetPixel((int)(xRatio*picked.x), 
				                                                  clrSpaceTexture.height-(int)(yRatio*picked.y)-1);
				playerDef.outlineClr = playerOutlineClr;
				playerDef.outlineClrPos = picked;
				
				playerGameObject.SendMessage("SetOutlineColor", playerDef.outlineClr);
				
			}
		}
	}

	protected override void RightColumn()
	{
		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle,
			GUILayout.Width(260f*ratio), GUILayout.Height(57f*ratio));
		GUILayout.Space(10f); // just 10f, to match central grid

		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle,
			GUILayout.Width(260f*ratio), GUILayout.Height(57f*ratio));
		GUILayout.Space(10f); // just 10f, to match central grid
		
		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle,
			GUILayout.Width(260f*ratio), GUILayout.Height(57f*ratio));
		GUILayout.Space(10f); // just 10f, to match central grid

		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle,
		                GUILayout.Width(260f*ratio), GUILayout.Height(57f*ratio));
		GUILayout.Space(10f); // just 10f, to match central grid

		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle,
		                GUILayout.Width(260f*ratio), GUILayout.Height(57f*ratio));
		GUILayout.Space(10f); // just 10f, to match central grid
	}

	protected override void ActionsArea()
	{
		// back button
		if(GUILayout.Button(i_back, Menu.Instance.greyButtonStyle, GUILayout.Width(57f*ratio), GUILayout.Height(57f*ratio)))
		{
			// As on other screens, tutorial stage 2 moves on to 3 only when leaving through back.
			// The save also stores any colour changes made on this screen.
			if(playerDef.menuTutorialStage == 2)
			{
				playerDef.menuTutorialStage = 3;
			}
			PreferencesManager.SavePlayerDefinition();
			PreviousScreen();
		}
	}
}
