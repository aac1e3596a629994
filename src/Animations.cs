/*
 * Starts the crazyman Animator with the kreslo flag set and state two playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Animations : MonoBehaviour
{
public GameObject crazyman;
Animator anim;
void Start(){
	anim = crazyman.GetComponent<Animator>();
		anim.SetBool("kreslo", true);
		anim.Play("two");
	}

void Update ()
{
}
}
