/*
 * Forwards entries and exits of colliders named "Body" to GameController as teleport use and end,
 * identifying the player by the rigidbody tag parsed as an int. Triggers are ignored until
 * Initialize has registered this position and stored the returned id.
 */
using UnityEngine;

public class TeleportScript : MonoBehaviour
{
    
    private int id;
    private bool initialized = false;

    private void Initialize()
    {
        id = GameController.Instance.AddTeleport(new Vector2(gameObject.transform.position.x, gameObject.transform.position.y));
        initialized = true;
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if(!initialized) return;
        if(!c.name.Equals("Body")) return;

        Rigidbody2D rigidbody = c.GetComponent<Rigidbody2D>();

        int playerId = System.Convert.ToInt32(rigidbody.tag);

        GameController.Instance.UseTeleport(id, playerId);
                            
    }

    void OnTriggerExit2D(Collider2D c)
    {
        if(!initialized) return;
        if(!c.name.Equals("Body")) return;

        Rigidbody2D rigidbody = c.GetComponent<Rigidbody2D>();

        int playerId = System.Convert.ToInt32(rigidbody.tag);

        GameController.Instance.EndTeleport(id, playerId);
                   
    }
        
}
