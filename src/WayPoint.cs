using UnityEngine;

public class WayPoint : MonoBehaviour
{
	public WayPointEnum Trace;

	// Use this for initialization
	void Start ()
	{
		MeshRenderer rend = GetComponent <MeshRenderer> ();
		// Only the renderer is turned off, so the marker is invisible while its component still
		// identifies it to EnemyNavigator.
		rend.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


}
