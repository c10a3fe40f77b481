using UnityEngine;

/// <summary>
/// Speeds are degrees per second; multiplying by deltaTime keeps the spin rate the same at any
/// frame rate.
/// </summary>
public class KunaiRotation : MonoBehaviour
{
    public float xSpeed;
    public float ySpeed;
    public float zSpeed;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(xSpeed * Time.deltaTime, ySpeed * Time.deltaTime, zSpeed * Time.deltaTime);
	}
}
