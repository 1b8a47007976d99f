/*
 * Sets up a match against a friend: a tournament picker limited to unlocked tournaments, toggles
 * for arcade mode and special skills, sign-in, sending, cancelling and accepting invitations, and
 * a daily match limit for non-pro players. The constructor unlocks tournaments by walking their
 * saved multiplayer progress in order. Each frame, the two columns read that state together with
 * the connection manager's sign-in and invitation state.
 */
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using System.Collections;
using System;

public class FriendScreen : MenuScreen {

	private string[] skillsLabels = new string[] {"Energy\nball", "Armor", "Invisibility"};
	private string[] difficultyLabels = new string[] {"Easy", "Medium", "Hard", "Brutal"};

    private List<GLTournament> tournaments = new List<GLTournament> ();
	private List<string> tournamentLabels = new List<string> ();
	private MultiplayerTournamentProgress progress;
	/// <summary>
	/// Multiplayer progress for each tournament, at the same index as in tournaments; LeftColumn
	/// looks both up by selectedTournament.
	/// </summary>
	private System.Collections.ArrayList progresses = new System.Collections.ArrayList ();
	private bool useMyPlayer;
	private bool specialSkillsEnabled;
	private bool arcadeModeEnabled;
	private int skillId;
	private int difficultyId1;
	private int difficultyId2;
	private int difficultyId3;
	private int scenario;
	/// <summary>
	/// Number of tournaments unlocked by the constructor; selectedTournament is capped at one less
	/// than this.
	/// </summary>
	private int unlockedLevelsCount;
	private int unlockedCount;
	private int selectedTournament;
	public static int AVAILABLE_LEVELS = 3;
	private static System.Action<bool> re;

	public FriendScreen ()
	{
		// Loads the singleplayer progress into progress; the loop below replaces it with the
		// progress of the last unlocked tournament.
		OnScreenChanged ();
		
		tournaments = TournamentsManager.AvailableTournaments ();
		
		MultiplayerTournamentProgress lastTprogress = null;
		int i = 0;
		foreach (GLTournament t in tournaments) {
			MultiplayerTournamentProgress multiProgress = null;
			multiProgress = PreferencesManager.LoadMultiplayerTournamentProgress (t.TournamentId);
			progresses.Add (multiProgress);
			i++;
			// The first tournament is unlocked outright, and each later one only if the one before
			// it was completed at least once. E.g. completion counts 2, 0, 1 unlock the first two,
			// and the third stays locked because the second has 0; a null saved progress also
			// leaves the next one locked.
			if (i == 1 || (lastTprogress != null && lastTprogress.tournamentCompletedTimes > 0)) {
				progress = multiProgress;
				t.Unlocked = true;
				unlockedLevelsCount++;
			}
			// The first AVAILABLE_LEVELS tournaments are marked available whether or not they are
			// unlocked.
			if (i <= AVAILABLE_LEVELS) {
				t.Available = true;
			}
			lastTprogress = multiProgress;
		}
	}

