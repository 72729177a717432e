/*
 * Moves an enemy forward at 1 unit per second along its local axis. A 3-unit ray cast from one
 * unit above its position turns the enemy 180 degrees when it meets a collider named "move", so it
 * walks back and forth between such markers.
 */
using UnityEngine;

public class enemyPatrol : MonoBehaviour {
	Ray ray;
	RaycastHit hit;
	// Update is called once per frame
	void Update ()
	{
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		Debug.DrawRay(transform.position, forward, Color.red);
		if (Physics.Raycast(transform.position, forward, out hit, 10))
		{
			
		}
		transform.Translate (0, 0, 1 * Time.deltaTime);
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		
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
