/*
 * Offers a +2 attack and +2 defense boost for watching a rewarded ad. Watch hides the window and
 * hands over to AdsManager.ShowRewardedAdBoostSkills. Cancel instead counts the refusal in the
 * saved player definition.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class OfferBoostSkillsWindow : BaseWindow
{
	public OfferBoostSkillsWindow(Rect rect)
		: base(rect)
	{
	}

	public override void drawContent(int windowID)
	{
		caption = Menu.Instance.Lang.GetString("boost_skills");
		GUILayout.Space(20f * ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("boost_skills_desc"), labelStyle, GUILayout.Width(260f * ratio), GUILayout.Height(84f * ratio));
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// Both boost amounts are fixed "+2" labels in the white frame style, centered by flexible
		// space on each side.
		GUILayout.Label(new GUIContent(" +2", Images.Instance.i_attack), Menu.Instance.frameWhiteStyle, GUILayout.Width(80f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.Space(10f * ratio);
		GUILayout.Label(new GUIContent(" +2", Images.Instance.i_defense), Menu.Instance.frameWhiteStyle, GUILayout.Width(80f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.Space(20f * ratio);
		if (GUILayout.Button(new GUIContent(" " + Menu.Instance.Lang.GetString("watch"), Images.Instance.i_movie_equipment), Menu.Instance.yellowButtonStyle, GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
			AdsManager.ShowRewardedAdBoostSkills();
		}
		GUILayout.Space(10f * ratio);
		if (GUILayout.Button(Menu.Instance.Lang.GetString("cancel"), GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			// Only a refusal increments boostOfferedCounter. It is persisted immediately, and
			// watching leaves it unchanged.
			PreferencesManager.PlayerDefinition.boostOfferedCounter++;
			PreferencesManager.SavePlayerDefinition();
			Showing = false;
		}
	}
}
