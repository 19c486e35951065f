/*
 * Reacts when the player enters the boss's trigger by playing the player's attack animation and
 * attack sound and revealing the goal door. One second later it clears the attack flag and
 * destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossDefeat : MonoBehaviour
{
    [SerializeField] private Animator playerAnim;
    public GameObject doorGoal;
    public GameManager gm;

    private bool opensDoor;

    void Start()
    {
        // The door stays hidden until the player reaches this trigger.
        doorGoal.SetActive(false);
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player"){
            playerAnim.SetBool("isAttacking", true);
            StartCoroutine(IsDefeated());
            gm.PlayerAttack();
            opensDoor = true;
        } if (opensDoor){
            doorGoal.SetActive(true);
        }
    }
    IEnumerator IsDefeated(){
        yield return new WaitForSeconds(1f);
        playerAnim.SetBool("isAttacking", false);
        Destroy(this.gameObject);
    }
}
