/*
 * Keeps the game state in a static property whose setter raises onStateChange on every assignment,
 * even when the value is unchanged. Start starts the ad and store managers.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
	public enum GameState { Init, GameMenu, SelectLevel, GameSetting, Guide, Shop, Loading, run, Pause, GameWin, GameOver }
	public static event System.Action<GameState> onStateChange;
	static GameState _gameState;
	public static GameState gameState {
		get { return _gameState; }
		set {
			_gameState = value;
			// Without any subscriber the event is null, and invoking it would throw.
			if (onStateChange != null)
				onStateChange(value);
		}
	}
	public static float shieldProp;
	public static bool useSkill;

	void Start () {
		AdManager.Instance.Start();
		IAPManager.Instance.Start();
	}
}
