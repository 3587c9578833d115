using UnityEngine;

public class OnStartInvisible : MonoBehaviour {
    public OnStartInvisible()
    {
        
    }
	// Use this for initialization
	void Start () {
        // Only the mesh is hidden. The object stays active, so its colliders and scripts still
        // run.
        MeshRenderer renderer = GetComponent<MeshRenderer>();
        renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
