/*
 * Each frame, once waitForSeconds seconds have passed since Start or the last shot, spawns a
 * bullet at the spawn point and plays the firing sound.
 */
using UnityEngine;

public class BossShooting2 : MonoBehaviour
{
    public GameManager gm;
    public Transform bulletSpawn;
    public GameObject bullet;
    public float waitForSeconds = 2f;
    private float waitTime;

    void Start()
    {
        waitTime = Time.time + waitForSeconds;
    }
    void Update()
    {
        if (Time.time > waitTime){
            waitTime = Time.time + waitForSeconds;
            Instantiate(bullet, bulletSpawn.position, bulletSpawn.rotation);
            gm.BulletFire();
        }
    }
}
