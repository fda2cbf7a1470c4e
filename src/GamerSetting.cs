/// <summary>
/// One seat of the round. A struct: seats are copied by value into Global.GamerTROIKA.
/// </summary>
public struct GamerSetting {

	public string NameGamer;
	/// <summary>
	/// 0 is a computer player; 1–6 is the saved profile the seat plays for.
	/// </summary>
	public int ID;
	/// <summary>
	/// 1–6, the avatar prefab.
	/// </summary>
	public int IDModel;
	/// <summary>
	/// The computer player's level, 1–4.
	/// </summary>
	public int ModeIntellectual;
	/// <summary>
	/// The round's points.
	/// </summary>
	public int balance;
	public int money;
	/// <summary>
	/// How many of each of the 30 prizes the seat holds.
	/// </summary>
	public int[] PrizeString;
	public bool Selection;
	public bool ModeGamer;
}
