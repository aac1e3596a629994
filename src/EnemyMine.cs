/*
 * Drives a NavMeshAgent enemy that patrols waypoints while the player is more than 5 units away
 * and heads to target once the player is closer. Under 1.5 units it runs DeathEffect on the
 * player's DeathEffect component. After that kill, blocked latches so the attack and kill branches
 * stop, but patrol resumes whenever the distance goes back above 5. Start runs as a coroutine that
 * plays a random clip every 5 seconds while enemysound is set.
 */
using UnityEngine;
using System.Collections;

public class EnemyMine : MonoBehaviour {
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
				audio.PlayOneShot(sounds[Random.Range(0, sounds.Length)], 0.5f);
				yield return new WaitForSeconds(5f);
			}else
			{
				// Yielding 0 waits one frame, so the endless loop keeps polling enemysound without
				// blocking the game.
				yield return 0;
			}
		}

	}

	void DeathEffect()
	{

		// Setting the destination to its own position halts the agent where it stands.
		nav.destination = gameObject.transform.position;
				def.DeathStart();


				Instantiate(particleobj, player.transform.position, Quaternion.identity);

				animator.SetBool("walk", false);


			animator.SetBool("run", false);

			animator.SetBool("idle", true);
	}

	void Attack()
	{
		nav.speed = 2.5f;

		nav.destination=target.transform.position;

		if(Vector3.Distance(gameObject.transform.position, player.transform.position)<1f)
		{
			nav.destination = gameObject.transform.position;

			DeathEffect();
		}
	}

	void Patrolling()
	{
		nav.speed = 2.5f;

		animator.SetBool("run", false);

		animator.SetBool("walk", true);

		nav.destination=patrolWayPoints[wayPointIndex].position;

		// The index advances once the enemy is within 1 unit of the waypoint and wraps at Length.
		// With 3 waypoints the order is 0, 1, 2, then 3 becomes 0. An empty array makes the
		// indexing above throw.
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
		// Bounds are strict, so a distance of exactly 5 or exactly 1.5 matches no branch that
		// frame.
		if(dist<5f && dist>1.5f && !blocked)
		{
			Attack();
		}

		if(dist<1.5 && !blocked)
		{
			DeathEffect();
			dist = 100f;
			Debug.Log("kill");

			// Blocked latches after the first kill, so DeathEffect and the particle spawn run only
			// once.
			blocked = true;

		}
	}
}
