/// <summary>
/// Holds a player's name, score and optional index; the two-argument constructor leaves playerIndex
/// at 0.
/// </summary>
public class BPlayer
{

	public BPlayer (string name, int score)
	{
		Name = name;
		Score = score;
	}

	public BPlayer (string name, int score, int playerIndex)
	{
		Name = name;
		Score = score;
		this.playerIndex = playerIndex;
	}

	public int playerIndex {
		get;
		set;
	}

	public string Name {
		get;
		set;
	}

	public int Score {
		get;
		set;
	}
}
