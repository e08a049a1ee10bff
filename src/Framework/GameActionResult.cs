using System.Collections.Generic;

/// <summary>
/// How a value changes the progress; SET makes it the progress.
/// </summary>
public enum GameActionOperation {
	SET
}

/// <summary>
/// A progress value for the achievements of the given action ids.
/// </summary>
public class GameActionResult {

	public List<string> ActionIds { get; private set; }
	public int Value { get; private set; }

	public GameActionResult(List<string> actionIds, int value, GameActionOperation operation){
		ActionIds = actionIds;
		Value = value;
	}
}
