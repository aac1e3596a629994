/*
 * Runs the same patrol, chase and kill cycle as a NavMeshAgent enemy. Here patrol walks at speed
 * 1.5 and the chase switches the animator to run at speed 2.5. Above 5 units from the player it
 * cycles waypoints. Between 1.5 and 5 units it heads for target. Under 1.5 units it triggers the
 * player's DeathEffect once, and blocked then stays set. A coroutine started from Start plays a
 * random clip every 5 seconds whenever enemysound is true.
 */
using UnityEngine;
using System.Collections;

public class EnemyZavod : MonoBehaviour {
	public Transform[] patrolWayPoints;
	public int wayPointIndex = 0;
	private NavMeshAgent nav;
	private Transform player;
	private Animator animator;
	
	private DeathEffect def;
	
	public GameObject particleobj;
	
	public float dist;
	
	public bool blocked;

	public bool enemysound;
	
	public AudioClip[] sounds;

	public GameObject soundobj;

	public GameObject target;

	void Awake ()
	{
		nav = GetComponent<NavMeshAgent>();
		player = GameObject.FindGameObjectWithTag("Player").transform;
		animator = gameObject.GetComponent<Animator>();
		
		def = player.GetComponent<DeathEffect>();
		
	}
	IEnumerator Start()
	{
		
		while(true)
		{
			if(enemysound)
			{
				// The int Random.Range excludes its upper bound, so any clip in sounds can be
				// picked. An empty array throws here.
				audio.PlayOneShot(sounds[Random.Range(0, sounds.Length)], 0.5f);
				yield return new WaitForSeconds(5f);
			}else
			{
				// This waits a single frame before checking enemysound again.
				yield return 0;
			}
		}
		
	}
	
	void DeathEffect()
	{

		// The agent stops by aiming at its current position, then the player's DeathEffect starts
		// and particles spawn at the player.
		nav.destination = gameObject.transform.position;

		def.DeathStart();

		Instantiate(particleobj, player.transform.position, Quaternion.identity);

				animator.SetBool("walk", false);


		animator.SetBool("run", false);

		animator.SetBool("idle", true);
	}
	
	void Attack()
	{

		// The chase uses speed 2.5, faster than patrol's 1.5, and switches the animator from walk
		// to run.
		nav.speed = 2.5f;
		animator.SetBool("walk", false);

		animator.SetBool("run", true);

		nav.destination=target.transform.position;
		
		if(Vector3.Distance(gameObject.transform.position, player.transform.position)<1f)
		{
			nav.destination = gameObject.transform.position;
			
			DeathEffect();
		}
	}
	
	void Patrolling()
	{
		nav.speed = 1.5f;

		animator.SetBool("run", false);
		
		animator.SetBool("walk", true);
		
		nav.destination=patrolWayPoints[wayPointIndex].position;
		
		// Within 1 unit of a waypoint the index moves to the next one. Reaching Length resets it
		// to 0, so the route loops.
		if(Vector3.Distance(patrolWayPoints[wayPointIndex].transform.position, gameObject.transform.position)<1f)
		{
			wayPointIndex++;
		}
		if(wayPointIndex==patrolWayPoints.Length)
		{
			wayPointIndex = 0;
		}
	}
	void Update ()
	{
		dist = Vector3.Distance(gameObject.transform.position, player.transform.position);
		
		if(dist>5f)
		{
			
			Patrolling();
		}
		// Strict bounds mean a distance of exactly 5 or exactly 1.5 triggers nothing that frame.
		if(dist<5f && dist>1.5f && !blocked)
		{
			Attack();
		}
		
		if(dist<1.5 && !blocked)
		{
			DeathEffect();
			dist = 100f;
			Debug.Log("kill");
			
			// Once set, blocked keeps the attack and kill branches off for the rest of this
			// object's life.
			blocked = true;
			
		}
	}
}
