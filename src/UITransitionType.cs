/// <summary>
/// Two transition kinds: none, or sliding down.
/// </summary>
public enum UITransitionType {
	NONE,
	SLIDEDOWN
}
