/*
 * Moves an enemy between objects tagged "point" and chases the object tagged "target" once it
 * comes within 5 units. Start puts the enemy on a random point and picks the nearest one, and
 * FindClosestPlayer picks it again every second. Update walks toward that point at 1 unit per
 * second and deactivates each point it reaches. FindGameObjectsWithTag returns only active
 * objects, so later searches skip the reached points until restore reactivates the pointpack
 * hierarchy every 10 seconds. While attack is set, Damage takes health from the player's
 * PlayerHealth.
 */
using UnityEngine;

public class EnemyCorn : MonoBehaviour {
	public GameObject[] allpoints;
	private float distance;
	public GameObject closest;
	public GameObject pointpack;
	public GameObject target;
	public bool patrool = true;
	public bool attack;
	private Animator animator;
	public bool enemynear;
	private GameObject player;
	private PlayerHealth phealth;
	public GameObject bloodobj;
	public GameObject spawnpart;

	void Start ()
	{

		player = GameObject.FindGameObjectWithTag("Player");

		phealth = player.GetComponent<PlayerHealth>();

		animator = gameObject.GetComponent<Animator>();

		target = GameObject.FindGameObjectWithTag("target");

		allpoints = GameObject.FindGameObjectsWithTag("point");

		// The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
		// Length-1. With no points, Range(0,0) returns 0 and indexing the empty array throws.
		gameObject.transform.position = allpoints[Random.Range(0, allpoints.Length)].transform.position;
		// Update walks to closest from the first frame, before the first repeat.
		FindClosestPlayer();


	}

	void Awake()
	{
		// Both repeats are called by name, starting one and ten seconds after Awake. They keep
		// running at one-second and ten-second intervals.
		InvokeRepeating ("FindClosestPlayer", 1, 1);
		InvokeRepeating ("restore", 10, 10);

	}

	GameObject FindClosestPlayer()
	{
		allpoints = GameObject.FindGameObjectsWithTag("point");
		// Squared distances are compared, which keeps the same order as real distances without a
		// square root. Starting from Infinity lets the first point always win. With no points,
		// closest keeps its previous value.
		distance = Mathf.Infinity;

		foreach(GameObject go in allpoints)
		{
			Vector3 diff = go.transform.position - transform.position;
			var curDistance = diff.sqrMagnitude;
			if(curDistance < distance)
			{
				closest = go;
				distance = curDistance;
			}
		}
		return closest;
	}


	void restore()
	{
		pointpack.SetActiveRecursively(true);
	}

	void Damage()
	{
		if(attack)
		{
			// Each call removes 10 health and spawns bloodobj at spawnpart, but only while attack
			// is true.
			phealth.health-=10;

			Instantiate(bloodobj, spawnpart.transform.position, Quaternion.identity);
		}
	}

	void Update()
	{

		// Within 5 units attack is turned on. Otherwise the enemy falls back to patrolling.
		if(Vector3.Distance(gameObject.transform.position, target.transform.position)<5f)
		{
			Debug.Log("Игрок рядом");

			attack = true;
		}else 
		{
			attack = false;

			patrool = true;
		}

		if(attack)
		{
			patrool = false;

			animator.SetBool("run", true);

			transform.LookAt(target.transform.position);

			if(!enemynear)
			{

			transform.position = Vector3.MoveTowards(gameObject.transform.position, target.transform.position, 2.1f*Time.deltaTime);
			}

			// Below 1.2 units enemynear is set, so the MoveTowards above stops on the next frame
			// and the enemy holds its distance.
			if(Vector3.Distance(gameObject.transform.position, target.transform.position)<1.2f)
			{
				enemynear = true;
			}else
			{
				enemynear = false;
			}

			// This narrows the frame's final attack state to 2 units. At 3 units, attack is set
			// true above, the enemy chases, and then attack ends false here. Patrool stays false,
			// so this frame has no patrol step, and the next frame sets attack again.
			if(Vector3.Distance(gameObject.transform.position, target.transform.position)<2f)
			{
				attack = true;
			}else
			{
				attack = false;
			}
		}

		if(patrool)
		{
			animator.SetBool("run", false);

			transform.LookAt(closest.transform.position);
			
			transform.position = Vector3.MoveTowards(gameObject.transform.position, closest.transform.position, 1f*Time.deltaTime);

			if(Vector3.Distance(gameObject.transform.position, closest.transform.position)<1f)
			{
				// A reached point becomes inactive and drops out of the next search. Closest keeps
				// referencing it until the next once-per-second update.
				closest.SetActive(false);
			}
		}
	}
}
