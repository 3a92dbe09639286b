/// <summary>
/// The level states the map reads from t_Level.Status (the values of t_LevelStatus): a level just
/// opened, one seen, and one completed with its stars.
/// </summary>
public class LevelInfo
{
	public enum STATUS
	{
		PASSED = 2,
		PERFECT = 3,
		STARS_COLLECTED = 4
	}
}
