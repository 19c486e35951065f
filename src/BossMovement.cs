/*
 * Drives the boss's idle and turning animation through four chained coroutines. Each one waits one
 * or two seconds, sets Animator flags and starts the next, so the boss turns, waits facing the
 * other way, turns back and repeats. BossAttack and BossNotAttack switch the attack animation, and
 * isAttacking serves as a guard that each call flips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossMovement : MonoBehaviour
{
    private Animator bossAnim;
    public bool isAttacking;
    public Transform targetObject;

    void Start()
    {
        bossAnim = GetComponent<Animator>();
        isAttacking = false;
        // One cycle starts here; BossFirstIdle starts the next, so the cycle repeats itself.
        StartCoroutine(BossRotating());
    }
    IEnumerator BossFirstIdle(){
        yield return new WaitForSeconds(2f);
        bossAnim.SetBool("isRotatingAgain", false);
        StartCoroutine(BossRotating());
    }
    IEnumerator BossRotating(){
        yield return new WaitForSeconds(1f);
        bossAnim.SetBool("isRotating", true);
        StartCoroutine(BossSecondIdle());
    }
    IEnumerator BossSecondIdle(){
        yield return new WaitForSeconds(2f);
        bossAnim.SetBool("isRotating", false);
        bossAnim.SetBool("isFacingOpposite", true);
        StartCoroutine(BossRotatingAgain());
    }
    IEnumerator BossRotatingAgain(){
        yield return new WaitForSeconds(1f);
        bossAnim.SetBool("isRotatingAgain", true);
        bossAnim.SetBool("isFacingOpposite", false);
        StartCoroutine(BossFirstIdle());
    }
    /// <summary>
    /// Acts only when isAttacking is true and then clears it, so a second call with no
    /// BossNotAttack in between does nothing.
    /// </summary>
    public void BossAttack(){
        if (isAttacking) {
            bossAnim.SetBool("isAttacking", true);
            isAttacking = false;
        }
    }
    public void BossNotAttack(){
        if (!isAttacking) {
            bossAnim.SetBool("isAttacking", false);
            isAttacking = true;
        }
    }
}
