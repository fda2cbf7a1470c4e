/// <summary>
/// The purchases the player owns; Store[0] is the ad-free purchase. Nothing buys them here, so all
/// stay false.
/// </summary>
public class GlobalStore {

	public static bool[] Store = new bool[1];
}
