/// <summary>
/// Maps each HouseType to its display name; ALLARD and any value not listed both give House Allard.
/// </summary>
public class HouseTypeNames {
	public static string FriendlyName(HouseType houseType) {
		switch (houseType) {
		case HouseType.INARI:
			return "House Inari";
		case HouseType.KWAKU:
			return "House Kwaku";
		case HouseType.MILED:
			return "House Miled";
		case HouseType.VIEJO:
			return "House Viejo";
		case HouseType.ALLARD:
		default:
			return "House Allard";
		}
	}
}
