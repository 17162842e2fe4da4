/*
 * Shows both static scores and a rounded countdown, freezes time once the countdown runs out, and
 * spawns a cactus at a random point at least 3 units from the manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	public GameObject cactus;
	public Font font;
    public Text score1, score2, time;
	public static float score, scoreE;
	public float timer;
	public bool gameOver;
	public int sec;
	

	// Use this for initialization
	void Start () {
		score=0;
		scoreE=0;
		}
	
	// Update is called once per frame
	void Update () {
	score1.text= score.ToString();	
	score2.text= scoreE.ToString();
	if (gameOver)
	{
		// gameOver is checked before the timer is decremented, so the freeze starts the frame
		// after the timer reaches zero.
		Time.timeScale =0;
	}
	timer -=Time.deltaTime;
	sec = Mathf.RoundToInt(timer);
	time.text= sec.ToString();
	if (timer <= 0)
	{
		gameOver=true;
	}
	}
	
	public  void Reset()
	{
		bool spawned =false;
		while(spawned==false)
			{
				// Positions are resampled until one is far enough away; for example, (1,1,0) with
				// the manager at the origin has magnitude about 1.41 and is rejected.
				Vector3 ps = new Vector3(Random.Range(-5.0f, 5.0f), Random.Range(-4.0f, 4.0f), 0);
				if ((ps-transform.position).magnitude<3.0f)
				{
				}
				else{
				Instantiate(cactus, ps, Quaternion.identity);
				spawned = true;

				}
			}
		
	}

	}
