/// <summary>
/// A saved profile: one digit a prize slot, 30 slots, and the money won.
/// </summary>
public class UserGamerSetting {

	public string PrizeString;
	public int money;
}
