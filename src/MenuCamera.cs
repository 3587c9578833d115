using UnityEngine;

public class MenuCamera : MonoBehaviour
{

	
	
	// Use this for initialization
	void Start ()
	{
	    
	}
    private bool first;

	// Update is called once per frame
	void Update ()
	{
	    // Runs once only. It resets the time scale to 1, so a paused time scale cannot freeze the
	    // menu animation.
	    if (first)
	    {
	        return;
	    }
	    Animator animator = this.GetComponent<Animator>();
        animator.Play(0);
        Time.timeScale=1;
        first = true;
	}
}
