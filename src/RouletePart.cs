/*
 * Holds a roulette segment's inspector-set category number, defaulting to 1.
 */
using UnityEngine;

public class RouletePart : MonoBehaviour {
	[SerializeField]
	private int categoryID = 1;

	public int CategoryID{
		get { return categoryID; }
	}
}
