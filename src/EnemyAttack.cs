/*
 * While the player is inside this trigger, the enemy plays its shooting animation and its bullet
 * spawner is active; both stop when the player leaves, and the spawner starts inactive.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
    private Animator enemyAnim;
    public GameObject bulletSpawn;

    void Start()
    {
        enemyAnim = GetComponentInParent<Animator>();
        bulletSpawn.SetActive(false);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player"){
            enemyAnim.SetBool("isShooting", true);
            bulletSpawn.SetActive(true);
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player"){
            enemyAnim.SetBool("isShooting", false);
            bulletSpawn.SetActive(false);
        }
    }
}
