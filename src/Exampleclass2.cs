/*
 * Moves the object along local x by the animator's speed, and jumps it 150 units along x when a
 * forward ray hits a "bond" collider.
 */
using UnityEngine;




public class Exampleclass2 : MonoBehaviour {
	Ray ray;
	RaycastHit hit;
	void Update(){
		// Subtracting (0,-1,0) starts the ray one unit above the object, and the ray reaches 2
		// units.
		if (Physics.Raycast (transform.position-new Vector3(0,-1,0), transform.forward, out hit, 2)) {
			if (hit.collider.tag=="bond") {
				transform.position=new Vector3(transform.position.x+150,transform.position.y,transform.position.z);
			}
			Debug.DrawLine (transform.position-new Vector3(0,-1,0), hit.point, Color.red);
		}


	}
	void OnAnimatorMove () {
		Animator animator = GetComponent<Animator>();
		if (animator) {
			Vector3 newPosition = transform.localPosition;
			// With speed 2 at 0.02 s per frame, x drops by 0.2.
			newPosition.x -= animator.GetFloat("speed") * Time.deltaTime*5;
			transform.localPosition = newPosition;
		}
	}}
