/*
 * Builds the level's four walls as BoxCollider2D components on this object in Awake, tags them
 * Obstacle and exposes them through read-only properties. CameraScript and CarScript find this
 * object by the name Boundaries.
 */
using UnityEngine;

public class BoundaryScript : MonoBehaviour {

	private BoxCollider2D topWall;
	private BoxCollider2D bottomWall;
	private BoxCollider2D leftWall;
	private BoxCollider2D rightWall;

	/// <summary>
	/// levelSize is the full interior size. Each wall is as thick as the interior and centred one
	/// full size from the middle, so 12 by 9 encloses x -6..6 and y -4.5..4.5. For example, the top
	/// wall spans y 4.5..13.5.
	/// </summary>
	public Vector2 levelSize = new Vector2(12f, 9f);
    public Vector2 levelOffset = new Vector2(0f, 0f);

    void Start () {

	}
	
	void Awake () {
		// Built in Awake, so the walls exist before the other scripts run Start. Later changes to
		// levelSize do not move them.
		topWall = gameObject.AddComponent<BoxCollider2D>();
		bottomWall =  gameObject.AddComponent<BoxCollider2D>();
		leftWall =  gameObject.AddComponent<BoxCollider2D>();
		rightWall =  gameObject.AddComponent<BoxCollider2D>();

        topWall.offset = new Vector2(levelOffset.x, levelSize.y + levelOffset.y);
        topWall.size = new Vector2(2f * levelSize.x, levelSize.y);
		topWall.tag = "Obstacle";
		
		bottomWall.offset = new Vector2(levelOffset.x, -levelSize.y + levelOffset.y);
		bottomWall.size = new Vector2(2f * levelSize.x, levelSize.y);
		bottomWall.tag = "Obstacle";

		leftWall.offset = new Vector2(levelOffset.x - levelSize.x, levelOffset.y);
		leftWall.size = new Vector2(levelSize.x, levelSize.y * 2f);
		leftWall.tag = "Obstacle";

		rightWall.offset = new Vector2(levelOffset.x + levelSize.x, levelOffset.y);
		rightWall.size = new Vector2(levelSize.x, levelSize.y * 2f);
		rightWall.tag = "Obstacle";
	}

    void Update () {

	}

	public BoxCollider2D TopWall {
		get {
			return topWall;
		}
				
	}

	public BoxCollider2D BottomWall {
		get {
			return bottomWall;
		}
				
	}

	public BoxCollider2D LeftWall {
		get {
			return leftWall;
		}
				
	}

	public BoxCollider2D RightWall {
		get {
			return rightWall;
		}
				
	}

}
