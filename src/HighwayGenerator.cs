/*
 * Keeps two road segments leapfrogging ahead of the player: each time the player passes border, a
 * segment behind it moves 2000 units further on.
 */
using UnityEngine;

public class HighwayGenerator : MonoBehaviour {

    public GameObject highway1;
    public GameObject highway2;
    public GameObject player;

    int border = 1000;

    // Update is called once per frame
    void Update () {
        if (player.transform.position.z > border)
        {
            CreateMap();
        }
    }

    void CreateMap()
    {
        // Example: with border 1000 and highway1 behind it, border becomes 3000 and highway1 moves
        // there; if neither segment is behind, the check repeats next frame.
        if (highway1.transform.position.z < border)
        {
            border += 2000;

            Vector3 map1Pos = new Vector3(0f, 0f, border);
            highway1.transform.position = map1Pos;
        }
        else if (highway2.transform.position.z < border)
        {
            border += 2000;

            Vector3 map2Pos = new Vector3(0f, 0f, border);
            highway2.transform.position = map2Pos;
        }
    }
}
