using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// When the player reaches the door trigger, plays the opening animation and door sound, then after
/// two seconds shows the mission complete screen through GameManager.
/// </summary>
public class GoalDoorInteraction : MonoBehaviour
{
    [SerializeField] private Animator doorAnim;
    public GameManager gm;
    
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player"){
            doorAnim.SetBool("isOpening", true);
            StartCoroutine(GameComplete());
            gm.DoorOpen();
        }
    }
    IEnumerator GameComplete(){
        yield return new WaitForSeconds(2f);
        gm.MissionCompleteScreen();
    }
}
