/// <summary>
/// Spelled as the "target" text of the card data.
/// </summary>
public enum SRCardCrewMemberTarget {
	NONE,
	ONE,
	TWO,
	ALL
}
