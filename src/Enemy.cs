/*
 * Drives an enemy that steers straight at the player every frame, faces the way it travels, fires
 * a bullet every fireRate seconds, and when a player bullet hits it, adds to the player's score
 * and jumps back to startP.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public float speed = 4.0f;
	public Rigidbody2D rb;
	public Animator anim;
	public Transform fp;
	public GameObject bullet;
	public bool isFlip=true;
	public float fireRate=0.5f;
	public float timer=0.5f;
	private float timeToFire;
	private Vector2 moveDir;
	public float dirX;
	public float dirY;
	public bool isDead;
	

	public Movement p1;
	public Transform target;
	public GameObject enemy;
	public Vector3 startP;
	void Start () {
	rb= gameObject.GetComponent<Rigidbody2D>();	
	anim = gameObject.GetComponent<Animator>();
	if (fp == null) fp = GetComponent<Transform>();
	anim.SetBool("IsDead", false);
	// Follows the first Movement object found in the scene at startup.
	target= FindObjectOfType<Movement>().transform;
	
	
	}
	
	// Update is called once per frame
	void Update () {
	FollowPlayer();
	
	// The blend value is the sum of the absolute direction components, so it is 0 only when the
	// direction is zero.
	anim.SetFloat("Speed", Mathf.Abs(moveDir.x)+Mathf.Abs(moveDir.y));
	// timeToFire starts at 0, so the first shot happens on the first frame.
	if (timeToFire < Time.time)
		{
			Attack();
			timeToFire = Time.time+fireRate;
		}
	
	}

	void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            Death();
        } 
    }
	void FollowPlayer()
	{
		// Normalizing keeps the speed constant whatever the distance; if the enemy sits exactly on
		// the target, the vector is zero and the enemy stops.
		moveDir =(target.transform.position-transform.position).normalized;
			rb.velocity =moveDir*speed;
			
			if (target.transform.position.x <= transform.position.x)
				{
			     	dirX = -1;
				}else
				{
					dirX =1;
				}
			if (target.transform.position.y <= -1)
				{
					dirY =-1;
				}else
				{
					dirY=1;
				}
			// dirX is only ever set to -1 or 1, so exactly one of these branches runs.
			if (dirX > 0)
				{
				transform.localScale = new Vector3(1,1,1);
				isFlip=true;
				}else if(dirX < 0)
				{
				transform.localScale = new Vector3(-1,1,1);
				isFlip=false;
				}
	}
	void Attack()
	{
		// A 180° Z rotation flips the bullet's transform.right, so Bullet travels left when the
		// enemy faces left.
		float rotZ = isFlip ? 0.0f: 180.0f;
		Instantiate(bullet, fp.position, Quaternion.Euler(new Vector3(0,0,rotZ)));
		

	}
	public void Death()
    {
		anim.SetBool("IsDead", true);
		GameManager.score++;
		Reset();
	}
	public void Reset()
	{
		rb.velocity = Vector2.zero;
		transform.position= startP;
		anim.SetBool("IsDead", false);
	}
	

		
	}
