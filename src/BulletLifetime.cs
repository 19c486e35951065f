/*
 * Moves the bullet down its local y axis at speed units per second and destroys it after lifetime
 * seconds.
 */
using UnityEngine;

public class BulletLifetime : MonoBehaviour
{
    public float speed = 10f;
    public float lifetime = 5f;

    void Awake()
    {
        Invoke("DestroyBullet", lifetime);
    }
    void Update()
    {
        transform.Translate(0f, -speed * Time.deltaTime, 0f);
    }
    void DestroyBullet()
    {
        Destroy(gameObject);
    }
}
