/*
 * Each time the clock passes waitTime, spawns a bullet at the spawn's position and rotation, plays
 * the firing sound and moves waitTime waitForSeconds further ahead.
 */
using UnityEngine;

public class EnemyShooting : MonoBehaviour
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
