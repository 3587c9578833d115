using UnityEngine;

public class MenuScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void Play()
    {
        // Loads the scene named by Consts.Maps.LEVEL_CHOOSE_NAME. Options and Credits do nothing.
        LevelLoader.LoadLevel(Consts.Maps.LEVEL_CHOOSE_NAME, false);
    }

    public void Options()
    {

    }

    public void Credits()
    {

    }
}
