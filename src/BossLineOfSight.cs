/*
 * Acts as the boss's sight box: when the player enters it, the box is hidden and disabled, both
 * bullet spawners turn on and the parent BossMovement switches to its attack animation. Five
 * seconds later the box and spawners return to their starting state and the boss switches back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossLineOfSight : MonoBehaviour
{
    private BossMovement bossMove;
    public GameObject bulletSpawn1;
    public GameObject bulletSpawn2;
    private BoxCollider collider;
    private MeshRenderer mesh;
    
    void Start()
    {
        collider = gameObject.GetComponent<BoxCollider>();
        mesh = gameObject.GetComponent<MeshRenderer>();
        bossMove = GetComponentInParent<BossMovement>();
        bulletSpawn1.SetActive(false);
        bulletSpawn2.SetActive(false);
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player"){
            collider.enabled = false;
            mesh.enabled = false;
            bulletSpawn1.SetActive(true);
            bulletSpawn2.SetActive(true);
            bossMove.isAttacking = true;
            bossMove.BossAttack();
            StartCoroutine(ContinuingSearch());
        }
    }
    IEnumerator ContinuingSearch(){
        yield return new WaitForSeconds(5f);
        collider.enabled = true;
        mesh.enabled = true;
        bulletSpawn1.SetActive(false);
        bulletSpawn2.SetActive(false);
        bossMove.isAttacking = false;
        bossMove.BossNotAttack();
    }
}
