/*
 * Holds icon textures set in the Unity inspector and exposes the last started instance through a
 * static property, so other scripts reach the icons without a reference of their own.
 */
using UnityEngine;

/// <summary>
/// Inspector-set icons shared by the menu screens and windows.
/// </summary>
public class Images : MonoBehaviour
{
	public Texture2D i_attack;
	public Texture2D i_cart;
	public Texture2D i_challenges;
	public Texture2D i_challenges_white;
	public Texture2D i_completed_challenges;
	public Texture2D i_defense;
	public Texture2D i_fighter_black;
	public Texture2D i_fighter_white;
	public Texture2D i_good;
	public Texture2D i_health;
	public Texture2D i_history;
	public Texture2D i_looses_color;
	public Texture2D i_money;
	public Texture2D i_movie_equipment;
	public Texture2D i_movie_recover;
	public Texture2D i_prog_belt_t;
	public Texture2D i_prog_medal_t;
	public Texture2D i_progress_boundary;
	public Texture2D i_rect;
	public Texture2D i_warning;
	public Texture2D i_wins_color;

	private static Images instance = null;

	void Start()
	{
		// Instance is null until this Start runs, so a script reading it in its own Awake gets
		// null.
		instance = this;
	}

	public static Images Instance
	{
		get { return instance; }
	}
}
