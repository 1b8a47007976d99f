/*
 * Sends gameplay, shop, social and ad telemetry to Flurry through one shared controller that is
 * created on first use. The first read of Instance runs the constructor, which starts the Flurry
 * session, so the Report methods log into a session that has already started. Most Report methods
 * build a new string-to-string dictionary of parameters and pass it, with an event name, to
 * Flurry.Instance.LogEvent. Related actions share one event name and are told apart by a "result"
 * or "event" parameter. Numbers and booleans are turned into strings first, health is scaled to a
 * whole percentage, and won matches get a rating of one to three stars.
 */
using Analytics;
using System;
using System.Collections.Generic;
using UnityEngine;

public class InfinarioController
{
    public InfinarioController()
    {
        // Starting the session in the constructor ties it to the first read of Instance; building
        // the class directly with new would call StartSession again on another instance.
        Flurry.Instance.StartSession("ios_api_key", "YOUR_FLURRY_API_KEY");
    }
    //Singleton
    protected static InfinarioController instance = null;

    /// <summary>
    /// Statický atribut instance.
    /// Vrací nám singleton instanci InfinarioController.
    /// </summary>
    public static InfinarioController Instance
    {
        get
        {
            // The object is created on the first read and the same one is returned on every later
            // read, so all callers share one controller.
            if (instance == null)
            {
                instance = new InfinarioController();
            }
            return instance;
        }
    }

    public void Initialize()
    {
    }

    /// <summary>
    /// Logs a won training match under "match_training" with result "won". The level string must
    /// not be null, because ToString is called on it.
    /// </summary>
    public void ReportWonTrainingGame(int difficulty, string level, float health, bool specials, int specialId, bool powerups)
    {
        // Stars come from the remaining health fraction. Above 0.66 gives 3 and above 0.33 gives
        // 2. Anything else gives 1, so a win always reports at least one star. Both comparisons
        // are strict: exactly 0.66 gives 2 and exactly 0.33 gives 1.
        int stars = 1;
        
        if (health > 0.66f)
        {
            stars = 3;
        }
        else if (health > 0.33f)
        {
            stars = 2;
        }
        else
        {
            stars = 1;
        }

        try
        {
            // Health is sent as a rounded percentage. For example, 0.874 becomes 87.4 and is sent
            // as "87", and 0.5 is sent as "50" with 2 stars. Booleans are sent as "True" or
            // "False".
            Flurry.Instance.LogEvent("match_training", new Dictionary<string, string>()
                { 
                    {"result", "won"},
                    {"difficulty", difficulty.ToString()},
                    {"level", level.ToString()},
                    {"health", Mathf.RoundToInt(health*100).ToString()},
                    {"stars", stars.ToString()},
                    {"specials", specials.ToString()},
                    {"special_id", specialId.ToString()},
                    {"powerups", powerups.ToString()}
                });
        }
        finally
        {
        }
    }

    /// <summary>
    /// Uses the same event name and keys as the won variant, so both outcomes can be compared. Here
    /// result is "lost" and stars is fixed at "0", while health is still reported as a percentage.
    /// </summary>
    public void ReportLostTrainingGame(int difficulty, string level, float health, bool specials, int specialId, bool powerups)
    {
        try
        {
            Flurry.Instance.LogEvent("match_training", new Dictionary<string, string>()
                { 
                    {"result", "lost"},
                    {"difficulty", difficulty.ToString()},
                    {"level", level.ToString()},
                    {"health", Mathf.RoundToInt(health*100).ToString()},
                    {"stars", "0"},
                    {"specials", specials.ToString()},
                    {"special_id", specialId.ToString()},
                    {"powerups", powerups.ToString()}
                });
        }
        finally
        {
        }
    }

