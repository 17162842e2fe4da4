/*
 * Removes the cactus when either side's bullet hits it, then asks the GameManager to spawn a
 * replacement at a random spot.
 */
using UnityEngine;

public class Cactus : MonoBehaviour {

	public Rigidbody2D rb;
	public GameManager gm;


	void Start () {
	rb=gameObject.GetComponent<Rigidbody2D>();	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Bullet" || other.gameObject.tag == "BulletE")
        {
			Destroy(gameObject);
			gm.Reset();
        } 
    }
}
