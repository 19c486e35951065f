/*
 * When the player enters this sight box, alerts the parent guard, plays the alert sound, turns on
 * the enemy attack object and hides and disables the box. After 13 seconds the box returns and the
 * attack object is switched off again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyLineOfSight : MonoBehaviour
{
    public GameManager gm;
    public GameObject enemyAttack;
    private EnemyMovement enemyMove;
    private BoxCollider collider;
    private MeshRenderer mesh;
    
    void Start()
    {
        enemyMove = GetComponentInParent<EnemyMovement>();
        collider = gameObject.GetComponent<BoxCollider>();
        mesh = gameObject.GetComponent<MeshRenderer>();
        enemyAttack.SetActive(false);
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player"){
            enemyMove.SeesPlayer();
            // With the box disabled, no repeat alerts fire during those 13 seconds.
            collider.enabled = false;
            mesh.enabled = false;
            enemyAttack.SetActive(true);
            gm.EnemyAlert();
            StartCoroutine(ContinuingSearch());
        }
    }
    
    IEnumerator ContinuingSearch(){
        yield return new WaitForSeconds(13f);
        collider.enabled = true;
        mesh.enabled = true;
        enemyAttack.SetActive(false);
    }
}
