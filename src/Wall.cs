using UnityEngine;

public class wall : MonoBehaviour
{
    public wall() {
    }

    // Use this for initialization
    void Start () {

        // Throws if the object has no Renderer.
        GetComponent<Renderer>().receiveShadows = true;
    }

    // Update is called once per frame
    void Update () {

    }
}