    /// <summary>
    /// Logs a won online match under "match_online". It reports the player's and the opponent's
    /// level, offense, defense, special, kick and special id side by side, plus the counterfeit
    /// flag, health and stars. The level string must not be null.
    /// </summary>
    public void ReportWonOnlineGame(string level, int pl_lvl, int pl_offense, int pl_defense, int pl_special, int pl_kick, int pl_special_id, int opp_lvl, int opp_offense, int opp_defense, int opp_special, int opp_kick, int opp_special_id, float health, bool counterfeit)
    {
        // This is the same star rule as the training win: above 0.66 gives 3, above 0.33 gives 2,
        // and otherwise 1. For example, health 0.4 gives 2 stars and is sent as "40".
        int stars = 1;
        
        if (health > 0.66f)
        {
            stars = 3;
        }
        else if (health > 0.33f)
        {
            stars = 2;
        }
        else
        {
            stars = 1;
        }
        try
        {
            // The seventeen keys here match the lost online event and both friend events, so only
            // the event name and the result and stars values differ between them.
            Flurry.Instance.LogEvent("match_online", new Dictionary<string, string>()
                { 
                    {"result", "won"},
                    {"level", level.ToString()},
                    {"player_level", pl_lvl.ToString()},
                    {"player_offense", pl_offense.ToString()},
                    {"player_defense", pl_defense.ToString()},
                    {"player_special", pl_special.ToString()},
                    {"player_kick", pl_kick.ToString()},
                    {"player_special_id", pl_special_id.ToString()},
                    {"opponent_level", opp_lvl.ToString()},
                    {"opponent_offense", opp_offense.ToString()},
                    {"opponent_defense", opp_defense.ToString()},
                    {"opponent_special", opp_special.ToString()},
                    {"opponent_kick", opp_kick.ToString()},
                    {"opponent_special_id", opp_special_id.ToString()},
                    {"counterfeit", counterfeit.ToString()},
                    {"health", Mathf.RoundToInt(health*100).ToString()},
                    {"stars", stars.ToString()}
                });
        }
        finally
        {
        }
    }

    /// <summary>
    /// Mirrors ReportWonOnlineGame but sends result "lost" and a fixed stars value of "0" instead
    /// of computing a rating.
    /// </summary>
    public void ReportLostOnlineGame(string level, int pl_lvl, int pl_offense, int pl_defense, int pl_special, int pl_kick, int pl_special_id, int opp_lvl, int opp_offense, int opp_defense, int opp_special, int opp_kick, int opp_special_id, float health, bool counterfeit)
    {
        try
        {
            Flurry.Instance.LogEvent("match_online", new Dictionary<string, string>()
                { 
                    {"result", "lost"},
                    {"level", level.ToString()},
                    {"player_level", pl_lvl.ToString()},
                    {"player_offense", pl_offense.ToString()},
                    {"player_defense", pl_defense.ToString()},
                    {"player_special", pl_special.ToString()},
                    {"player_kick", pl_kick.ToString()},
                    {"player_special_id", pl_special_id.ToString()},
                    {"opponent_level", opp_lvl.ToString()},
                    {"opponent_offense", opp_offense.ToString()},
                    {"opponent_defense", opp_defense.ToString()},
                    {"opponent_special", opp_special.ToString()},
                    {"opponent_kick", opp_kick.ToString()},
                    {"opponent_special_id", opp_special_id.ToString()},
                    {"counterfeit", counterfeit.ToString()},
                    {"health", Mathf.RoundToInt(health*100).ToString()},
                    {"stars", "0"}
                });
        }
        finally
        {
        }
    }

