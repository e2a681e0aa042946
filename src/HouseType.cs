/// <summary>
/// The five houses a player can belong to.
/// </summary>
public enum HouseType {
	MILED,
	VIEJO,
	INARI,
	KWAKU,
	ALLARD
}
