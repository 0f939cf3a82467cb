/*
 * Destroys its own GameObject in Awake, so the object it is attached to is removed as soon as it
 * loads.
 */
using UnityEngine;

public class uiTest : MonoBehaviour
{

	public uiTest ()
	{}

	
	void Awake () {
		Destroy(gameObject);
	}

	// Update is called once per frame
	void Update () {
	}
}
