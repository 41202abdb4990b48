/*
 * Sets up one level-select button from saved progress. The GameObject's name is parsed as the
 * level number, and LevelState folds the chapter's star and unlock keys into a single code. Start
 * uses that code to lock the button, show stars or play a pulse animation, and a click asks
 * LevelDataManager to load the level. OnEnable repeats the parse and the animation for unlocked
 * levels without stars, because it runs every time the button is enabled, while Start runs only
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
public class SelectLevelButtons : MonoBehaviour {

	Button thisButton;
	[HideInInspector]
	public int myButtonNumber=1;
	public Sprite star,noStar,lockIcon;
	public Image star1,star2,star3;
	public GameObject locksprite,text;
    Animator _anim;
    public bool isNight = false;
	void TaskOnClick()
	{
		LevelDataManager.instance.LoadNextLevel(myButtonNumber);
	}

	// 0 locked, 1 unlocked, 2 to 4 one to three stars, from the chapter's keys (chapter = gameModePF).
	int LevelState()
	{
		string level = "Level_" + (int)RALVENIXGameConstants.gameModePF + "_" + myButtonNumber;
		int stars = PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_LEVELSTARS + level);
		// Example: 2 saved stars give 3. With no stars, the unlock key's value is returned
		// instead, and a missing key reads as 0.
		return stars > 0 ? stars + 1 : PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + level);
	}

	void Start () {
		Button btn=transform.GetComponent<Button>();
		btn.onClick.AddListener(TaskOnClick);
		// The name must be a number that fits a 16-bit short, or Convert throws; LevelState
		// depends on this value, so it must be set before LevelState is called below.
		myButtonNumber=Convert.ToInt16(this.gameObject.name);
		_anim = GetComponent<Animator>();
			// Level 1 is never locked, even when no unlock key has been saved for it.
			if(LevelState()==0 && myButtonNumber!=1)
			{

				GetComponent<Button>().interactable=false;
				star2.gameObject.SetActive(false);
				star1.gameObject.SetActive(false);
				star3.gameObject.SetActive(false);
				text.SetActive(false);
				locksprite.SetActive(true);
			}
			else{
				locksprite.SetActive(false);
			}
			
			
			// Sprites are only upgraded to star here; an image not reached keeps the sprite it was
			// authored with.
			if(LevelState()==4)
			{
				
				star1.sprite=star;
				star2.sprite=star;
				star3.sprite=star;
				text.SetActive(true);
				locksprite.SetActive(false);
			}
			else if(LevelState()==3)
			{
				
				star1.sprite=star;
				star2.sprite=star;
				text.SetActive(true);
				locksprite.SetActive(false);
			}
			else if(LevelState()==2)
			{
				star1.sprite=star;
				text.SetActive(true);
				locksprite.SetActive(false);
			}
			else if(LevelState()==1)
			{
				
				_anim.Play("pingpong");
			}


	}

    void OnEnable()
    {
        _anim = GetComponent<Animator>();
        myButtonNumber=Convert.ToInt16(this.gameObject.name);
        if (LevelState() == 1)
        {

            _anim.Play("pingpong");
        }
    }
}
