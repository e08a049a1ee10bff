/// <summary>
/// A score ranking, by its id.
/// </summary>
public class ScoreItem {

	public string Id { get; private set; }

	public ScoreItem(string id){
		Id = id;
	}
}
