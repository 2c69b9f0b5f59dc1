/*
 * Moves the yunomi object back and forth along local x between about -5 and 5 at 7 units per
 * second, keeping its starting y and z; posx starts at 0 and direction flips once a bound is
 * reached or passed.
 */
using UnityEngine;

public class YunomiMove : MonoBehaviour
{
    public GameObject yunomi;

    float posx;
    float posy;
    float posz;
    int direction;

    void Start()
    {
        posy = yunomi.transform.localPosition.y;
        posz = yunomi.transform.localPosition.z;
        direction = 1;
    }

    void Update()
    {
        if (direction == 1)
        {
            posx += 7 * Time.deltaTime;
        }
        if (direction == -1)
        {
            posx -= 7 * Time.deltaTime;
        }
        if (posx >= 5)
        {
            direction = -1;
        }
        if (posx <= -5)
        {
            direction = 1;
        }
        yunomi.transform.localPosition = new Vector3(posx, posy, posz);
    }
}
