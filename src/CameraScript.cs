/*
 * Follows the player with an orthographic camera and keeps the view inside the boundary interior
 * read once from Boundaries. It re-targets every 0.2 seconds and glides between targets. It also
 * offers a short vertical shake.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

    GLPlayer player;

    float height;
    float width;
    float ratio;

    float boundariesHeight;
    float boundariesWidth;

    private Camera cam;

    private float delta = 0f;
    private Vector3 startPos;
    private Vector3 endPos;
    private float maxDelta;

    void Start () {
        cam = GetComponent<Camera>();
        height = cam.orthographicSize;
        ratio = (float)Screen.width / Screen.height;
        // height and width are half-extents of the view: orthographicSize 5 on 16:9 gives a width
        // of about 8.89.
        width = height * ratio;

        BoundaryScript bs = GameObject.Find("Boundaries").GetComponent<BoundaryScript>();
        boundariesHeight = bs.levelSize.y;
        boundariesWidth = bs.levelSize.x;

        startPos = new Vector3(cam.transform.position.x, cam.transform.position.y, cam.transform.position.z);
        endPos = startPos;
	}
	
    void Update() {

        delta += Time.deltaTime;

        if(GameController.Instance == null || GameController.Instance.Player == null)
            return;

        if (delta > .2f)
        {
            float x = GameController.Instance.Player.Position.x;
            // With interior width 12 and half-width 4, x is limited to -2..2. If the view is wider
            // than the interior, Max runs last and pins x to -boundariesWidth/2 + width.
            x = Mathf.Min(boundariesWidth / 2f - width, x);
            x = Mathf.Max(-boundariesWidth / 2f + width, x);

            float y = GameController.Instance.Player.Position.y;
            y = Mathf.Min(boundariesHeight / 2f - height, y);
            y = Mathf.Max(-boundariesHeight / 2f + height, y);


            // Each glide starts from the previous target and lasts as long as the interval just
            // ended. Before the first re-target maxDelta is 0, so Lerp clamps the infinite
            // progress to 1 and the camera stays put.
            startPos = endPos;
            endPos = new Vector3(x, y, cam.transform.position.z);
            maxDelta = delta;
            delta = 0f;
        }

        // progress grows from 0 toward about 1 during each interval, and the Lerp overwrites the
        // position every frame.
        float progress = delta / maxDelta;
        cam.transform.position = Vector3.Lerp(startPos, endPos, progress);
    }

  
    float shakeAmt = 0f; //the amount to shake this frame.
    Vector3 originalCameraPosition = Vector3.zero;
    public void MakeCameraShake(float amount)
    {
        shakeAmt = amount * 0.0025f;
        // A second call before the stop adds another repeat; the first StopShaking cancels all of
        // them.
        InvokeRepeating("CameraShake", 0, .01f);
        Invoke("StopShaking", 0.15f);

    }
    private void CameraShake()
    {
        if (shakeAmt > 0)
        {
            float quakeAmt = Random.value * shakeAmt * 2 - shakeAmt;
            Vector3 position = gameObject.transform.position;
            position.y += quakeAmt;
            gameObject.transform.position = new Vector3(position.x , position.y, -10);
        }
    }
    private void StopShaking()
    {
        CancelInvoke("CameraShake");
    }
}
