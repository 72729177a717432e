/*
 * Moves the object along its forward axis at 2 units per second, using a cached transform.
 */
using UnityEngine;

public class ExampleClass1 : MonoBehaviour {
	Transform myTransform;
	void Start () 
	{
		myTransform = transform;
	}
	
	void Update () 
	{
		myTransform.position += myTransform.forward * 2.0f * Time.deltaTime;
	}
}
