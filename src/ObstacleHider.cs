using UnityEngine;

public class ObstacleHider : MonoBehaviour
{
	public ObstacleHider()
	{
	}
}
