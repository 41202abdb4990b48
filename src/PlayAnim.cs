/*
 * Holds two inspector flags, isCheckpoint and isParkticket, and has no runtime behaviour.
 */
using UnityEngine;

public class PlayAnim : MonoBehaviour {

	public bool isCheckpoint;
	public bool isParkticket;

	void Start () 
	{
	}
}
