using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While an Enemy-tagged object is inside this trigger, the referenced enemy's isVisible is false.
/// On exit it is set true again, this collider is toggled, and the collider is enabled again two
/// seconds later.
/// </summary>
public class WaypointScript : MonoBehaviour
{
    public GameObject enemy;
    Collider col;

    void Start()
    {
        col = GetComponent<Collider>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy"){
            enemy.GetComponent<EnemyMovement>().isVisible = false;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Enemy"){
            enemy.GetComponent<EnemyMovement>().isVisible = true;
            col.enabled = !col.enabled;
            Debug.Log("Collider.enabled = " + col.enabled);
            StartCoroutine(WaypointActivated());
        }
    }
    IEnumerator WaypointActivated(){
        yield return new WaitForSeconds(2f);
        col.enabled = true;
    }
}
