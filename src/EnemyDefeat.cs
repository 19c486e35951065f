using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Touching a guard defeats it; the goal door opens once the count of guards left reaches zero.
/// </summary>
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
        // Every guard with this script hides the door at Start, so it stays hidden until one of
        // them shows it.
        doorGoal.SetActive(false);
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player"){
            playerAnim.SetBool("isAttacking", true);
            // numberOfEnemies is a field on each guard's own EnemyMovement, so guards only share a
            // count if each has the same value set.
            enemyMove.numberOfEnemies--;
            StartCoroutine(IsDefeated());
            gm.PlayerAttack();
            // The count is checked after being decreased: with 1 left, this defeat brings it to 0
            // and opens the door.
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