    /// <summary>
    /// Logs a won match against a friend. The parameters and payload are identical to the online
    /// win, and only the event name "match_friend" separates the two kinds of match.
    /// </summary>
    public void ReportWonFriendGame(string level, int pl_lvl, int pl_offense, int pl_defense, int pl_special, int pl_kick, int pl_special_id, int opp_lvl, int opp_offense, int opp_defense, int opp_special, int opp_kick, int opp_special_id, float health, bool counterfeit)
    {
        int stars = 1;

        // Uses the same thresholds as the other wins. For example, health 0.7 gives 3 stars and is
        // sent as "70".
        if (health > 0.66f)
        {
            stars = 3;
        }
        else if (health > 0.33f)
        {
            stars = 2;
        }
        else
        {
            stars = 1;
        }

        try
        {
            // The parameter values are built the same way as in the online events, so friend and
            // online matches can be compared key for key.
            Flurry.Instance.LogEvent("match_friend", new Dictionary<string, string>()
                { 
                    {"result", "won"},
                    {"level", level.ToString()},
                    {"player_level", pl_lvl.ToString()},
                    {"player_offense", pl_offense.ToString()},
                    {"player_defense", pl_defense.ToString()},
                    {"player_special", pl_special.ToString()},
                    {"player_kick", pl_kick.ToString()},
                    {"player_special_id", pl_special_id.ToString()},
                    {"opponent_level", opp_lvl.ToString()},
                    {"opponent_offense", opp_offense.ToString()},
                    {"opponent_defense", opp_defense.ToString()},
                    {"opponent_special", opp_special.ToString()},
                    {"opponent_kick", opp_kick.ToString()},
                    {"opponent_special_id", opp_special_id.ToString()},
                    {"counterfeit", counterfeit.ToString()},
                    {"health", Mathf.RoundToInt(health*100).ToString()},
                    {"stars", stars.ToString()}
                });
        }
        finally
        {
        }
    }

    /// <summary>
    /// This is the friend-match counterpart of ReportLostOnlineGame, with result "lost" and stars
    /// "0".
    /// </summary>
    public void ReportLostFriendGame(string level, int pl_lvl, int pl_offense, int pl_defense, int pl_special, int pl_kick, int pl_special_id, int opp_lvl, int opp_offense, int opp_defense, int opp_special, int opp_kick, int opp_special_id, float health, bool counterfeit)
    {
        try
        {
            Flurry.Instance.LogEvent("match_friend", new Dictionary<string, string>()
                { 
                    {"result", "lost"},
                    {"level", level.ToString()},
                    {"player_level", pl_lvl.ToString()},
                    {"player_offense", pl_offense.ToString()},
                    {"player_defense", pl_defense.ToString()},
                    {"player_special", pl_special.ToString()},
                    {"player_kick", pl_kick.ToString()},
                    {"player_special_id", pl_special_id.ToString()},
                    {"opponent_level", opp_lvl.ToString()},
                    {"opponent_offense", opp_offense.ToString()},
                    {"opponent_defense", opp_defense.ToString()},
                    {"opponent_special", opp_special.ToString()},
                    {"opponent_kick", opp_kick.ToString()},
                    {"opponent_special_id", opp_special_id.ToString()},
                    {"counterfeit", counterfeit.ToString()},
                    {"health", Mathf.RoundToInt(health*100).ToString()},
                    {"stars", "0"}
                });
        }
        finally
        {
        }
    }

    /// <summary>
    /// Logs "match_online_started" with an empty parameter dictionary, so only the event name is
    /// recorded.
    /// </summary>
    public void ReportStartedOnlineGame()
    {
        try
        {
            Flurry.Instance.LogEvent("match_online_started", new Dictionary<string, string>()
                { 
                });


        }
        finally
        {
        }
    }

    /// <summary>
    /// All four invitation methods log one event name, "invitations", and differ only in the
    /// "event" value: sent, accepted, declined or error.
    /// </summary>
    public void ReportInvitationSentGame()
    {
        try
        {
            Flurry.Instance.LogEvent("invitations", new Dictionary<string, string>()
                { 
                    {"event", "sent"}
                });


        }
        finally
        {
        }
    }

    public void ReportInvitationAcceptedGame()
    {
        try
        {
            Flurry.Instance.LogEvent("invitations", new Dictionary<string, string>()
                { 
                    {"event", "accepted"}
                });


        }
        finally
        {
        }
    }
    public void ReportInvitationDeclinedGame()
    {
        try
        {
            Flurry.Instance.LogEvent("invitations", new Dictionary<string, string>()
                { 
                   {"event", "declined"}
                });


        }
        finally
        {
        }
    }
    public void ReportInvitationErrorGame()
    {
        try
        {
            Flurry.Instance.LogEvent("invitations", new Dictionary<string, string>()
                { 
                   {"event", "error"}
                });


        }
        finally
        {
        }
    }


