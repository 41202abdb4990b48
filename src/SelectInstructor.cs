/*
 * Drives the instructor selection screen. A saved choice marks the matching portrait's tick, while
 * no saved choice leaves the continue button disabled and dimmed. The chosen name lives in
 * RALVENIXGameConstants.CurrentlyChosenCharacter: SelectCharacter writes it from a button index,
 * and UpdateCharacterInfo maps it back to an index. Both switch statements must therefore keep the
 * same name-to-index order as the Chosen_CharacterTick array.
 */
using UnityEngine;

public class SelectInstructor : MonoBehaviour {
	/// <summary>
	/// Instructors array 0=Katie 1=Owen 2=Beckie 3=Lucas
	/// </summary>
	public GameObject[] Chosen_CharacterTick;
	public UnityEngine.UI.Button ContinueCharacterSelection;
	public UnityEngine.UI.Text ContinueBtnText;
	void Start () {
		// Only the existence of the PlayerPrefs key is tested here; the name itself is read from
		// RALVENIXGameConstants in UpdateCharacterInfo.
		if (PlayerPrefs.HasKey("CurrentlyChosenCharacter"))
		{   
			UpdateCharacterInfo();
		}
		else 
		{
			ContinueCharacterSelection.interactable=false;
			// Alpha 0.25 dims the label while the button is inactive; SelectCharacter restores the
			// same yellow at alpha 1.
			ContinueBtnText.GetComponent<UnityEngine.UI.Text>().color = new Color(0.96f, 0.85f, 0.00f, 0.25f);
		}
	}

	/// <summary>
	/// Updates the character info.
	/// </summary>
	void UpdateCharacterInfo()
	{
		// -1 matches no tick, so an unknown or empty name hides every tick instead of failing.
		int chosenCharacterIndex=-1;
		switch (RALVENIXGameConstants.CurrentlyChosenCharacter) {
		case "Katie":	chosenCharacterIndex=0;
			break;
		case "Owen":   chosenCharacterIndex=1;
			break;
		case "Beckie":   chosenCharacterIndex=2;
			break;
		case "Lucas":   chosenCharacterIndex=3;
			break;
		}
		
		for (int i = 0; i < Chosen_CharacterTick.Length; i++) {
			if(i==chosenCharacterIndex)
				Chosen_CharacterTick[i].SetActive(true);
			else
				Chosen_CharacterTick[i].SetActive(false);
		}
		GAHelper.LogEvent ("Select Instructor", "Instrcutor Name", RALVENIXGameConstants.CurrentlyChosenCharacter, 1);
	}
    /// <summary>
    /// Selects the Instructor at index : 0=Katie 1=Owen 2=Beckie 3=Lucas
    /// </summary>
    /// <param name="TickNo">Tick no.</param>
    public void SelectCharacter(int TickNo)
	{
		// An index outside 0 to 3 leaves the stored name unchanged, but the loop below still
		// clears every tick and continue is still enabled.
		switch (TickNo) {
		case 0:RALVENIXGameConstants.CurrentlyChosenCharacter="Katie";
			break;
		case 1:RALVENIXGameConstants.CurrentlyChosenCharacter="Owen";
			break;
		case 2:RALVENIXGameConstants.CurrentlyChosenCharacter="Beckie";
			break;
		case 3:RALVENIXGameConstants.CurrentlyChosenCharacter="Lucas";
			break;
		}
		for (int i = 0; i < Chosen_CharacterTick.Length; i++) {
			if(i==TickNo)
				Chosen_CharacterTick[i].SetActive(true);
			else
				Chosen_CharacterTick[i].SetActive(false);
		}
		// The null check lets this run in scenes where no UIManager instance has been set.
		if(UIManager.ui!=null)
			UIManager.ui.UpdateCharacter ();
		ContinueCharacterSelection.interactable=true;
		
		ContinueBtnText.GetComponent<UnityEngine.UI.Text>().color = new Color(0.96f, 0.85f, 0.00f, 1.00f);
	}
}
