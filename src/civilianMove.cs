/*
 * Moves a civilian forward at 1 unit per second and turns it 180 degrees at a collider named
 * "move". Once enemyInstantiate.isEnemyins is set, it moves faster and plays the run controller.
 */
using UnityEngine;

public class civilianMove : MonoBehaviour {
	Ray ray;
	RaycastHit hit;
	public RuntimeAnimatorController run;
	public Animator anim;
	void Update ()
	{
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		Debug.DrawRay(transform.position, forward, Color.red);
		if (Physics.Raycast(transform.position, forward, out hit, 10))
		{

		}
		transform.Translate (0, 0, 1 * Time.deltaTime);
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		if(enemyInstantiate.isEnemyins)
		{
			// Adds to the translate above, giving 4 units per second in total.
			transform.Translate (0, 0, 3 * Time.deltaTime);
			anim.runtimeAnimatorController = run;
		}
		// The origin is one unit above the position, and the ray looks 3 units ahead.
		if (Physics.Raycast(transform.position-new Vector3(0,-1,0), fwd,out hit, 3))
		{
			if(hit.collider.name == "move")
			{
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y-180,transform.localEulerAngles.z);
			}
			Debug.DrawLine(transform.position-new Vector3(0,-1,0), hit.point, Color.red);
		}
	}
}