    /// <summary>
    /// The cancel reason is passed straight through as the only parameter. It must not be null,
    /// because ToString is called on it.
    /// </summary>
    public void ReportCanceledOnlineGame(string reason)
    {
        try
        {
            Flurry.Instance.LogEvent("match_online_canceled", new Dictionary<string, string>()
                { 
                    {"reason", reason.ToString()}
                });


        }
        finally
        {
        }
    }

    /// <summary>
    /// Logs a purchase under "equipment" with event "buy". The cost is rounded to a whole number.
    /// For example, 99.99 is sent as "100", and halfway values go to the even integer, so 2.5 is
    /// sent as "2". The category and currency strings must not be null.
    /// </summary>
    public void ReportBoughtEquipment(int equipmentId, string category, float cost, string currency)
    {
        try
        {
            Flurry.Instance.LogEvent("equipment", new Dictionary<string, string>()
                { 
                    {"equipment_id", equipmentId.ToString()},
                    {"category", category.ToString()},
                    {"event", "buy"},
                    {"cost", Mathf.RoundToInt(cost).ToString()},
                    {"currency", currency.ToString()}
                });


        }
        finally
        {
        }
    }

    /// <summary>
    /// Uses the same five keys as the purchase event, so all equipment events have one shape. The
    /// event is "wear", the cost is fixed at "0" and the currency is left empty.
    /// </summary>
    public void ReportWearEquipment(int equipmentId, string category)
    {
        try
        {
            Flurry.Instance.LogEvent("equipment", new Dictionary<string, string>()
                { 
                    {"equipment_id", equipmentId.ToString()},
                    {"category", category.ToString()},
                    {"event", "wear"},
                    {"cost", "0"},
                    {"currency", string.Empty}
                });


        }
        finally
        {
        }
    }

    /// <summary>
    /// Same shape as the wear event, with event "try" for equipment that was previewed rather than
    /// bought or worn.
    /// </summary>
    public void ReportTriedEquipment(int equipmentId, string category)
    {
        try
        {
            Flurry.Instance.LogEvent("equipment", new Dictionary<string, string>()
                { 
                    {"equipment_id", equipmentId.ToString()},
                    {"category", category.ToString()},
                    {"event", "try"},
                    {"cost", "0"},
                    {"currency", string.Empty}
                });


        }
        finally
        {
        }
    }

    /// <summary>
    /// Logs "virtual_item" with event "bought". The item id, category and country strings must not
    /// be null, because ToString is called on each of them.
    /// </summary>
    public void ReportBoughtVirtualItem(string itemId, string category, string country)
    {
        try
        {
            Flurry.Instance.LogEvent("virtual_item", new Dictionary<string, string>()
                { 
                    {"item_id", itemId.ToString()}, 
					{"event", "bought"},
                    {"category", category.ToString()},
                    {"country", country.ToString()}
                });


        }
        finally
        {
        }
    }

    /// <summary>
    /// Same keys as the purchase variant, with event "clicked", so clicks and purchases of one item
    /// can be paired by item_id.
    /// </summary>
    public void ReportClickedVirtualItem(string itemId, string category, string country)
    {
        try
        {
            Flurry.Instance.LogEvent("virtual_item", new Dictionary<string, string>()
                { 
                    {"item_id", itemId.ToString()}, 
					{"event", "clicked"},
                    {"category", category.ToString()},
                    {"country", country.ToString()}
                });
        }
        finally
        {
        }
    }

    /// <summary>
    /// Logs the upgrade id with the level it reached. The upgrade id must not be null.
    /// </summary>
    public void ReportUpgrade(string upgradeId, int level)
    {
        try
        {
            Flurry.Instance.LogEvent("upgrade", new Dictionary<string, string>()
                { 
                    {"upgrade_id", upgradeId.ToString()}, 
                    {"level", level.ToString()}
                });


        }
        finally
        {
        }
    }

