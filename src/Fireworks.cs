/*
 * Start spawns the splash at this object's position with the prefab's own rotation, plus the
 * explosion and splash-explosion effects 3 units above it.
 */
using UnityEngine;

public class Fireworks : MonoBehaviour
{
    public GameObject splash;
    public GameObject explosion;
    public GameObject splashExplosion;

    void Start()
    {
        Instantiate(splash, this.transform.position, splash.transform.rotation);
        Instantiate(explosion, this.transform.position + new Vector3(0f, 3f, 0f), Quaternion.identity);
        Instantiate(splashExplosion, this.transform.position + new Vector3(0f, 3f, 0f), Quaternion.identity);
    }

    void Update()
    {

    }
}
