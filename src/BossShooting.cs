/*
 * Fires bullets from one spawn point at most once every waitForSeconds seconds and plays the
 * firing sound with each shot. Every frame starts a coroutine that checks the timer after a
 * one-second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossShooting : MonoBehaviour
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
        StartCoroutine(ShootDelay());
    }
    IEnumerator ShootDelay(){
        yield return new WaitForSeconds(1f);
        if (Time.time > waitTime){
            waitTime = Time.time + waitForSeconds;
            Instantiate(bullet, bulletSpawn.position, bulletSpawn.rotation);
            gm.BulletFire();
        }
    }
}
