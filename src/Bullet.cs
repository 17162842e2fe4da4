/*
 * Moves a projectile along its local right axis at a constant speed each physics step, and
 * destroys it on any collision.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    public float speed = 4.5f;
    public Rigidbody2D rb;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();   
    }

    void FixedUpdate()
    {
        rb.velocity =transform.right * speed;
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        Destroy(gameObject);

    }

  }
