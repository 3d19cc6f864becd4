/// <summary>
/// Holds the player's state, Normal or Resurrection, in a static field.
/// </summary>
public class PlayerManager {
	public enum PlayerState { Normal, Resurrection }
	public static PlayerState playerState;
}
