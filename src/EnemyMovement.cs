/*
 * Moves a guard along a NavMesh. Each frame Update chooses chasing, patrolling or idling from
 * isVisible, isAudible and isClose, passes the destination to the agent and sets the isMoving
 * animation flag from the agent's predicted step. SeesPlayer runs a one-second alert and then five
 * seconds of chasing at double animation speed, and touching a waypoint clears isVisible for one
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]

public class EnemyMovement : MonoBehaviour
{
    public GameManager gm;
    private NavMeshAgent enemyNav;
    private Vector2 velocity = Vector2.zero;
    private Vector3 destination;
    private Vector3 worldDeltaPosition;
    private Vector2 groundDeltaPosition;
    private Animator enemyAnim;
    public bool isVisible;
    public bool isAudible;
    public bool isClose;

    public Transform targetObject;
    
    private int nextIndex;
    public GameObject[] waypoints;
    public int numberOfEnemies;

    void Start()
    {
        enemyAnim = GetComponent<Animator>();
        enemyNav = GetComponent<NavMeshAgent>();
        // With updatePosition off, the agent only simulates its position; OnAnimatorMove copies
        // nextPosition onto the transform.
        enemyNav.updatePosition = false;
        // Passing Vector3.zero makes NextWaypoint start at the first waypoint.
        destination = NextWaypoint(Vector3.zero);
        isVisible = true;
    }
    void Update()
    {
        if (isVisible && isClose){
            seekFunction();
        } else if (isVisible && !isClose){
            patrolFunction();
        } else if (!isVisible && !isAudible){
            IdleFunction();
        } else if (!isVisible && isAudible){
            patrolFunction();
        }
        enemyNav.SetDestination(destination);

        worldDeltaPosition = enemyNav.nextPosition - transform.position;
        groundDeltaPosition.x = Vector3.Dot(transform.right, worldDeltaPosition);
        groundDeltaPosition.y = Vector3.Dot(transform.forward, worldDeltaPosition);
        // Projects the agent's next step onto the guard's right and forward axes and divides by
        // the frame time; a near-zero deltaTime gives zero velocity instead of a huge value.
        velocity = (Time.deltaTime > 1e-5f) ? groundDeltaPosition / Time.deltaTime : Vector2.zero;

        // The guard walks only when moving faster than 0.025 units per second and farther from the
        // destination than the agent's radius.
        bool shouldMove = velocity.magnitude > 0.025f && enemyNav.remainingDistance > enemyNav.radius;

        enemyAnim.SetBool("isMoving", shouldMove);
    }
    void OnAnimatorMove(){
        transform.position = enemyNav.nextPosition;
    }
    public void SeesPlayer(){
        enemyAnim.SetBool("isAlert", true);
        isClose = true;
        if (isClose){
            StartCoroutine(FollowPlayer());
        }
    }
    IEnumerator FollowPlayer(){
        yield return new WaitForSeconds(1f);
        enemyAnim.SetBool("isAlert", false);
        enemyAnim.speed = 2f;
        StartCoroutine(NotFollowingPlayer());
    }
    IEnumerator NotFollowingPlayer(){
        yield return new WaitForSeconds(5f);
        enemyAnim.speed = 1f;
        isClose = false;
    }
    void OnCollisionEnter(Collision col)
    {
        if( col.gameObject.name == "Player"){
            gm.GameOverScreen();
        }
        if(col.gameObject.tag == "Waypoint"){
            isVisible = false;
            StartCoroutine(Visible());
        }
    }
    IEnumerator Visible(){
        yield return new WaitForSeconds(1f);
        isVisible = true;
    }
    void seekFunction(){
        if (targetObject){
            destination = targetObject.position;
        } else {
            IdleFunction();
        }
        
    }
    void patrolFunction(){
        if (Vector3.Distance(transform.position, destination) < 2.5){
            destination = NextWaypoint(destination);
        }
    }
    void IdleFunction(){
        enemyAnim.SetBool("isMoving", false);
        destination = Vector3.zero;
    }
    /// <summary>
    /// Finds currentPosition among the waypoint positions by exact equality and returns the one
    /// after it, wrapping to the first. For example, with three waypoints a match at index 2 gives
    /// index 0, and with no match nextIndex keeps its last value.
    /// </summary>
    public Vector3 NextWaypoint (Vector3 currentPosition){
        if (currentPosition != Vector3.zero){
            for (int x = 0; x < waypoints.Length; x++){
                if (currentPosition == waypoints[x].transform.position){
                    nextIndex = (x+1) % waypoints.Length;
                }
            }
        } else {
            nextIndex = 0;
        }
        return waypoints[nextIndex].transform.position;
    }
}
