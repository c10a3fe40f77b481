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
            // The step follows deltaTime: about 49 × 0.36 ≈ 17.6 a second, so 0.29 a frame at 60 fps.
            gameObject.GetComponent<Light>().intensity -= Time.deltaTime * Sqr * 0.36f;
            if (gameObject.GetComponent<Light>().intensity <= 0)
            {
                // The light's whole object goes away once it has faded out.
                Destroy(gameObject);
            }
        }
	}
}