    public void ReportPlayerAttributes(string nick, float moneyTotal, float money, float gold, int level, int specialId, float xp, bool signedGps, bool music, bool sounds, bool vibrations)
    {
        try
        {
          
        }
        finally
        {
        }
    }

	/// <summary>
	/// The four tournament methods share the event name "tournament" and the keys tournament_id and
	/// season. They differ only in the "event" value: started, completed, medal or belt.
	/// </summary>
	public void ReportStartedTournament(int tournamentid, int season)
	{
		try
		{
			Flurry.Instance.LogEvent("tournament", new Dictionary<string, string>()
				{ 
				{"event", "started"},
				{"tournament_id", tournamentid.ToString()}, 
				{"season", season.ToString()}
			});
			
			
		}
		finally
		{
		}
	}

	public void ReportCompletedTournament(int tournamentid, int season)
	{
		try
		{
			Flurry.Instance.LogEvent("tournament", new Dictionary<string, string>()
				{ 
				{"event", "completed"},
				{"tournament_id", tournamentid.ToString()}, 
				{"season", season.ToString()}
			});
			
			
		}
		finally
		{
		}
	}

	public void ReportMedalTournament(int tournamentid, int season)
	{
		try
		{
			Flurry.Instance.LogEvent("tournament", new Dictionary<string, string>()
				{ 
				{"event", "medal"},
				{"tournament_id", tournamentid.ToString()}, 
				{"season", season.ToString()}
			});
			
			
		}
		finally
		{
		}
	}

	public void ReportBeltTournament(int tournamentid, int season)
	{
		try
		{
			Flurry.Instance.LogEvent("tournament", new Dictionary<string, string>()
				{ 
				{"event", "belt"},
				{"tournament_id", tournamentid.ToString()},
				{"season", season.ToString()}
			});
			
			
		}
		finally
		{
		}
	}

	/// <summary>
	/// The share, rate and pro popups each have their own event name, and the user's choice goes in
	/// "event". The share popup also logs "success", and the pro popup also logs "bought".
	/// </summary>
	public void ReportPopupShareAccept()
	{
		try
		{
			Flurry.Instance.LogEvent("popup_share", new Dictionary<string, string>()
				{ 
				{"event", "accept"}
			});
			
			
		}
		finally
		{
		}
	}

	public void ReportPopupShareReject()
	{
		try
		{
			Flurry.Instance.LogEvent("popup_share", new Dictionary<string, string>()
				{ 
				{"event", "reject"}
			});
			
			   
		}
		finally
		{
		}
	}

	public void ReportPopupShareSuccess()
	{
		try
		{
			Flurry.Instance.LogEvent("popup_share", new Dictionary<string, string>()
				{ 
				{"event", "success"}
			});
			
			
		}
		finally
		{
		}
	}


	/// <summary>
	/// Logs "fb_link" with the single event "open".
	/// </summary>
	public void ReportFbLink()
	{
		try
		{
			Flurry.Instance.LogEvent("fb_link", new Dictionary<string, string>()
				{ 
				{"event", "open"}
			});
			
			
		}
		finally
		{
		}
	}

	public void ReportPopupRateAccept()
	{
		try
		{
			Flurry.Instance.LogEvent("popup_rate", new Dictionary<string, string>()
				{ 
				{"event", "accept"}
			});
			
			
		}
		finally
		{
		}
	}


	public void ReportPopupRateReject()
	{
		try
		{
			Flurry.Instance.LogEvent("popup_rate", new Dictionary<string, string>()
				{ 
				{"event", "reject"}
			});
			
			
		}
		finally
		{
		}
	}

	public void ReportPopupProAccept()
	{
		try
		{
			Flurry.Instance.LogEvent("popup_pro", new Dictionary<string, string>()
				{ 
				{"event", "accept"}
			});
			
			
		}
		finally
		{
		}
	}

