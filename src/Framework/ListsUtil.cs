using System.Collections.Generic;

/// <summary>
/// List helpers.
/// </summary>
public static class ListsUtil {

	/// <summary>
	/// Shuffles the list in place.
	/// </summary>
	public static void Shuffle<T>(List<T> list){
		for (int i = list.Count - 1; i > 0; i--) {
			int j = UnityEngine.Random.Range (0, i + 1);
			T item = list [i];
			list [i] = list [j];
			list [j] = item;
		}
	}
}
