/*
 * Adds a component whose Start and Update do nothing.
 */
using UnityEngine;

public class sengan : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