	public void ReportPopupProBought()
	{
		try
		{
			Flurry.Instance.LogEvent("popup_pro", new Dictionary<string, string>()
				{ 
				{"event", "bought"}
			});
			
			
		}
		finally
		{
		}
	}

	public void ReportPopupProReject()
	{
		try
		{
			Flurry.Instance.LogEvent("popup_pro", new Dictionary<string, string>()
				{ 
				{"event", "reject"}
			});
			
			
		}
		finally
		{
		}
	}

	public void Identify(string nick)
    {
        // Returns before the try block when the nick is empty or equals "nickname". Equals is
        // called on nick, so passing null throws instead of returning.
        if (nick.Equals(string.Empty) || nick.Equals("nickname"))
        {
            return;
        }

        try
        {
          
        }
        finally
        {
        }
	}

	/// <summary>
	/// Logs a ping measurement under "ping" as its only value.
	/// </summary>
	public void ReportPing(float ping)
	{
		try
		{
			// float.ToString uses the current culture, so the decimal separator follows the device
			// locale. For example, 12.5 may be sent as "12,5".
			Flurry.Instance.LogEvent("ping", new Dictionary<string, string>()
				{ 
				{"value", ping.ToString()}
			});
			
		}
		finally
		{
		}
	}

	/// <summary>
	/// Logs "giftiz" with an empty dictionary, so only the event name is recorded.
	/// </summary>
	public void ReportGiftiz()
	{
		try
		{
			Flurry.Instance.LogEvent("giftiz", new Dictionary<string, string>()
				{ 
			});
			
		}
		finally
		{

		}
	}

	/// <summary>
	/// Manually opened reward videos log under "reward_video", while automatically shown ones use
	/// the separate event name "reward_video_auto". Keeping the names separate lets the two sources
	/// be counted apart.
	/// </summary>
	public void ReportRewardVideoClicked()
	{
		try
		{
			Flurry.Instance.LogEvent("reward_video", new Dictionary<string, string>()
				{ 
				{"event", "clicked"}
			});

		}
		finally
		{
		}
	}

	public void ReportRewardVideoCompleted()
	{
		try
		{
			Flurry.Instance.LogEvent("reward_video", new Dictionary<string, string>()
				{ 
				{"event", "completed"}
			});

		}
		finally
		{
		}
	}

	/// <summary>
	/// The automatic video events cover three outcomes: showed, completed and fail. Comparing the
	/// counts gives how many shown videos finished or failed.
	/// </summary>
	public void ReportRewardVideoAutoShowed()
	{
		try
		{
			Flurry.Instance.LogEvent("reward_video_auto", new Dictionary<string, string>()
				{ 
				{"event", "showed"}
			});
			
		}
		finally
		{
		}
	}

	public void ReportRewardVideoAutoCompleted()
	{
		try
		{
			Flurry.Instance.LogEvent("reward_video_auto", new Dictionary<string, string>()
				{ 
				{"event", "completed"}
			});
			
		}
		finally
		{
		}
	}

	public void ReportRewardVideoAutoFail()
	{
		try
		{
			Flurry.Instance.LogEvent("reward_video_auto", new Dictionary<string, string>()
				{ 
				{"event", "fail"}
			});
			
		}
		finally
		{
		}
	}

	/// <summary>
	/// Both challenge methods log "challenge" with the challenge id, and the "event" value records
	/// whether it was completed or failed.
	/// </summary>
	public void ReportChallengeCompleted(int id)
	{
		try
		{
			Flurry.Instance.LogEvent("challenge", new Dictionary<string, string>()
				{ 
				{"event", "completed"},
				{"id", id.ToString()}
			});
			
		}
		finally
		{
		}
	}

	public void ReportChallengeFailed(int id)
	{
		try
		{
			Flurry.Instance.LogEvent("challenge", new Dictionary<string, string>()
				{ 
				{"event", "failed"},
				{"id", id.ToString()}
			});
			
		}
		finally
		{
		}
	}
}
