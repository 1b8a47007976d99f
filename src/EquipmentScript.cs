/*
 * Dresses a character by swapping the sprites on its child renderers for a given equipment id.
 * Each Set method finds its renderers by scene path, built from this object's name plus fixed
 * child names. It loads sprites from SpriteHelper using the category folder and a name derived
 * from the id. The id's sign carries state: a negative id shows the same item at 0.7 alpha, a
 * positive id at full alpha, and zero leaves the current sprites untouched. Start and Update are
 * empty.
 */
using UnityEngine;

public class EquipmentScript : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Example: -1010 loads sprite "1010" from "hats" and sets alpha to .7, while 1010 loads the
	/// same sprite at alpha 1. Zero returns early, so whatever hat is already shown stays.
	/// </summary>
	public void SetHats(int id) {
		if (id == 0) {
			return;	
		} else {
			bool disabled = (id < 0);
			id = Mathf.Abs(id);
			// The lookup is a scene path rooted at this object's name, not a search below this
			// transform. Renaming the object or its Head/Hat children makes Find return null, and
			// the GetComponent call then throws.
			SpriteRenderer renderer = GameObject.Find(this.gameObject.name + "/Head/Hat").GetComponent<SpriteRenderer>();
			renderer.sprite = SpriteHelper.LoadSpriteByName("hats",id.ToString());
			if (disabled) {
				// Only alpha is replaced; the renderer's existing RGB tint is carried over
				// unchanged.
				renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, .7f);
			} else {
				renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, 1f);
			}
		}
	}

	/// <summary>
	/// Each hand gets its own sprite by suffix, e.g. id 2000 loads "2000_r" onto the right lower
	/// arm and "2000_l" onto the left, both from the "gloves" folder.
	/// </summary>
	public void SetGloves(int id) {
		if (id == 0) {
			return;
		} else {
			bool disabled = (id < 0);
			id = Mathf.Abs(id);
			SpriteRenderer rendererRight = GameObject.Find(this.gameObject.name + "/ArmLowerRight/Glove").GetComponent<SpriteRenderer>();
			rendererRight.sprite = SpriteHelper.LoadSpriteByName("gloves",id.ToString() + "_r");
			SpriteRenderer rendererLeft = GameObject.Find(this.gameObject.name + "/ArmLowerLeft/Glove").GetComponent<SpriteRenderer>();
			rendererLeft.sprite = SpriteHelper.LoadSpriteByName("gloves",id.ToString() + "_l");
			// Both gloves always share the same alpha, so one hand never looks disabled while the
			// other does not.
			if (disabled) {
				rendererLeft.color = new Color(rendererLeft.color.r, rendererLeft.color.g, rendererLeft.color.b, .7f);
				rendererRight.color = new Color(rendererRight.color.r, rendererRight.color.g, rendererRight.color.b, .7f);
			} else {
				rendererLeft.color = new Color(rendererLeft.color.r, rendererLeft.color.g, rendererLeft.color.b, 1f);
				rendererRight.color = new Color(rendererRight.color.r, rendererRight.color.g, rendererRight.color.b, 1f);
			}
		}
	}

	/// <summary>
	/// Fills six renderers: an O and an F layer on each upper leg and on the body. Legs use the
	/// "_r"/"_l" sprites and the body uses "_m"; for example, 3000 gives "3000_r", "3000_l" and
	/// "3000_m".
	/// </summary>
	public void SetShorts(int id) {
		if (id == 0) {
			return;
		} else {
			bool disabled = (id < 0);
			id = Mathf.Abs(id);
			SpriteRenderer upperLegRenderer = GameObject.Find(this.gameObject.name + "/LegUpperRight/ShortsO").GetComponent<SpriteRenderer>(); 
			upperLegRenderer.sprite = SpriteHelper.LoadSpriteByName("shorts",id.ToString() + "_r");
			SpriteRenderer upperLegRendererF = GameObject.Find(this.gameObject.name + "/LegUpperRight/ShortsF").GetComponent<SpriteRenderer>(); 
			upperLegRendererF.sprite = SpriteHelper.LoadSpriteByName("shorts",id.ToString() + "_r");
			SpriteRenderer upperLegRendererLeft = GameObject.Find(this.gameObject.name + "/LegUpperLeft/ShortsO").GetComponent<SpriteRenderer>();
			upperLegRendererLeft.sprite = SpriteHelper.LoadSpriteByName("shorts",id.ToString() + "_l");
			SpriteRenderer upperLegRendererLeftF = GameObject.Find(this.gameObject.name + "/LegUpperLeft/ShortsF").GetComponent<SpriteRenderer>();
			upperLegRendererLeftF.sprite = SpriteHelper.LoadSpriteByName("shorts",id.ToString() + "_l");
			SpriteRenderer bodyRenderer = GameObject.Find(this.gameObject.name + "/Body/ShortsO").GetComponent<SpriteRenderer>();
			// For ids 3041 and 3045 only the body's O layer takes the "_l" sprite instead of "_m";
			// the F layer below still uses "_m" for every id.
			if (id == 3041 || id == 3045) {
				bodyRenderer.sprite = SpriteHelper.LoadSpriteByName("shorts",id.ToString() + "_l"); 
			} else {
				bodyRenderer.sprite = SpriteHelper.LoadSpriteByName("shorts",id.ToString() + "_m"); 
			}
			SpriteRenderer bodyRendererF = GameObject.Find(this.gameObject.name + "/Body/ShortsF").GetComponent<SpriteRenderer>();
			bodyRendererF.sprite = SpriteHelper.LoadSpriteByName("shorts",id.ToString() + "_m");
			// All six renderers get the same alpha, .7 for a negative id and 1 otherwise.
			if (disabled) {
				upperLegRenderer.color = new Color(upperLegRenderer.color.r, upperLegRenderer.color.g, upperLegRenderer.color.b, .7f);
				upperLegRendererF.color = new Color(upperLegRendererF.color.r, upperLegRendererF.color.g, upperLegRendererF.color.b, .7f);
				upperLegRendererLeft.color = new Color(upperLegRendererLeft.color.r, upperLegRendererLeft.color.g, upperLegRendererLeft.color.b, .7f);
				upperLegRendererLeftF.color = new Color(upperLegRendererLeftF.color.r, upperLegRendererLeftF.color.g, upperLegRendererLeftF.color.b, .7f);
				bodyRenderer.color = new Color(bodyRenderer.color.r, bodyRenderer.color.g, bodyRenderer.color.b, .7f);
				bodyRendererF.color = new Color(bodyRendererF.color.r, bodyRendererF.color.g, bodyRendererF.color.b, .7f);
			} else {
				upperLegRenderer.color = new Color(upperLegRenderer.color.r, upperLegRenderer.color.g, upperLegRenderer.color.b, 1f);
				upperLegRendererF.color = new Color(upperLegRendererF.color.r, upperLegRendererF.color.g, upperLegRendererF.color.b, 1f);
				upperLegRendererLeft.color = new Color(upperLegRendererLeft.color.r, upperLegRendererLeft.color.g, upperLegRendererLeft.color.b, 1f);
				upperLegRendererLeftF.color = new Color(upperLegRendererLeftF.color.r, upperLegRendererLeftF.color.g, upperLegRendererLeftF.color.b, 1f);
				bodyRenderer.color = new Color(bodyRenderer.color.r, bodyRenderer.color.g, bodyRenderer.color.b, 1f);
				bodyRendererF.color = new Color(bodyRendererF.color.r, bodyRendererF.color.g, bodyRendererF.color.b, 1f);
			}
		}
	}

}
