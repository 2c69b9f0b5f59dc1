/*
 * Removes an obstacle once it is 100 units behind the main camera on z; a hit from a Beam-tagged
 * trigger plays its sound and hides it.
 */
using UnityEngine;

public class ObsObjDelete : MonoBehaviour
{
    public GameObject obsObj;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.z < Camera.main.transform.position.z - 100)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Beam")
        {
            GetComponent<AudioSource>().Play();
            // Shrinking it and disabling its collider, rather than destroying it, keeps the
            // AudioSource alive; Update removes the object later.
            transform.localScale = new Vector3(0f, 0f, 0f);
            GetComponent<CapsuleCollider>().enabled = false;
        }
    }
}
