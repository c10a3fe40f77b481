using UnityEngine;

public class lightScriptLong : MonoBehaviour {

    bool Impact;
    public float Sqr;
    // Use this for initialization
    void Start () {
        Impact = true;
        gameObject.GetComponent<Light>().intensity = 5;
        // Square of the intensity with its sign kept: 5 gives 25.
        Sqr = gameObject.GetComponent<Light>().intensity * gameObject.GetComponent<Light>().intensity * (gameObject.GetComponent<Light>().intensity < 0 ? -1 : 1);
    }
	
	// Update is called once per frame
	void Update () {
        if (Impact)
        {
            // About 25 × 0.18 = 4.5 a second (0.075 a frame at 60 fps), so this light lasts longer
            // than lightScript.
            gameObject.GetComponent<Light>().intensity -= Time.deltaTime * Sqr * 0.18f;
            if (gameObject.GetComponent<Light>().intensity <= 0)
            {
                Destroy(gameObject);
            }
        }
	}
}
