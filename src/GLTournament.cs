/*
 * Describes one tournament: id, name, player and match counts, and the win thresholds for
 * completion, medal and title. It also holds a minimum level, unlock and availability flags, a
 * difficulty and a list of rule values. GetRulesString turns the rules into one display line
 * through RuleToStr. The constructor leaves difficulty, description, unlocked and available at
 * their defaults: AMATEUR, null, false and false.
 */
using UnityEngine;
using System.Collections;

public class GLTournament
{
	public enum TournamentRule
	{
		NO_SKILLS,
		NO_EQUIPMENTS,
		NO_SPECIALS,
		NO_PUWER_UPS,
		NO_KICKS,
		NO_PUWER_UPS_SPECIAL
	}

	public enum TournamentDifficulty
	{
		AMATEUR,
		SEMIPRO,
		PROFESSIONAL,
		CHAMPION
	}

	private int tournamentId;
	private string name;
	private int players;
	private int matches;
	private int winsToComplete;
	private int winsToGetTitle;
	private int winsToGetMedal;

	private bool unlocked;
	private bool available;

	private int minLvl;

	private string description;

	private TournamentDifficulty difficulty;
	
	private ArrayList rules = new ArrayList();

	/// <summary>
	/// winsToGetMedal comes before winsToGetTitle in the parameter list. The params rules are
	/// copied into the list, and passing none leaves it empty.
	/// </summary>
	public GLTournament(int tournamentId, string name, int players, int matches, int winsToComplete, int winsToGetMedal, int winsToGetTitle, int minLvl, params TournamentRule[] rules)
	{
		this.tournamentId = tournamentId;
		this.name = name;
		this.players = players;
		this.matches = matches;
		this.winsToComplete = winsToComplete;
		this.WinsToGetTitle = winsToGetTitle;
		this.winsToGetMedal = winsToGetMedal;
		this.minLvl = minLvl;
		foreach(TournamentRule tr in rules)
		{
			this.rules.Add(tr);
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}
	public int Players
	{
		get
		{
			return players;
		}
		set
		{
			players = value;
		}
	}
	public int Matches
	{
		get
		{
			return matches;
		}
		set
		{
			matches = value;
		}
	}
	public int WinsToComplete
	{
		get
		{
			return winsToComplete;
		}
		set
		{
			winsToComplete = value;
		}
	}
	public int WinsToGetTitle
	{
		get
		{
			return winsToGetTitle;
		}
		set
		{
			winsToGetTitle = value;
		}
	}

	public TournamentDifficulty Difficulty
	{
		get
		{
			return difficulty;
		}
		set
		{
			difficulty = value;
		}
	}

	public int TournamentId
	{
		get
		{
			return tournamentId;
		}
		set
		{
			tournamentId = value;
		}
	}

	public bool Unlocked
	{
		get
		{
			return unlocked;
		}
		set
		{
			unlocked = value;
		}
	}

	public bool Available
	{
		get
		{
			return available;
		}
		set
		{
			available = value;
		}
	}

	/// <summary>
	/// The getter returns the live list and the setter replaces it, so either way changes what
	/// GetRulesString prints.
	/// </summary>
	public ArrayList Rules
	{
		get
		{
			return rules;
		}
		set
		{
			rules = value;
		}
	}

	private string RuleToStr(TournamentRule r)
	{
		string ret = string.Empty;

		// Rules with no case here, such as NO_KICKS, give an empty string and add only spacing to
		// the display line.
		switch(r)
		{
		case TournamentRule.NO_SKILLS:
			ret = "no skills";
			break;
		case TournamentRule.NO_EQUIPMENTS:
			ret = "no assets";
			break;
		case TournamentRule.NO_SPECIALS:
			ret = "no specials";
			break;
		case TournamentRule.NO_PUWER_UPS:
			ret = "no power-ups";
			break;
		}

		return ret;
	}

	public string GetRulesString()
	{
		// Starts with one space and adds each rule's text plus three spaces. NO_SKILLS and
		// NO_SPECIALS give " no skills   no specials   ", and an empty list gives " -".
		string str = " ";
		foreach (TournamentRule r in rules)
		{
			str = str + RuleToStr(r) + "   ";
		}

		if (rules.Count == 0)
		{
			str = " -";
		}

		return str;
	}

	public int WinsToGetMedal
	{
		get
		{
			return winsToGetMedal;
		}
		set
		{
			winsToGetMedal = value;
		}
	}

	public string Description
	{
		get
		{
			return description;
		}
		set
		{
			description = value;
		}
	}

	public int MinLvl
	{
		get
		{
			return minLvl;
		}
		set
		{
			minLvl = value;
		}
	}
}
