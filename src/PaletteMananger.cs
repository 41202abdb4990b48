/*
 * Exposes the last awakened instance through a static field so other code can reach its palettes.
 */
using UnityEngine;

public class PaletteMananger : MonoBehaviour
{
	public GameObject[] allPalettes;

	public static PaletteMananger palette;

	private void Awake()
	{
		PaletteMananger.palette = this;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
