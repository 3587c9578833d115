/*
 * Shows the level-complete panel. On start it moves itself to the middle of the screen and makes
 * its OK button return to level select. A caller fills the star icons and the time, kill and XP
 * labels by passing a LvlCompleteViewModel to Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiLvlComplete : MonoBehaviour
{
	public Button BtnOk;
    public Text TxtGameTime;
    public Text TxtEnemyKill;
    public Text TxtXp;

    public Transform Star1;
    public Transform Star2;
    public Transform Star3;

	
	// Use this for initialization
	void Start ()
	{
        ShowOnCenter();
	    BtnOk.onClick.AddListener(this.OnMapEndCompleted);

    }

    void OnMapEndCompleted()
    {
        LevelLoader.LoadLevelSelect();
    }

    void ShowOnCenter()
    {
        this.gameObject.transform.position = GetScrenCenter();
    }

    /// <summary>
    /// Returns half the screen size in pixels, so 1920x1080 gives (960, 540); assigning this
    /// Vector2 to transform.position leaves z at 0.
    /// </summary>
    Vector2 GetScrenCenter()
    {
        Vector2 coord = new Vector2(Screen.width / 2f, Screen.height / 2f);
        return coord;
    }

    void Update()
    {
        
    }


    public void Refresh(LvlCompleteViewModel model)
    {
        SetStars(model.StarsCount);
        TxtXp.text = model.XpGained.ToString();
        TxtEnemyKill.text = model.EnemysKilled.ToString();
        // LvlTime uses the default TimeSpan format, so 125 seconds shows as 00:02:05.
        TxtGameTime.text = model.LvlTime.ToString();
    }

    /// <summary>
    /// Turns on the first count stars and hides the rest; a count outside 0–3 matches no case and
    /// leaves the stars as they were.
    /// </summary>
    void SetStars(int count)
    {
        switch (count)
        {
            case 0:
                Star1.gameObject.SetActive(false);
                Star2.gameObject.SetActive(false);
                Star3.gameObject.SetActive(false);
                break;
            case 1:
                Star1.gameObject.SetActive(true);
                Star2.gameObject.SetActive(false);
                Star3.gameObject.SetActive(false);
                break;
            case 2:
                Star1.gameObject.SetActive(true);
                Star2.gameObject.SetActive(true);
                Star3.gameObject.SetActive(false);
                break;

            case 3:
                Star1.gameObject.SetActive(true);
                Star2.gameObject.SetActive(true);
                Star3.gameObject.SetActive(true);
                break;
        }
    }
}
