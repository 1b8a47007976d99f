/*
 * Shows a challenge's goal before play and then starts it. The constructor builds the instruction
 * text once from the challenge type. drawContent shows that text with a ready button, which closes
 * the window and switches the game controller to playing.
 */
using System;
using UnityEngine;

public class ChallengeInstructionsWindow : BaseWindow {
	GameController controller;
	GLChallenge challenge;
	string instructions;

	public ChallengeInstructionsWindow(Rect rect, GameController controller, GLChallenge challenge) : base(rect) {
		this.controller = controller;
		this.challenge = challenge;
		// Each type picks its own localized string and only one branch matches. A type value not
		// listed here leaves instructions null.
		if(challenge.type == GLChallenge.ChallengeType.DEMAGE){
			instructions = Menu.Instance.Lang.GetString("challenge_demage");
			// "??" in the localized string is replaced by the target number.
			instructions = instructions.Replace("??",challenge.demage+"");
		}
		// Timer and hold-on challenges both fill the placeholder with the seconds value.
		if(challenge.type == GLChallenge.ChallengeType.TIMER){
			instructions = Menu.Instance.Lang.GetString("challenge_timer");
			instructions = instructions.Replace("??",challenge.seconds+"");
		}
		if(challenge.type == GLChallenge.ChallengeType.COMBO){
			instructions = Menu.Instance.Lang.GetString("challenge_combo");
			instructions = instructions.Replace("??",challenge.combo+"");
		}
		if(challenge.type == GLChallenge.ChallengeType.HOLD_ON){
			instructions = Menu.Instance.Lang.GetString("challenge_holdon");
			instructions = instructions.Replace("??",challenge.seconds+"");
		}
		if(challenge.type == GLChallenge.ChallengeType.KICKS){
			instructions = Menu.Instance.Lang.GetString("challenge_kicks");
			instructions = instructions.Replace("??",challenge.kicks+"");
		}
		// These two texts carry no number, so no replacement is made.
		if(challenge.type == GLChallenge.ChallengeType.NO_KICKS){
			instructions = Menu.Instance.Lang.GetString("challenge_nokicks");
		}
		if(challenge.type == GLChallenge.ChallengeType.POWER_BALL){
			instructions = Menu.Instance.Lang.GetString("challenge_powerball");
		}
	}
	
	public override void drawContent(int windowID) {
		// Built on every pass from the localized word plus a space and the order id; with orderId
		// 3 the caption ends in " 3".
		caption = Menu.Instance.Lang.GetString("challenge") + " " + challenge.orderId;
		
		GUILayout.Space(20 * ratio);
		GUILayout.Label(instructions, labelStyle, new GUILayoutOption[]{GUILayout.Width(260*ratio), GUILayout.Height(124*ratio)});
		GUILayout.Space(20 * ratio);
		if(GUILayout.Button(Menu.Instance.Lang.GetString("ready"), new GUILayoutOption[]{GUILayout.Width(260*ratio), GUILayout.Height(57*ratio)})){
			Showing = false;
            controller.State = GameController.GameState.PLAYING;
		}
	}

}
