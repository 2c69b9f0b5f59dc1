using UnityEngine;

/// <summary>
/// Spins the object about y by 0.5 degrees per frame, so the speed follows the frame rate.
/// </summary>
public class sushirot : MonoBehaviour {

    public GameObject sushi;

    float roty;

    // Use this for initialization
    void Start()
    {
        roty = 0;
    }

    // Update is called once per frame
    void Update()
    {
        sushi.transform.localEulerAngles = new Vector3(0, roty, 0);
        roty += 0.5f;
    }
}
