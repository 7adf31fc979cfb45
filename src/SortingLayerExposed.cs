using UnityEngine;

/// <summary>
/// Lets code set the sorting order of renderers that have no sprite of their own, such as
/// particles and movie clips.
/// </summary>
public class SortingLayerExposed : MonoBehaviour
{
	public int order;

	public void UpdateOrder()
	{
		foreach (Renderer objectRenderer in GetComponentsInChildren<Renderer>())
		{
			objectRenderer.sortingOrder = order;
		}
	}
}
