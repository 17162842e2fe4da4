/*
 * Moves the player from the Horizontal and Vertical input axes, faces left or right by flipping
 * the X scale, fires on Space at most once per fireRate, and when an enemy bullet hits it, credits
 * the enemy score and returns to startP.
 */
using UnityEngine;

public class Movement : MonoBehaviour {

	public float speed = 4.0f;
	public Rigidbody2D rb;
	public Animator anim;
	public Transform fp;
	public GameObject bullet;
	public bool isFlip=true;
	public float fireRate=0.5f;
	public float timer=2.0f, revive=0.5f;
	float timeToFire;
	

	public bool isDead;
	public GameObject p;
	public Vector3 startP;
	
	void Start () {
	rb= gameObject.GetComponent<Rigidbody2D>();	
	anim = gameObject.GetComponent<Animator>();
	if (fp == null) fp = GetComponent<Transform>();
	anim.SetBool("IsDead", false);
	}
	
	// Update is called once per frame
	void Update () {
		float movement = Input.GetAxis("Horizontal");	
		rb.velocity =new Vector2(movement*speed, rb.velocity.y);
		float movementY = Input.GetAxis ("Vertical");
		// This keeps the x just set, so the final velocity is (horizontal × speed, vertical ×
		// speed), and gravity-driven y is overwritten.
		rb.velocity = new Vector2 (rb.velocity.x, movementY * speed);
        anim.SetFloat("Speed",Mathf.Abs(Input.GetAxis("Horizontal"))+Mathf.Abs(Input.GetAxis("Vertical")));

		// With no horizontal input neither branch runs, so the player keeps its last facing.
		if (Input.GetAxis("Horizontal") > 0)
				{
				transform.localScale = new Vector3(1,1,1);
				isFlip=true;
				}else if(Input.GetAxis("Horizontal") < 0)
				{
				transform.localScale = new Vector3(-1,1,1);
				isFlip=false;
				}
 //fire
        if (Input.GetKeyDown(KeyCode.Space)  && timeToFire < Time.time)
		{
			
			Attack();
			// GetKeyDown is true only on the press frame, so holding Space does not repeat, and
			// presses during the cooldown are dropped.
			timeToFire = Time.time+fireRate;
		}

	} 
	//fire
	void Attack()
	{
		// Same facing-to-rotation rule as the enemy.
		float rotZ = isFlip ? 0.0f: 180.0f;
		Instantiate(bullet, fp.position, Quaternion.Euler(new Vector3(0,0,rotZ)));
		

	}

	void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "BulletE")
        {
            Death();
        } 
    }
	public void Death()
    {
		anim.SetBool("IsDead", true);
		GameManager.scoreE++;
		Reset();
	}
	public void Reset()
	{
		rb.velocity = Vector2.zero;
		transform.position= startP;
		anim.SetBool("IsDead", false);
	}


	
	

	
	}
