using UnityEngine;

public class lightScript : MonoBehaviour {

    bool Impact;
    public float Sqr;
    // Use this for initialization
    void Start () {
        Impact = true;
        gameObject.GetComponent<Light>().intensity = 7;
        // Square of the intensity with its sign kept: 7 gives 49.
        Sqr = gameObject.GetComponent<Light>().intensity * gameObject.GetComponent<Light>().intensity * (gameObject.GetComponent<Light>().intensity < 0 ? -1 : 1);
    }
	
	// Update is called once per frame
	void Update () {
        if (Impact)
        {
            // The step is divided by deltaTime, so at 60 fps each frame removes about 49 × 0.0001
            // × 60 ≈ 0.29.
            gameObject.GetComponent<Light>().intensity -= 1 / Time.deltaTime * Sqr * 0.0001f;
            if (gameObject.GetComponent<Light>().intensity <= 0)
            {
                // The light's whole object goes away once it has faded out.
                Destroy(gameObject);
            }
        }
	}
}
