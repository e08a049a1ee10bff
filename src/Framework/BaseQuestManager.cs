using UnityEngine;
using UnionAssets.FLE;

/// <summary>
/// Base of the progress managers; the game sends progress on the static dispatcher.
/// </summary>
public class BaseQuestManager<TManager, TItem> : MonoBehaviour {

	private static EventDispatcherBase _dispatcher = new EventDispatcherBase();
	public static EventDispatcherBase dispatcher{
		get{ return _dispatcher; }
	}
}
