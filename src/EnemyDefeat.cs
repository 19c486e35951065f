/*
 * When the player enters this trigger, plays the attack animation and sound, lowers every guard's
 * count of remaining enemies and removes this object after one second. The goal door appears once
 * this guard's count reaches zero and stays hidden until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyDefeat : MonoBehaviour
{
    [SerializeField] private Animator playerAnim;
    public GameObject doorGoal;
    public GameManager gm;
    private EnemyMovement enemyMove;

    private bool opensDoor;

    void Start()
    {
        enemyMove = GetComponentInParent<EnemyMovement>();
        doorGoal.SetActive(false);
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player"){
            playerAnim.SetBool("isAttacking", true);
            // Each guard's EnemyMovement holds the count of guards left, so a defeat lowers it on
            // every guard and all of them keep the same count.
            foreach (EnemyMovement guard in FindObjectsOfType<EnemyMovement>()){
                guard.numberOfEnemies--;
            }
            StartCoroutine(IsDefeated());
            gm.PlayerAttack();
            // Example: with numberOfEnemies set to 2 on each guard, the first defeat leaves 1 and
            // only prints a message; the second leaves 0 and shows the door.
            if (enemyMove.numberOfEnemies > 0){
                print("The Enemies are still here!");
            } else if (enemyMove.numberOfEnemies == 0){
                    opensDoor = true;
                    print("Yeah! Got one!");
            }
            if (opensDoor){
                doorGoal.SetActive(true);
            }
        }
    }
    IEnumerator IsDefeated(){
        yield return new WaitForSeconds(1f);
        playerAnim.SetBool("isAttacking", false);
        Destroy(this.gameObject);
    }
}
