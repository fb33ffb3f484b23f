/*
 * Moves and spins each spawned melon. It scores a hit when the melon meets a "bou" trigger and
 * counts a miss when it reaches the "destroyer". Both results go straight into WaterManager's
 * static counters.
 */
using UnityEngine;

public class WaterMelonController : MonoBehaviour {
	
	public float speed = 2;
	public float rolSpeed = 2;
	private bool isRoll = true;
	
	private Animator thisAnim;
	private CircleCollider2D thisCollider;

	// Use this for initialization
	void Start () 
	{
		thisAnim = GetComponent<Animator>();
		thisCollider = this.gameObject.GetComponent<CircleCollider2D> ();
		isRoll = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isRoll && !WaterManager.isGameOver) 
		{
			// Rotate spins clockwise at rolSpeed degrees per second. Translate moves along the
			// melon's own right axis, which turns with that spin. Both stop once the round ends.
			transform.Rotate(Vector3.back * rolSpeed * Time.deltaTime);
			transform.Translate(Vector3.right * speed * Time.deltaTime);
		}
		
		// A new Invoke is queued every frame; the one from the first frame removes the melon about
		// five seconds in.
		Invoke ("destroyGameObject", 5);
	}
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "bou") 
		{
			// Disabling the collider first keeps a hit melon from scoring twice or later counting
			// as a miss at the destroyer.
			thisCollider.enabled = false;
			WaterManager.score++;

			transform.localRotation = Quaternion.identity;
			isRoll = false;
			thisAnim.SetBool("beHit", true);
			
			Invoke("destroyGameObject", 0.5f);
		}
		
		if (coll.gameObject.tag == "destroyer") 
		{
			WaterManager.numberOfFalse++;
			destroyGameObject ();
		}
	}
	
	void destroyGameObject()
	{
		Destroy (this.gameObject);
	}
}
