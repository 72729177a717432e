using UnityEngine;

public class GunHanddle : MonoBehaviour {
	RaycastHit hit;

	// The first collider along the gun's forward axis dies if it is tagged "enemy".
	public void Shoot()
	{
		if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit) && hit.collider.tag == "enemy")
		{
			GAMEStates.killedEnimies++;
			Destroy(hit.collider.gameObject);
		}
	}
}
