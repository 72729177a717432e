/*
 * Walks an object forward at 1 unit per second. It hands the view back to maincam1 when a 10-unit
 * ray hits a "c2hardel" tag, and it turns 180 degrees at a collider named "bond".
 */
using UnityEngine;

public class ExampleClass : MonoBehaviour {
	Ray ray;
	RaycastHit hit;

	public GameObject maincam1;
	public GameObject c2;
	// Update is called once per frame
	void Update ()
	{
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		Debug.DrawRay(transform.position, forward, Color.red);
		if (Physics.Raycast(transform.position, forward, out hit, 10))
		{
			if (hit.collider.tag == "c2hardel")
			{
				maincam1.SetActive(true);c2.SetActive(false);
			}
		}
		transform.Translate (0, 0, 1 * Time.deltaTime);
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		
		// Subtracting (0,-1,0) raises the ray origin by one unit; this cast reuses hit and
		// overwrites the first result.
		if (Physics.Raycast(transform.position-new Vector3(0,-1,0), fwd,out hit, 3))
		{
			if(hit.collider.name == "bond")
			{
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y-180,transform.localEulerAngles.z);
			}
			Debug.DrawLine(transform.position-new Vector3(0,-1,0), hit.point, Color.red);
		}
	}
}
