using UnityEngine;

public class ThunderScript : MonoBehaviour {


    public static float INTENSITY = 1.1f;

    public Light light;
    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
        float rnd = Random.Range(0f, 5f);
        // Only schedules a flash while the light is dark and none is pending. The roll succeeds
        // when rnd is below 0.05 out of 5, about one frame in a hundred.
        if(light.intensity == 0 && rnd < 0.05f && !IsInvoking("LightOn")) {

            Invoke("LightOn", Random.Range(0.3f, 20f));
        }
    }
    
    void LightOff() {
        light.intensity = 0f;
    }
    
    void LightOn() {
        light.intensity = Random.Range(0.2f, INTENSITY);
        // Every flash schedules its own switch-off, so the light returns to zero within 0.3
        // seconds.
        Invoke("LightOff", Random.Range(0.01f, 0.3f));
    }
}
