/*
 * Holds a player's saved profile and settings as public fields: progression, currencies, equipment
 * ids, skill levels, colors, match allowance, audio and sharing switches, counters, and health and
 * boost values. The constructor sets the values a new profile starts with. Every field it does not
 * set keeps its type's default.
 */
using UnityEngine;
using System;

public class PlayerDefinition {

    public string nick;
    public float ptsXP;
    public int lvl;
    public int tutorialStage;
    public int menuTutorialStage;

    public float money;
	public float moneyTotal;
    public float gold;

    public int[] equimentsIds;

    public int hatEqupId;
    public int shortsEqupId;
    public int glowesEqupId;
    public int bootsEqupId;

    public int hitLvl;
    public int defenseLvl;
    public int specialLvl;
    public int kickLvl;

    public int specialSkillId;

    public Color fillClr;
    public Vector2 fillClrPos;
    public Color outlineClr;
    public Vector2 outlineClrPos;

    public string date;
    public bool hasPro;
    public int remainingMatches;

    public string dateOld;
    public int remainingMatchesOld;

    public bool music;
    public bool sound;
    public bool vibrate;

    public bool signedInGPS;

    public bool sharedFacebook;
    public bool sharedTwitter;
    public bool sharedGooglePlus;

    public int adsCounter;

    public int popupsShareCounter;
    public int popupsRateCounter;

    public bool isOldInstallation;

    public int lastSelectedTournament;
    public int lastSelectedTraining;

    public int infinarioRandomInt;

    public bool decrypted;

    public int challengesCompleted;

    public int lastRewardedSeen;

    public int health;
    public long lastHealthRecovered;
    public int boostAttack;
    public int boostDefense;
    public int boostRemaining;
    public int boostOfferedCounter;

    public PlayerDefinition() {
        // Starts empty rather than null, so the owned-equipment list can be read before anything
        // is added.
        equimentsIds = new int[]{};
        fillClr = new Color (255, 255, 255);
        fillClrPos = new Vector2 (100, 114);
        outlineClr = new Color (0, 0, 0);
        // The short date string is formatted with the current culture, so the stored text depends
        // on the device's locale.
        date = DateTime.Today.Date.ToShortDateString();
        remainingMatches = 100;

        // The old pair starts as a copy of today's date and the 100-match allowance, so both pairs
        // agree on a fresh profile.
        dateOld = date;
        remainingMatchesOld = remainingMatches;

        music = true;
        sound = true;
        vibrate = false;

        signedInGPS = false;
        gold = 2;
        money = 20;

        tutorialStage = 1;
        menuTutorialStage = 1;

        adsCounter = 0;

        isOldInstallation = false;

        lastSelectedTournament = 0;
        lastSelectedTraining = 0;

        // Unity's integer Range excludes its upper bound, so this value is one of 0 to 4.
        infinarioRandomInt = UnityEngine.Random.Range(0, 5);

        decrypted = false;

        health = 100;
        lastHealthRecovered = 0;
    }
}
