/*
 * Shows one challenge at a time with left and right buttons for paging, a play button that loads
 * that challenge's level, and a progress bar of completed challenges. The only state is
 * selectedChallenge. It starts at the player's completed count, and the right button can never
 * move it past the first challenge not yet completed. An index equal to
 * ChallengesManager.AVAILABLE_CHALLENGES is a placeholder slot. It shows the "coming soon" text,
 * and the play button does nothing there.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengesScreen2 : MenuScreen
{
	Vector2 scrollPosition;
	List<GLChallenge> challenges;
	int selectedChallenge;

	public ChallengesScreen2()
	{
		challenges = ChallengesManager.AvailableChallenges();
		// Opening on the completed count lands on the first unfinished challenge: with 3 completed
		// it opens at index 3, the fourth one. With every challenge completed, the index equals
		// AVAILABLE_CHALLENGES and the placeholder branch below is drawn.
		selectedChallenge = playerDef.challengesCompleted;
		CheckPopups();
	}

	protected override void DoDrawGUI()
	{
		base.DoDrawGUI();
		// challenges selector

		GUILayout.BeginArea(new Rect(Screen.width/2 - 270f*ratio, Screen.height/2 - 196f*ratio, 540f*ratio, 412f*ratio));

		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		GUILayout.Space(32f*ratio);
		// At index 0 the left button is greyed out. GUI.enabled is set back to true straight after
		// the button so the later controls are not disabled too.
		if(selectedChallenge == 0)
		{
			GUI.enabled = false;
		}
		if(GUILayout.Button(i_left, GUILayout.Width(80f*ratio), GUILayout.Height(80f*ratio)))
		{
			selectedChallenge--;
			selectedChallenge = Mathf.Max(0, selectedChallenge);
		}
		GUI.enabled = true;
		GUILayout.EndVertical();

		GUILayout.Space(60f*ratio);

		// The challenges list is only indexed inside this branch. That keeps the placeholder index
		// from ever being used as a list position.
		if(selectedChallenge < ChallengesManager.AVAILABLE_CHALLENGES)
		{
			GUILayout.BeginVertical();
			GUILayout.Label(new GUIContent(Images.Instance.i_challenges), Styles.Instance.emptyVeryBigStyle, GUILayout.Width(260f*ratio), GUILayout.Height(94f*ratio));
			// The negative space pulls the challenge label up so that it overlaps the bottom of
			// the header image.
			GUILayout.Space(-20f*ratio);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Label(new GUIContent(Menu.Instance.Lang.GetString("challenge")+" "+challenges[selectedChallenge].orderId), Styles.Instance.emptyBigStyle, 
				            GUILayout.Width(203f*ratio), GUILayout.Height(57f*ratio)); // challenge text
			// The completed mark shows on every index below the completed count: with 2 completed,
			// indices 0 and 1 get it.
			if(playerDef.challengesCompleted > selectedChallenge)
			{
				GUILayout.Label(new GUIContent(i_completed), Menu.Instance.frameStyle, GUILayout.Width(57f*ratio), GUILayout.Height(57f*ratio));
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
		}
		else
		{
			GUILayout.BeginVertical();
			GUILayout.Label(new GUIContent("More challenges comming soon..."), Styles.Instance.emptyBigStyle, GUILayout.Width(260f*ratio), GUILayout.Height(131f*ratio));
			GUILayout.EndVertical();
		}

		GUILayout.Space(60f*ratio);

		// next challenge button
		GUILayout.BeginVertical();
		GUILayout.Space(32f*ratio);
		// Builds the highest index the right button may reach. The last real challenge is used, or
		// one past it when MORE_SOON allows the placeholder slot, and the result is capped by
		// progress.
		int limit = ChallengesManager.AVAILABLE_CHALLENGES-1;
		if(ChallengesManager.MORE_SOON)
		{
			limit++;
		}

		// Example: with 5 available and MORE_SOON set, the limit starts at 5. With 2 completed it
		// drops to 2, so the player can page forward only to the first unfinished challenge. With
		// 5 completed it stays at 5 and reaches the placeholder.
		limit = Mathf.Min(playerDef.challengesCompleted, limit);
		if(selectedChallenge == limit)
		{
			GUI.enabled = false;
		}
		if(GUILayout.Button(i_right, GUILayout.Width(80f*ratio), GUILayout.Height(80f*ratio)))
		{
			selectedChallenge++;
			selectedChallenge = Mathf.Min(limit, selectedChallenge);
		}
		GUI.enabled = true;
		GUI.color = new Color(1f, 1f, 1f, 1f);
		GUILayout.EndVertical();

		GUILayout.EndHorizontal();

		GUILayout.Space(10f*ratio);
		// start challenge button
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// Button is the left operand of &&, so it is drawn on every pass. The index check only
		// blocks loading when the placeholder slot is selected.
		if(GUILayout.Button(Menu.Instance.Lang.GetString("play"), Menu.Instance.yellowButtonStyle, GUILayout.Width(260f*ratio), GUILayout.Height(57f*ratio)) && selectedChallenge < ChallengesManager.AVAILABLE_CHALLENGES)
		{
			// The scene name is "GamePlayLevel" with the tournamentId appended. The selected
			// GLChallenge object goes along as the load argument.
			ScreenManager.LoadLevelWithLoadingScreenChallenges("GamePlayLevel"+challenges[selectedChallenge].tournamentId, new object[]{ challenges[selectedChallenge] });
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		// challenges progress
		float progressBorderY = 258f*ratio;
		// Widths are worked out in unscaled units and multiplied by ratio only when drawn.
		// Example: with 5 challenges each tile is 108 wide, so 3 completed fill 324, and Min caps
		// the fill at the full 540.
		float tileWidth = (540f)/ChallengesManager.AVAILABLE_CHALLENGES;
		float fillWidth = Mathf.Min(tileWidth * PreferencesManager.PlayerDefinition.challengesCompleted, 540f);

		// background
		GUI.Label(new Rect(0f*ratio, progressBorderY, 540f*ratio, 57f*ratio), string.Empty, Styles.Instance.progressBorderStyle);
		// The fill is skipped at zero progress rather than drawn with zero width.
		if(PreferencesManager.PlayerDefinition.challengesCompleted > 0)
		{
			// completed tiles
			GUI.Label(new Rect(0f*ratio, progressBorderY, fillWidth*ratio, 57f*ratio), string.Empty, Styles.Instance.progressFillStyle);
		}
		// The text label is drawn after the background and fill so that it sits on top of them.
		GUI.Label(new Rect(0f, progressBorderY, 540f*ratio, 57f*ratio), new GUIContent(Menu.Instance.Lang.GetString("challenges_completed")
		                                                                                	+" "
		                                                                                	+PreferencesManager.PlayerDefinition.challengesCompleted
		                                                                                	+"/"
		                                                                                	+ChallengesManager.AVAILABLE_CHALLENGES), Styles.Instance.emptyBigStyle);
		GUILayout.EndArea();
	} 

	protected override void ActionsArea()
	{
		// back button
		if(GUILayout.Button(i_back, Menu.Instance.greyButtonStyle, GUILayout.Width(57f*ratio), GUILayout.Height(57f*ratio)))
		{
			PreviousScreen();
		}
	}
	
	protected override void OnScreenChanged()
	{
		
	}
}
