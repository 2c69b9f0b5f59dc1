/*
 * Lowers the knife in local space at 80 units per second, since i stays 0, keeping the local x and
 * z read in Start.
 */
using UnityEngine;

public class KnifeMove : MonoBehaviour {

    public GameObject knife;
    private float posx, posy, posz;
    int i;

    private float timer = 0.0f;

    // Use this for initialization
    void Start () {
        posx = knife.transform.localPosition.x;
        posy = knife.transform.localPosition.y;
        posz = knife.transform.localPosition.z;

        i = 0;
        timer = 0;
    }

    // Update is called once per frame
    void Update () {

        // A step can go below 0 for one frame; the next frame clamps y to 0 and it stays there.
        if (posy <= 0f)
        {
            posy = 0f;
        }
        else
        {
            posy -= (80 + i * 0.1f) * Time.deltaTime;
        }

        knife.transform.localPosition = new Vector3(posx, posy, posz);

    }
}
