/*
 * Opens menu screens by loading a GameObject prefab of the given name from Resources and
 * instantiating it. The tournament screen falls back to the profile screen when the player has no
 * nick.
 */
using UnityEngine;
using System;

public class MenuNavigator : MonoBehaviour {

    void Start()
    {
       
    }

    public void setMainMenuScreen()
    {   
        InstantiateScreen ("MainMenuCanvas");
    }

    public void setTrainingScreen()
    {
        InstantiateScreen ("TrainingCanvas");
    }

    public void setProfileScreen()
    {
        InstantiateScreen("ProfileCanvas");
    }

    public void setTournamentScreen()
    {
        String nick = PreferencesManager.PlayerDefinition.nick;
        Debug.Log(nick);
        Debug.Log("Tomas");
        // Only null redirects; an empty nick still opens the tournament screen.
        if (nick == null)
        {
            InstantiateScreen("ProfileCanvas");
        }
        else
        {
            InstantiateScreen("TournamentCanvas");
        }

    }

    private void InstantiateScreen(String screenName)
    {
        // Each call adds a new instance of the prefab to the scene.
        Instantiate(Resources.Load(screenName, typeof(GameObject)));
    }
}
