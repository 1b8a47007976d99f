/*
 * Lets the player step through the first AVAILABLE_LEVELS tournaments with arrow buttons and enter
 * the chosen one. The index in selectedTournament starts from the saved lastSelectedTournament,
 * clamped to the last allowed index. Each arrow press clamps it again, reloads the thumbnail and
 * saves it back to the player definition, which TournamentProgressScreen reads when Enter is
 * pressed. Each frame the tournament and progress are looked up from that index to draw the name,
 * description, lock state, medal and title counts and the coin reward. Entering stays disabled
 * until the player's level reaches the tournament's MinLvl.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;




public class TournamentSelectionScreen : MenuScreen  {
        /// <summary>
        /// Number of tournaments reachable with the arrows; tournaments and progresses must hold at
        /// least this many entries, since indices go up to AVAILABLE_LEVELS - 1.
        /// </summary>
        public static int AVAILABLE_LEVELS = 4;
        private ArrayList progresses = new ArrayList();
        private List<GLTournament> tournaments = new List<GLTournament> ();
        private GUIStyle emptyStyle = new GUIStyle();
        private GLTournament tournament;
        private MultiplayerTournamentProgress progress;
        private MultiplayerTournamentProgress overallProgress;
        private int selectedTournament;
        private BaseWindow tutorial9Window;
        private Texture2D levelThumbnail;

        /// <summary>
        /// Passing false skips CheckPopups and only sets up the screen.
        /// </summary>
        public TournamentSelectionScreen(bool checkPopups = true)
        {		
            overallProgress = Menu.Instance.OverallProgress;
            tournaments = TournamentsManager.AvailableTournaments();
            progresses = Menu.Instance.Progresses;

            selectedTournament = 0;
            selectedTournament = playerDef.lastSelectedTournament;		
            // For example, a saved 6 with AVAILABLE_LEVELS 4 gives 3. The clamped value is saved
            // only after an arrow press, not here.
            selectedTournament = Mathf.Min (selectedTournament, AVAILABLE_LEVELS - 1);

            tutorial9Window = new MenuTutorialWindow(tutorialRect, Menu.Instance.Lang.GetString("menu_tutorial10"), Menu.Instance.Lang.GetString("menu_tutorial10_msg"));
            // The tutorial window opens only at tutorial stage 9.
            if(playerDef.menuTutorialStage == 9){
                tutorial9Window.Showing = true;
            }
            // Thumbnails are numbered from 1, so index 0 loads Icons/i_level1.
            levelThumbnail = (Texture2D)Resources.Load ("Icons/i_level" + (selectedTournament + 1), typeof(Texture2D));
            OnScreenChanged ();
            if (checkPopups) {
                CheckPopups ();
            }
        }
	
        protected override void DoDrawGUI()
        {	
            base.DoDrawGUI();	
            GUILayout.BeginArea(new Rect(Screen.width /2 - 270f * ratio, Screen.height /2 - 196f* ratio, 540f* ratio, 412f* ratio));

            // These are looked up from the index on every draw rather than cached, so an arrow
            // press takes effect on the following draws.
            GLTournament tournament = tournaments [selectedTournament];
            MultiplayerTournamentProgress progress = (MultiplayerTournamentProgress)progresses [selectedTournament];

            GUILayout.Space(32f * ratio);

            GUILayout.BeginHorizontal();
            GUILayout.Space( 0f * ratio ); 

            // The left arrow is disabled at index 0, and Mathf.Max also keeps the index from going
            // below 0.
            if (selectedTournament == 0) {
                GUI.enabled = false;			
            }
                
            if (GUILayout.Button (i_left, GUILayout.Width (80f * ratio), GUILayout.Height (80f * ratio))) {
                selectedTournament --;
                selectedTournament = Mathf.Max (0, selectedTournament);					
                levelThumbnail = (Texture2D)Resources.Load ("Icons/i_level" + (selectedTournament + 1), typeof(Texture2D));
                playerDef.lastSelectedTournament = selectedTournament;
                PreferencesManager.SavePlayerDefinition ();
            }
        
            GUI.enabled = true;

			
            GUILayout.Space(380f * ratio); 
            GUI.DrawTexture(new Rect(134f * ratio, 0f* ratio, 260 * ratio, 124f* ratio), levelThumbnail);
            if (selectedTournament == AVAILABLE_LEVELS - 1) {
                GUI.enabled = false;
            }

            // The right arrow pulses when the next tournament exists, is unplayed and is unlocked
            // by the player's level. The bounds test comes first, so progresses[selectedTournament
            // + 1] is read only when that index is below AVAILABLE_LEVELS.
            if (selectedTournament < AVAILABLE_LEVELS - 1 && ((MultiplayerTournamentProgress)progresses[selectedTournament + 1]).gamesPlayed == 0
                && playerDef.lvl >= tournaments[(selectedTournament + 1)].MinLvl){
                GUI.color = new Color(1f, 1f, 1f, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup*4f))*0.5f + 0.5f);
            }
            if (GUILayout.Button (i_right, GUILayout.Width (80f * ratio), GUILayout.Height (80f * ratio))) {
                selectedTournament ++;
                selectedTournament = Mathf.Min (AVAILABLE_LEVELS - 1, selectedTournament);					

                levelThumbnail = (Texture2D)Resources.Load ("Icons/i_level" + (selectedTournament + 1), typeof(Texture2D));

                playerDef.lastSelectedTournament = selectedTournament;
                PreferencesManager.SavePlayerDefinition ();
            }
            // The enabled flag and colour are reset so later controls are neither disabled nor
            // tinted.
            GUI.enabled = true;
            GUI.color = new Color(1f, 1f, 1f, 1f);


            GUILayout.EndHorizontal();

            GUILayout.Space(15f* ratio);

            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.Label(tournament.Name, Styles.Instance.emptyBigStyle, GUILayout.Width( 160f* ratio ), GUILayout.Height( 34f* ratio ));
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();

            GUILayout.Space(-4f* ratio);
            GUILayout.Label(tournament.Description, Menu.Instance.emptyStyleCenter, GUILayout.Width( 540f* ratio ), GUILayout.Height( 34f* ratio ));
            GUILayout.Space(10f* ratio);

            GUILayout.BeginHorizontal();
            GUILayout.Space(138f* ratio);

            // A locked tournament shows a lock and the reach_level_unlock text with its ??
            // placeholder replaced by MinLvl, e.g. MinLvl 5 turns ?? into 5.
            if (playerDef.lvl < tournament.MinLvl) {
                GUILayout.Label (i_lock, Menu.Instance.frameStyle, GUILayout.Width (57f * ratio), GUILayout.Height (57f * ratio));
                GUILayout.Space (10f * ratio);

                string unlock = Menu.Instance.Lang.GetString("reach_level_unlock");
                unlock = unlock.Replace ("??", tournament.MinLvl + "");

                GUILayout.Label (unlock, Menu.Instance.emptyStyle, GUILayout.Width (124f * ratio), GUILayout.Height (57f * ratio));
            }

            GUILayout.Space (45f * ratio);


            // The medal count shows once a medal has been earned at least once; an unlocked
            // tournament with none shows a dimmed dash, and a locked one shows neither.
            if (progress != null && progress.tournamentMedalTimes > 0) {
                GUILayout.Label (new GUIContent(progress.tournamentMedalTimes + " ", i_medal), Menu.Instance.frameStyle, GUILayout.Width (80f * ratio), GUILayout.Height (57f * ratio));
                GUILayout.Space (10f * ratio);
            } else if(playerDef.lvl >= tournament.MinLvl) {
                GUI.color = new Color(1f, 1f, 1f, 0.5f);
                GUILayout.Label (new GUIContent(" -", i_medal), Menu.Instance.frameStyle, GUILayout.Width (80f * ratio), GUILayout.Height (57f * ratio));
                GUILayout.Space (10f * ratio);
                GUI.color = new Color(1f, 1f, 1f, 1f);
            }

            // Same rule as the medal, using tournamentWonTimes and the belt icon.
            if (progress != null && progress.tournamentWonTimes > 0) {
                GUILayout.Label (new GUIContent(progress.tournamentWonTimes + " ", i_belt), Menu.Instance.frameStyle, GUILayout.Width (80f * ratio), GUILayout.Height (57f * ratio));

                GUILayout.Space (10f * ratio);
            } else if(playerDef.lvl >= tournament.MinLvl){
                GUI.color = new Color(1f, 1f, 1f, 0.5f);
                GUILayout.Label (new GUIContent(" -", i_belt), Menu.Instance.frameStyle, GUILayout.Width (80f * ratio), GUILayout.Height (57f * ratio));

                GUILayout.Space (10f * ratio);
                GUI.color = new Color(1f, 1f, 1f, 1f);
            }
            // This empty label keeps the row at full height even when no counts are shown.
            GUILayout.Label (string.Empty, emptyStyle, GUILayout.Height (57f * ratio));



            GUILayout.EndHorizontal();
            GUILayout.Space(10f* ratio);
            GUILayout.BeginHorizontal();
            GUILayout.Space(138f* ratio);

            // Entering is disabled for a locked tournament; GUI.enabled is restored after the
            // button.
            if (playerDef.lvl < tournament.MinLvl) {
                GUI.enabled = false;
            }

            if(playerDef.menuTutorialStage == 9){
                GUI.color = new Color(1f, 1f, 1f, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup*4f))*0.5f + 0.5f);
            }
            if (GUILayout.Button (Menu.Instance.Lang.GetString ("enter_tournament"), Menu.Instance.yellowButtonStyle, GUILayout.Width (260f * ratio), GUILayout.Height (57f * ratio))) {
                // TournamentProgressScreen takes its tournament from
                // playerDef.lastSelectedTournament, which the arrow handlers set to
                // selectedTournament.
                NextScreen (new TournamentProgressScreen (), this);
            }

            GUI.enabled = true;
            GUI.color = new Color(1f, 1f, 1f, 1f);
            GUILayout.EndHorizontal();
				
            GUILayout.BeginHorizontal();
            
            GUILayout.FlexibleSpace();
            
            GUILayout.Label(new GUIContent( Menu.Instance.Lang.GetString ("reward_for_won") + ":"), Menu.Instance.emptyStyleCenter, GUILayout.Width( 160f* ratio ), GUILayout.Height( 57f* ratio ));
            
            // The reward is 5 plus 5 per TournamentId, e.g. TournamentId 2 gives 15.
            GUILayout.Label(new GUIContent(" " + (5 + Mathf.RoundToInt(5 * tournament.TournamentId)), i_coins), Menu.Instance.emptyStyleCenter, GUILayout.Width( 60f* ratio ), GUILayout.Height( 57f* ratio ));
            GUILayout.FlexibleSpace();
            
            GUILayout.EndHorizontal();

            GUILayout.EndArea();
        }
	
	
        /// <summary>
        /// Only a back button is offered in the side area.
        /// </summary>
        protected override void  ActionsArea  ()
        {
            if(GUILayout.Button(i_back, Menu.Instance.greyButtonStyle , GUILayout.Width( 57f* ratio ), GUILayout.Height( 57f* ratio ))){
                PreviousScreen();
            }	
        }
	
	

        /// <summary>
        /// Left empty, so the constructor's call has no effect on this screen.
        /// </summary>
        protected override void OnScreenChanged(){

        }
}
