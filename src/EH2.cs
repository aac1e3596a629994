/*
 * While attack is true, each frame sets the running animation and sends the NavMeshAgent to
 * target. Within one unit of it, spawns particleobj at the player, starts the player's
 * DeathEffect, clears attack and stops the agent at its own position with the idle animation.
 */
using UnityEngine;

public class EH2 : MonoBehaviour {
	public GameObject target;
	NavMeshAgent navag;
	Animator animator;
	public bool attack=false;
	public bool patrol;
	public GameObject particleobj;
    public GameObject player;
    DeathEffect def;
    public GameObject visitor;

	// Use this for initialization
	void Start () {
	
		navag = gameObject.GetComponent<NavMeshAgent>();
		animator = gameObject.GetComponent<Animator>();
        // player must be assigned before Start, since DeathEffect is read from it here.
        def = player.GetComponent<DeathEffect>();
	}


	
    void Attacking()
    {
        
            animator.SetBool("run", true);
            animator.SetBool("idle", false);

            navag.SetDestination(target.transform.position);
            if (Vector3.Distance(gameObject.transform.position, target.transform.position) < 1f)
            {
				Instantiate (particleobj, player.transform.position, Quaternion.identity);
                def.DeathStart();
                attack = false;

                navag.SetDestination(gameObject.transform.position);
                animator.SetBool("run", false);
                animator.SetBool("idle", true);
            }
        
    }

	
	// Update is called once per frame
	void Update () {
       if (attack)
        {
            Attacking();
        }
		
	}
}
