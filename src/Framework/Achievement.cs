/// <summary>
/// An achievement, reached by the progress of its action id.
/// </summary>
public class Achievement {
}
