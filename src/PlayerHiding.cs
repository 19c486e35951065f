using UnityEngine;

/// <summary>
/// When the player enters this hiding spot, clears the chase flag on the object named Enemy and the
/// attack flag on the object named Boss.
/// </summary>
public class PlayerHiding : MonoBehaviour
{
    private EnemyMovement enemy;
    private BossMovement boss;

    void Start()
    {
        enemy = GameObject.Find("Enemy").GetComponent<EnemyMovement>();
        boss = GameObject.Find("Boss").GetComponent<BossMovement>();
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player"){
                enemy.isClose = false;
                boss.isAttacking = false;
        }
    }
}
