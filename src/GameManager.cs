/// <summary>
/// State shared by every scene: one instance for the whole game, whose values live across scene
/// loads.
/// </summary>
public class GameManager
{
	public static readonly GameManager Instance = new GameManager();

	/// <summary>True in the back scenes, false in the chest scenes; tools take their scene's path by it.</summary>
	public bool isScene;
	public bool isMute;
	public bool isXrayDone;
	public int LevelId;
	public int RateUsCounter;
}
