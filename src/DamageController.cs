/*
 * When the player enters this trigger, hides the bullet's mesh, subtracts bulletDamage from the
 * player's health through GameManager and destroys this object.
 */
using UnityEngine;

public class DamageController : MonoBehaviour
{
    public int bulletDamage;
    public MeshRenderer bulletMesh;

    void Start()
    {
       bulletMesh = GetComponentInParent<MeshRenderer>(); 
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player"){
            bulletMesh.enabled = false;
            GameManager.Instance.Damage(this);
            Destroy(gameObject);
        }
    }
}
