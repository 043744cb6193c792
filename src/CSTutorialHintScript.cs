using UnityEngine;

/// <summary>
/// Holds the pointers a game-play tutorial hint can point at; MAX means no pointer.
/// </summary>
public class CSTutorialHintScript {

	public enum UI_POINTER {
		MAX
	}
}