	protected override void LeftColumn ()
	{
		// Indexes with no bound check, so the tournament list must not be empty.
		GLTournament t = tournaments [selectedTournament];
        MultiplayerTournamentProgress mp = (MultiplayerTournamentProgress) progresses [selectedTournament];
		GUILayout.BeginHorizontal ();
		// The arrows are disabled at either end, and the Max and Min clamps keep the index within
		// 0 to unlockedLevelsCount - 1 as a second guard.
		if (selectedTournament == 0) {
			GUI.enabled = false;
		}
		if (GUILayout.Button (i_left, GUILayout.Width (57*ratio), GUILayout.Height (57*ratio))) {
			selectedTournament--;
            selectedTournament = Mathf.Max(0, selectedTournament);
		}
		GUI.enabled = true;
        GUILayout.Space(10 * ratio);

		if (selectedTournament == unlockedLevelsCount - 1) {
			GUI.enabled = false;
		}
		if (GUILayout.Button (i_right, GUILayout.Width (57*ratio), GUILayout.Height (57*ratio))) {
			selectedTournament++;
            selectedTournament = Mathf.Min(unlockedLevelsCount - 1, selectedTournament);
		}
		GUI.enabled = true;
        GUILayout.Space(10 * ratio);

        GUILayout.Label(t.Name, Menu.Instance.frameStyle, GUILayout.Width(126 * ratio), GUILayout.Height(57 * ratio));
		GUILayout.EndHorizontal ();
		GUILayout.Space (10 * ratio);

        GUIStyle s = new GUIStyle();
        // The picture is loaded by tournament id on every GUI pass, e.g. id 2 loads
        // Icons/i_level2; a missing texture yields null and an empty label.
        Texture2D tx = (Texture2D)Resources.Load("Icons/i_level" + t.TournamentId, typeof(Texture2D));
        GUILayout.Label(tx, s, GUILayout.Width(260 * ratio), GUILayout.Height(124 * ratio));

        GUI.enabled = true;
		GUILayout.Space (10 * ratio);

		// Blank labels stand in for hidden controls so the rows line up with the right column.
		GUILayout.Label ("", GUILayout.Height (57 * ratio));
		GUILayout.Space (10 * ratio);
		if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated ()) {
            GUILayout.Label("", s, GUILayout.Height(57 * ratio));
		} else {
            // While an invitation is out the inbox button is hidden; the suffix only marks whether
            // one invitation is pending, never a count.
            if (!FriendConnectionManager.Instance.InvitationSent) {
                string label = "Invitations inbox";
                if (FriendConnectionManager.Instance.PendingInvitation != null) {
                    label += " (1)";
                }
                if (GUILayout.Button(label, GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio))) {
                    FriendConnectionManager.Instance.AcceptFromInbox();
                }
            } else {
                GUILayout.Label("", s, GUILayout.Height(57 * ratio));
            }
		}
		GUILayout.Space (10 * ratio);

        // Pro players have no daily limit, so the row stays blank; other players see the remaining
        // count and a shortcut to the coin screen.
        if (playerDef.hasPro) {
            GUILayout.Label("", s, GUILayout.Height(57 * ratio));
        } else {
            GUILayout.BeginHorizontal();
            GUILayout.Label("Remaining\nonline matches today: " + playerDef.remainingMatches, Menu.Instance.emptyStyle, GUILayout.Width(190 * ratio), GUILayout.Height(57 * ratio));
            GUILayout.Space(10 * ratio);
            if (GUILayout.Button("PRO", Menu.instance.greyButtonStyle, GUILayout.Width(60 * ratio), GUILayout.Height(57 * ratio))) {
					NextScreen(new CoinsScreen(), this);
			}
            GUILayout.EndHorizontal();
        }
    }

	protected override void RightColumn ()
	{
        GUIStyle s = new GUIStyle();
		GUILayout.BeginHorizontal ();
        arcadeModeEnabled = GUILayout.Toggle(arcadeModeEnabled, "", GUILayout.Width(64 * ratio), GUILayout.Height(57 * ratio));
        GUILayout.Space(10 * ratio);
        GUILayout.Label("Arcade mode", Menu.Instance.emptyStyle, GUILayout.Width(190 * ratio), GUILayout.Height(57 * ratio));
		GUILayout.EndHorizontal ();
        GUILayout.Space(10 * ratio);

        GUILayout.BeginHorizontal();
        specialSkillsEnabled = GUILayout.Toggle(specialSkillsEnabled, "", GUILayout.Width(64 * ratio), GUILayout.Height(57 * ratio));
        GUILayout.Space(10 * ratio);
        GUILayout.Label("Special skills", Menu.Instance.emptyStyle, GUILayout.Width(190 * ratio), GUILayout.Height(57 * ratio));
        GUILayout.EndHorizontal();
        GUILayout.Space(10 * ratio);

        GUILayout.Label("", GUILayout.Height(57 * ratio));
		GUILayout.Space (10 * ratio);
		if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated ()) {
			GUILayout.Label ("To play with friends \nyou need to sign in", Menu.Instance.emptyStyle, GUILayout.Height(57 * ratio));
		} else {
			if (FriendConnectionManager.Instance.InvitationSent) {
                GUILayout.Label ("Invitation sent", GUILayout.Height(57 * ratio));
			} else {
                GUILayout.Label("", GUILayout.Height(57 * ratio));
			}
		}
		GUILayout.Space (10 * ratio);
		if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated ()) {
			if (GUILayout.Button ("Sign in", Menu.Instance.yellowButtonStyle, GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio))) {
				
				// On successful sign-in the connection manager is initialized and the signed-in
				// flag saved; on failure the screen stays in its signed-out state.
				Social.localUser.Authenticate((bool success) => {
					if(success) {
						FriendConnectionManager.Instance.Initialize();
						PreferencesManager.PlayerDefinition.signedInGPS = true;
						PreferencesManager.SavePlayerDefinition();
					}
				});
			}
		} else {
			if (FriendConnectionManager.Instance.InvitationSent) {
				if (GUILayout.Button ("Cancel invitation", GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio))) {
					FriendConnectionManager.Instance.Disconnect ();
				}
			} else {
                string friendText = "Invite Friend";
                // For non-pro players with zero or fewer matches left, GUI.enabled is turned off
                // so the invite button draws disabled with the limit text; it is turned back on
                // after the block so the back button stays usable.
                if (playerDef.hasPro == false) {
                    if(playerDef.remainingMatches <= 0) {
                        GUI.enabled = false;
                        friendText = "You reached limit today";
                    }
                }
				if (GUILayout.Button (friendText, Menu.Instance.yellowButtonStyle, GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio))) {
					// The tournament is passed as a 1-based number, so index 0 is sent as 1.
					FriendConnectionManager.Instance.InviteFriend (selectedTournament+1, arcadeModeEnabled, specialSkillsEnabled);
				}
			}
		}
		GUI.enabled = true;
		GUILayout.Space (10f);
        GUILayout.BeginHorizontal();
        GUILayout.Label("");
        if (GUILayout.Button(i_back, Menu.Instance.greyButtonStyle, GUILayout.Width(57 * ratio), GUILayout.Height(57 * ratio))) {
            PreviousScreen();
        }
        GUILayout.EndHorizontal();
    }

	protected override void OnScreenChanged ()
	{
		// Runs from the constructor and again each time the screen is shown; on a later show it
		// overwrites the progress chosen by the constructor loop.
		progress = PreferencesManager.LoadSingleplayerOverallProgress();
	}

}
