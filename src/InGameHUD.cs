using UnityEngine;

/*
 * The in-game HUD as CharacterIntro names it; the HUD's work is done by UIManager.
 */
public class InGameHUD : MonoBehaviour
{
}
