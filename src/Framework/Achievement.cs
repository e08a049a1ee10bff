using System;

/// <summary>
/// An achievement, reached when the progress of its action id meets its condition.
/// </summary>
public class Achievement {

	public string Id { get; private set; }
	public string ActionId { get; private set; }
	public AchieveCondition Condition { get; private set; }
	public int Value { get; private set; }
	/// <summary>
	/// The upper end for ACTIVE_IF_BETWEEN (both ends included).
	/// </summary>
	public int MaxValue { get; private set; }

	public Achievement(string id, string actionId, AchieveCondition condition, int value, int maxValue = 0){
		Id = id;
		ActionId = actionId;
		Condition = condition;
		Value = value;
		MaxValue = maxValue;
	}

	public bool isMetBy(int progress){
		switch (Condition) {
		case AchieveCondition.ACTIVE_IF_BETWEEN:
			return progress >= Value && progress <= MaxValue;
		case AchieveCondition.ACTIVE_IF_LOWER_OR_EQUALS:
			return progress <= Value;
		case AchieveCondition.ACTIVE_IF_GREATER_OR_EQUALS:
			return progress >= Value;
		default:
			// Lower, equals and greater are the sign of the comparison.
			return Math.Sign (progress.CompareTo (Value)) == (int)Condition;
		}
	}
}
