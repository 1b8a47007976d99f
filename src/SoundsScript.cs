/*
 * Plays the game's sound effects through a single AudioSource. Each Play method passes a clip and
 * a volume scale to PlayOneShot, so effects overlap instead of cutting each other off. The five
 * hit, kick and pain groups each hold several clips, and one clip is picked at random per call.
 * The other methods each play one fixed clip. The volume scale is intensity, which Start sets to
 * zero when the player's sound preference is off.
 */
using System;
using UnityEngine;

public class SoundsScript : MonoBehaviour {
		
	/// <summary>
	/// Every Play method goes through this source, so it must be assigned before any sound is
	/// played.
	/// </summary>
	public AudioSource audioSource;
	
	/// <summary>
	/// Each of these arrays needs at least one clip: Random.Range(0, 0) returns 0, and indexing an
	/// empty array throws.
	/// </summary>
	public AudioClip[] defenseHitSounds;
	public AudioClip[] incommingHitSounds;
	public AudioClip[] kickHitSounds;
	public AudioClip[] kickSounds;	
	public AudioClip[] painSounds;
	public AudioClip powerUpGreenSound;
	public AudioClip powerUpRedSound;
	public AudioClip wonSound;
	public AudioClip lostSound;
	//invisible effect
	public AudioClip invisibleInSound;
	public AudioClip invisibleOutSound;
	//armor effect
	public AudioClip armorSound;
	//powerball
	public AudioClip powerBallSound;
	//firearms
	public AudioClip firearmsSound;
	//size
	public AudioClip upSound;
	public AudioClip downSound;
	
	/// <summary>
	/// Volume scale passed with every clip: 1 by default and 0 when muted. Kick-hit and pain sounds
	/// use three times this value, which gives 3 normally and still 0 when muted.
	/// </summary>
	public float intensity = 1f;
		
	
	//constructor
	public SoundsScript():base() {
	}
	
    //Start
    private void Start() {
	    //mute by preferences
	    if (!PreferencesManager.PlayerDefinition.sound) {
	    	// The preference is read only once, so changing it later does not affect a running
	    	// instance. A sound played before Start still uses the default of 1.
	    	this.intensity = 0f;
	    }
    }

    //Update
    private void Update() {
    }
    
    //play DefenseHit
    public void PlayDefenseHitSound() {
        // The integer overload of Random.Range excludes its maximum, so with 4 clips the index is
        // 0 to 3.
        int randomInt = UnityEngine.Random.Range(0, defenseHitSounds.Length);
        audioSource.PlayOneShot(defenseHitSounds[randomInt], intensity);
    }

	//play IncommingHit
    public void PlayIncommingHitSound() {
        int randomInt = UnityEngine.Random.Range(0, incommingHitSounds.Length);
        audioSource.PlayOneShot(incommingHitSounds[randomInt], intensity);       
    }
    
	//play KickHit
    public void PlayKickHitSound() {
        int randomInt = UnityEngine.Random.Range(0, kickHitSounds.Length);
        //kick is stronger
        audioSource.PlayOneShot(kickHitSounds[randomInt], intensity*3);       
    }
    
	//play Pain
    public void PlayPainSound() {
        int randomInt = UnityEngine.Random.Range(0, painSounds.Length);
        audioSource.PlayOneShot(painSounds[randomInt], intensity*3);        
    }
         
    //play Kick
    public void PlayKickSound() {
        int randomInt = UnityEngine.Random.Range(0, kickSounds.Length);
        audioSource.PlayOneShot(kickSounds[randomInt], intensity);     
    }
    
    //play PowerUpGreen
    public void PlayPowerUpGreenSound() {
        // The singleplayer controller plays this clip when a power-up benefits the client's own
        // player, and the red clip when an effect works against that player.
        audioSource.PlayOneShot(powerUpGreenSound, intensity);      
    }
    
    //play PowerUpRed
    public void PlayPowerUpRedSound() {
        audioSource.PlayOneShot(powerUpRedSound, intensity);      
    }
    
    //play Won
    public void PlayWonSound() {
        audioSource.PlayOneShot(wonSound, intensity);       
    }

    //play Lost
    public void PlayLostSound() {
        audioSource.PlayOneShot(lostSound, intensity);       
    }
    
    //invisible
    public void PlayInvisibleInSound() {
        audioSource.PlayOneShot(invisibleInSound, intensity);       
    }
    public void PlayInvisibleOutSound() {
        audioSource.PlayOneShot(invisibleOutSound, intensity);       
    }
    
    //armor
    public void PlayArmorSound() {
        audioSource.PlayOneShot(armorSound, intensity);       
   }
        
    //powerball
    public void PlayPowerBallSound() {
        audioSource.PlayOneShot(powerBallSound, intensity);       
   }
        
    //firearms
    public void PlayFireArmsSound() {
        audioSource.PlayOneShot(firearmsSound, intensity);       
   }
        
    //size
    public void PlayUpSound() {
        audioSource.PlayOneShot(upSound, intensity);       
   }
    
    public void PlayDownSound() {
        audioSource.PlayOneShot(downSound, intensity);       
   }    
}
