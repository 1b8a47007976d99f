/*
 * Runs the equipment shop screen. The constructor spawns a preview ragdoll dressed from playerDef,
 * loads the item and image arrays for each category up to the player's level, and picks one
 * unowned item as an ad offer. LeftColumn runs on every GUI pass and draws the chosen category's
 * items. Their try-on, wear/unwear and buy (coins, gold or rewarded ad) controls write to
 * playerDef, save it and send the matching Set message to the ragdoll. RightColumn shows the cart
 * button, which pulses after three unaffordable try-ons, and the bonuses of the selected hat,
 * gloves and shorts. OnScreenLeave destroys the ragdoll.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class EquipmentsScreen : MenuScreen {

    /// <summary>
    /// Localized labels for the category grid; selectedCategoryIndex indexes this array. The
    /// initializer reads Menu.Instance.Lang, so Menu must exist before this screen is constructed.
    /// </summary>
    private string[] categories = {Menu.Instance.Lang.GetString("hats"),
                                                  Menu.Instance.Lang.GetString("shorts"),
                                                  Menu.Instance.Lang.GetString("gloves")};

    /// <summary>
    /// Scroll offset of the item list, kept between GUI passes so the list does not jump back to
    /// the top.
    /// </summary>
    private Vector2 scrollPosition = Vector2.zero;

	private Texture2D clrSpaceTexture;
    private Texture2D clrSpaceRing;
    private Rect clrSpaceRect1,clrSpaceRect2;
    private Vector2 clrSpacePos1,clrSpacePos2;
    private GameObject playerGameObject;
    private int selectedCategoryIndex;
    /// <summary>
    /// Each equipment array is indexed together with its images array on the next line, so both
    /// loaders must return the same items in the same order and count.
    /// </summary>
    private GLEquipment[] hats,shorts,gloves,boots,selectedCategoryEqipments;
    private Texture2D[] hatsImages,shortsImages,glovesImages,bootsImages,selectedCategoryImages;
    private int hatIndexSelected,shortsIndexSelected,glovesIndexSelected,bootsIndexSelected;
	private int selectedIndex;
	/// <summary>
	/// Id worn in the category shown now, refreshed on every pass; an owned item with this id gets
	/// Unwear, other owned items get Wear.
	/// </summary>
	private int usingEquipmentId;
    /// <summary>
    /// Counts try-ons of items whose cost exceeds the player's money; at 3 or more RightColumn
    /// makes the cart button pulse.
    /// </summary>
    private int trys = 0;
    /// <summary>
    /// Items whose bonuses RightColumn shows. Try-ons update them as well as worn items, and null
    /// means nothing is shown for that slot.
    /// </summary>
    private GLEquipment selectedHat, selectedGloves, selectedShorts;
    private int randomEquipmentCategory;
    /// <summary>
    /// Id of the single unowned item offered for a rewarded ad; it keeps its default of 0 when
    /// every available item is already owned.
    /// </summary>
    private int randomEquipmentId;


    public EquipmentsScreen() : base() {

        OnScreenChanged();

        // The preview ragdoll lives until OnScreenLeave destroys it. The SendMessage calls need a
        // component on it that handles these method names, or Unity logs a missing-receiver error.
        playerGameObject = (GameObject)GameObject.Instantiate(Resources.Load("RagdollPhotonColor4", typeof(GameObject)), new Vector3(3, 0, 0), new Quaternion());
        playerGameObject.SendMessage("SetFillColor",playerDef.fillClr);
        playerGameObject.SendMessage("SetOutlineColor", playerDef.outlineClr);

        // Items and images are both filtered by the same level, which keeps each pair of arrays
        // parallel.
        hats = EquipmentsManager.AvailableEquipmentsByCategory("Hats", playerDef.lvl);
        shorts = EquipmentsManager.AvailableEquipmentsByCategory("Shorts", playerDef.lvl);
        gloves = EquipmentsManager.AvailableEquipmentsByCategory("Gloves", playerDef.lvl);
        boots = EquipmentsManager.AvailableEquipmentsByCategory("Boots", playerDef.lvl);

        hatsImages = EquipmentsManager.LoadEquipmentImagesByCategory("Hats",playerDef.lvl);
        shortsImages = EquipmentsManager.LoadEquipmentImagesByCategory("Shorts",playerDef.lvl);
        glovesImages = EquipmentsManager.LoadEquipmentImagesByCategory("Gloves",playerDef.lvl);
        bootsImages = EquipmentsManager.LoadEquipmentImagesByCategory("Boots",playerDef.lvl);

        // Dresses the ragdoll in the items stored in playerDef before anything is tried on.
        playerGameObject.SendMessage("SetHats", playerDef.hatEqupId);
        playerGameObject.SendMessage("SetGloves",playerDef.glowesEqupId);
        playerGameObject.SendMessage("SetShorts",playerDef.shortsEqupId);

        // Seeds the bonus panel. RightColumn swaps any null result for an empty GLEquipment before
        // reading it.
        selectedHat = EquipmentsManager.GetEquipmentById(playerDef.hatEqupId);
        selectedGloves = EquipmentsManager.GetEquipmentById(playerDef.glowesEqupId);
        selectedShorts = EquipmentsManager.GetEquipmentById(playerDef.shortsEqupId);

        // Preloads a rewarded ad, which the offer button in LeftColumn later shows.
        AdsManager.PreloadRewarded();

        // Pools all four categories and then drops owned ids. Looping over a ToArray copy lets
        // Remove run without breaking the enumerator. For example, with 6 available items and 2
        // owned, 4 remain as candidates.
        List<GLEquipment> availableEquipments = new List<GLEquipment>();
        availableEquipments.AddRange(hats);
        availableEquipments.AddRange(shorts);
        availableEquipments.AddRange(gloves);
        availableEquipments.AddRange(boots);

        foreach (GLEquipment e in availableEquipments.ToArray()) {
            if (playerDef.equimentsIds.Contains(e.id)) {
                availableEquipments.Remove(e);
            }
        }
        if (availableEquipments.Count > 0) {
            // The int overload of Random.Range excludes its upper bound, so the index runs from 0
            // to Count-1.
            randomEquipmentId = availableEquipments[UnityEngine.Random.Range(0, availableEquipments.Count)].id;
        }
    }

    protected override void OnScreenChanged() {
    }

    protected override void OnScreenLeave() {
        // Without this the preview ragdoll would stay in the scene after the screen closes.
        GameObject.Destroy(playerGameObject);
    }

	protected override void LeftColumn(){
		// One row holding all the category buttons; the returned index selects the arrays in the
		// switch below.
		selectedCategoryIndex = GUILayout.SelectionGrid(selectedCategoryIndex, categories, categories.Length, Menu.Instance.selectionGridStyle,
		                                                GUILayout.Width(260*ratio), GUILayout.Height(67*ratio));
		switch(selectedCategoryIndex){
		case 0: selectedCategoryEqipments = hats;
            selectedCategoryImages = hatsImages;
            usingEquipmentId = playerDef.hatEqupId; 
			 break;
		case 1: selectedCategoryEqipments = shorts;
            selectedCategoryImages = shortsImages;
            usingEquipmentId = playerDef.shortsEqupId; 
			 break;
		case 2: selectedCategoryEqipments = gloves; 
			selectedCategoryImages = glovesImages;
            usingEquipmentId = playerDef.glowesEqupId;
			break;
        case 3: selectedCategoryEqipments = boots;
            selectedCategoryImages = bootsImages;
            usingEquipmentId = playerDef.bootsEqupId;
			break;
		}

        GUILayout.Space(0);
        // Fixed-size list area with the vertical scrollbar always shown.
        scrollPosition = GUILayout.BeginScrollView(scrollPosition,false,true,GUILayout.Width(261 * ratio),GUILayout.Height(325 * ratio));
		
		int i =0;
		// An empty label reserves the content height because the rows below are placed with
		// BeginArea at absolute offsets, which add nothing to the layout height. With 4 items at
		// ratio 1 it reserves 440 units.
		GUILayout.Label("",GUILayout.Height(selectedCategoryEqipments.Length * 110 *ratio));
		foreach( GLEquipment e in selectedCategoryEqipments){
            // Row i sits at y = i*110*ratio, matching the height reserved above.
            GUILayout.BeginArea(new Rect(0, i * 110* ratio , 105 * ratio * 2, 110 * ratio));
        	    GUILayout.BeginHorizontal();
                    // Clicking the image only tries the item on: the ragdoll and the bonus panel
                    // change, but playerDef is neither changed nor saved. The offered item gets
                    // the highlight style.
                    if (GUILayout.Button(new GUIContent(selectedCategoryImages[i]), randomEquipmentId == e.id ? Styles.Instance.equipmentOfferStyle : Menu.Instance.equipmentButtonStyle, GUILayout.Width(100 * ratio), GUILayout.Height(100 * ratio))) {
                        InfinarioController.Instance.ReportTriedEquipment(e.id, e.category);
                        if (!GLCostCalculator.haveEnoughMoney(e.cost)) {
                            trys++;
                        }
                        // The message name comes from the category, so "Hats" becomes SetHats.
                        playerGameObject.SendMessage("Set"+e.category,e.id);
			            if(e.category.Equals("Hats")) selectedHat = e;
			            if(e.category.Equals("Shorts")) selectedShorts = e;
			            if(e.category.Equals("Gloves")) selectedGloves = e;
            		}
            		// Resets any disabled state left by a price button in the previous row.
            		GUI.enabled = true;
            		GUILayout.Space(8*ratio);
            		GUILayout.BeginVertical();
                		// Owned items get Wear or Unwear; unowned items get price or ad buttons.
                		if(playerDef.equimentsIds.Contains(e.id)){
                   				if(usingEquipmentId != e.id){ 
                            		if (GUILayout.Button("Wear",GUILayout.Height(57 * ratio),GUILayout.Width(100 * ratio))) {
                            			if(e.category.Equals("Hats")){
                            				playerDef.hatEqupId = e.id;
			            					selectedHat = e;
                            			}
			       						if(e.category.Equals("Shorts")){
			       							playerDef.shortsEqupId = e.id;
			       							selectedShorts = e;
			       						}
			       						if(e.category.Equals("Gloves")){
			       							playerDef.glowesEqupId = e.id;
			       							selectedGloves = e;
			       						}
                                    if (e.category.Equals("Boots")) {
                                        playerDef.bootsEqupId = e.id;
                                    }
			       						// Saves only after the worn id has changed, then updates
			       						// the ragdoll and reports the change.
			       						PreferencesManager.SavePlayerDefinition();
			       						playerGameObject.SendMessage("Set"+e.category,e.id);
                                        InfinarioController.Instance.ReportWearEquipment(e.id, e.category);
            						}
                				}else{
                        			// Unwear sets the stored id for the category to 0 and clears
                        			// the bonus item, then saves.
                        			if (GUILayout.Button("Unwear",GUILayout.Height(57 * ratio),GUILayout.Width(100 * ratio))) {
                                        if (e.category.Equals("Hats")) {
                                            playerDef.hatEqupId = 0;
                                            selectedHat = null;
                                        }
                                        if (e.category.Equals("Shorts")) {
                                            playerDef.shortsEqupId = 0;
                                            selectedShorts = null;
                                        }
                                        if (e.category.Equals("Gloves")) {
                                            playerDef.glowesEqupId = 0;
                                            selectedGloves = null;
                                        }
                                        if (e.category.Equals("Boots")) {
                                            playerDef.bootsEqupId = 0;
                                        }
                                        PreferencesManager.SavePlayerDefinition();
                                        playerGameObject.SendMessage("Set" + e.category, 1);
            						}
                				}
                		}else{
                                // The offered item shows only the ad button. The item and this
                                // screen are passed to the ad manager, and no coin or gold price
                                // is shown for it.
                                if (randomEquipmentId == e.id) {
                                    if (GUILayout.Button(new GUIContent(string.Empty, Images.Instance.i_movie_equipment), Menu.Instance.yellowButtonStyle, GUILayout.Width(100 * ratio), GUILayout.Height(57 * ratio))) {
                                        AdsManager.ShowRewardedAdEquipment(e,this);
                                    }
                                } else {
                                    if (!GLCostCalculator.haveEnoughMoney(e.cost)) {
                                        GUI.enabled = false;
                                    }
                                    if (GUILayout.Button(new GUIContent(" " + e.cost.ToString() + string.Empty, i_coins), Menu.Instance.equipmentBuyButtonStyle, GUILayout.Width(100 * ratio), GUILayout.Height(48 * ratio))) {
                                        // equimentsIds is an array, so buying copies it into a
                                        // list, appends the id and stores a new array. The money
                                        // is then deducted, the item is worn at once, and the
                                        // result is saved and reported.
                                        List<int> equipmentsIds = new List<int>(playerDef.equimentsIds);
                                        equipmentsIds.Add(e.id);
                                        playerDef.equimentsIds = equipmentsIds.ToArray();
                                        playerDef.money = playerDef.money - e.cost;
                                        if (e.category.Equals("Hats")) {
                                            playerDef.hatEqupId = e.id;
                                            selectedHat = e;
                                        }
                                        if (e.category.Equals("Shorts")) {
                                            playerDef.shortsEqupId = e.id;
                                            selectedShorts = e;
                                        }
                                        if (e.category.Equals("Gloves")) {
                                            playerDef.glowesEqupId = e.id;
                                            selectedGloves = e;
                                        }
                                        if (e.category.Equals("Boots")) {
                                            playerDef.bootsEqupId = e.id;
                                        }
                                        PreferencesManager.SavePlayerDefinition();
                                        playerGameObject.SendMessage("Set" + e.category, e.id);
                                        InfinarioController.Instance.ReportBoughtEquipment(e.id, e.category, e.cost, "money");

                                    }
                                    GUI.enabled = true;
                                }

                                GUILayout.Space(2 * ratio);

                                if (randomEquipmentId != e.id) {

                                    // The gold price is cost/10 in float, so a cost of 250 costs
                                    // 25 gold and a cost of 25 costs 2.5.
                                    if (!GLCostCalculator.haveEnoughGold(e.cost / 10f)) {
                                        GUI.enabled = false;
                                    }
                                    if (GUILayout.Button(new GUIContent(" " + (e.cost / 10f).ToString() + string.Empty, i_coins_gold), Menu.Instance.equipmentBuyButtonStyle, GUILayout.Width(100 * ratio), GUILayout.Height(48 * ratio))) {
                                        // Same purchase flow as the coin button, except it deducts
                                        // gold and reports the currency as gold.
                                        List<int> equipmentsIds = new List<int>(playerDef.equimentsIds);
                                        equipmentsIds.Add(e.id);
                                        playerDef.equimentsIds = equipmentsIds.ToArray();
                                        playerDef.gold = playerDef.gold - e.cost / 10f;
                                        if (e.category.Equals("Hats")) {
                                            playerDef.hatEqupId = e.id;
                                            selectedHat = e;
                                        }
                                        if (e.category.Equals("Shorts")) {
                                            playerDef.shortsEqupId = e.id;
                                            selectedShorts = e;
                                        }
                                        if (e.category.Equals("Gloves")) {
                                            playerDef.glowesEqupId = e.id;
                                            selectedGloves = e;
                                        }
                                        if (e.category.Equals("Boots")) {
                                            playerDef.bootsEqupId = e.id;
                                        }
                                        PreferencesManager.SavePlayerDefinition();
                                        playerGameObject.SendMessage("Set" + e.category, e.id);
                                        InfinarioController.Instance.ReportBoughtEquipment(e.id, e.category, e.cost / 10f, "gold");

                                    }
                                    GUI.enabled = true;

                                }
                		}
            	GUILayout.EndVertical();
            	GUILayout.EndHorizontal();
            GUILayout.EndArea();
            i++;
		}
        // Footer text under the list, chosen by whether the player's level is 5 or below.
        if (playerDef.lvl <= 5) {
            GUILayout.Label(Menu.Instance.Lang.GetString("reach_next_level"), Menu.Instance.emptyStyle, GUILayout.Height(57 * ratio));
        } else {
            GUILayout.Label(Menu.Instance.Lang.GetString("more_items_later"), Menu.Instance.emptyStyle, GUILayout.Height(57 * ratio));
        }
        GUILayout.EndScrollView();
    }

	protected override void RightColumn() {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        // Alpha is |sin(4t)|*0.5+0.5, so it swings between 0.5 and 1 about every 0.79 seconds.
        if (trys >= 3) {
            GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * .5f + .5f);
        }

        GUI.enabled = true;

        GUILayout.Space(10*ratio);
        if (GUILayout.Button(Images.Instance.i_cart,GUILayout.Width(60*ratio),GUILayout.Height(57*ratio))) {
            NextScreen(new CoinsScreen(), this);
        }
        // Resets the tint so the pulse affects only the cart button.
        GUI.color = new Color(1, 1, 1, 1);
        GUILayout.EndHorizontal();
        GUILayout.Space(10 * ratio);
        // Empty labels act as spacers that line this column up with the left one.
        GUILayout.Label(string.Empty, Menu.Instance.emptyStyle, GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio));
        GUILayout.Space(10 * ratio);
        GUILayout.Label(string.Empty, Menu.Instance.emptyStyle, GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio));
        GUILayout.Space(10 * ratio);
        GUILayout.Label(string.Empty, Menu.Instance.emptyStyle, GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio));
        GUILayout.Space(10 * ratio);

        // Empty items stand in for unselected slots so that reading skillImprovedAmount below does
        // not throw.
        if (selectedHat == null) {
            selectedHat = new GLEquipment();
        }
        if (selectedGloves == null) {
            selectedGloves = new GLEquipment();
        }
        if (selectedShorts == null) {
            selectedShorts = new GLEquipment();
        }


        GUILayout.BeginHorizontal();
        // Glove bonus is shown with the attack icon, hat with defense and shorts with kick.
        GUILayout.Label(new GUIContent("+"+selectedGloves.skillImprovedAmount+"%", i_attack), Menu.Instance.frameStyle, GUILayout.Width(80 * ratio), GUILayout.Height(57 * ratio));
        GUILayout.Space(10 * ratio);
        GUILayout.Label(new GUIContent("+" +selectedHat.skillImprovedAmount + "%", i_defense), Menu.Instance.frameStyle, GUILayout.Width(80 * ratio), GUILayout.Height(57 * ratio));
        GUILayout.Space(10 * ratio);
        GUILayout.Label(new GUIContent("+" + selectedShorts.skillImprovedAmount + "%", i_kick), Menu.Instance.frameStyle, GUILayout.Width(80 * ratio), GUILayout.Height(57 * ratio));
        GUILayout.EndHorizontal();

        GUILayout.Space(10 * ratio);
        GUILayout.BeginHorizontal();
            GUILayout.Label(Menu.Instance.Lang.GetString("try_on"), Menu.Instance.emptyStyle, GUILayout.Height(57 * ratio));
			if (GUILayout.Button(i_back, Menu.Instance.greyButtonStyle, GUILayout.Width(57 * ratio), GUILayout.Height(57 * ratio))) {
                // Leaving this screen advances the menu tutorial from stage 5 to 6.
                if (playerDef.menuTutorialStage == 5) {
                    playerDef.menuTutorialStage = 6;
                }
				PreviousScreen();
			}
		GUILayout.EndHorizontal();
	}

    /// <summary>
    /// Equips the given item in playerDef, the bonus panel and the ragdoll. It does not add the id
    /// to equimentsIds and does not save.
    /// </summary>
    public void SetEquipment(GLEquipment e) {
        if (e.category.Equals("Hats")) {
            playerDef.hatEqupId = e.id;
            selectedHat = e;
        }
        if (e.category.Equals("Shorts")) {
            playerDef.shortsEqupId = e.id;
            selectedShorts = e;
        }
        if (e.category.Equals("Gloves")) {
            playerDef.glowesEqupId = e.id;
            selectedGloves = e;
        }
        if (e.category.Equals("Boots")) {
            playerDef.bootsEqupId = e.id;
        }
        playerGameObject.SendMessage("Set" + e.category, e.id);
    }


}
