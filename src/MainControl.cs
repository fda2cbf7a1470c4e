using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's ControlObject: loads the six saved profiles, shows their progress and starts a game
/// from Main1's controls.
/// </summary>
public class MainControl : MonoBehaviour {

	/// <summary>
	/// The Text that StartDost fills.
	/// </summary>
	public Transform TextDost;
	/// <summary>
	/// Main1's InputField with the player's name.
	/// </summary>
	public Transform InputName;

	/// <summary>
	/// Reads the keys that Control1.EndPrizeString writes; a profile never saved has 30 zeros and no
	/// money.
	/// </summary>
	void Start()
	{
		Global.SaveUser1 = LoadUser(1);
		Global.SaveUser2 = LoadUser(2);
		Global.SaveUser3 = LoadUser(3);
		Global.SaveUser4 = LoadUser(4);
		Global.SaveUser5 = LoadUser(5);
		Global.SaveUser6 = LoadUser(6);
	}

	UserGamerSetting LoadUser(int id)
	{
		UserGamerSetting user = new UserGamerSetting();
		user.PrizeString = PlayerPrefs.GetString("SaveUser"+id.ToString()+".PrizeString", new string('0', 30));
		user.money = PlayerPrefs.GetInt("SaveUser"+id.ToString()+".money", 0);
		return user;
	}

	/// <summary>
	/// Shows each profile's money and how many prizes it holds.
	/// </summary>
	public void StartDost()
	{
		UserGamerSetting[] users = {Global.SaveUser1, Global.SaveUser2, Global.SaveUser3, Global.SaveUser4, Global.SaveUser5, Global.SaveUser6};
		string text = string.Empty;
		for(int i=0;i<users.Length;i++)
		{
			int prizes = 0;
			foreach(char prize in users[i].PrizeString)
			{
				prizes += prize - '0';
			}
			text += "Игрок "+(i+1).ToString()+": "+users[i].money.ToString()+" руб., призов: "+prizes.ToString()+"\n";
		}
		TextDost.GetComponent<Text>().text = text;
		TextDost.gameObject.SetActive(true);
	}

	/// <summary>
	/// Chooses the saved profile 1–6 that the human plays for.
	/// </summary>
	public void SelectSaveUser(int id)
	{
		Global.CurrentSaveUser = id;
	}

	/// <summary>
	/// Seats the human and two computer players of the given level (1–4) and loads the game scene.
	/// Does nothing until a profile is chosen.
	/// </summary>
	public void StartGame(int ModeIntellectual)
	{
		if(Global.CurrentSaveUser<1)
		return;

		Global.NameUser = InputName.GetComponent<InputField>().text;
		Global.ModeIntellectual = ModeIntellectual;

		Global.Gamer1 = new GamerSetting();
		Global.Gamer1.NameGamer = Global.NameUser;
		Global.Gamer1.ID = Global.CurrentSaveUser;
		Global.Gamer1.IDModel = Global.IDAvatar;
		Global.Gamer2 = Bot("Сергей", Global.IDAvatar%6+1, ModeIntellectual);
		Global.Gamer3 = Bot("Ольга", (Global.IDAvatar+1)%6+1, ModeIntellectual);

		// "new_game" set GuiMode; left set, the menu would ignore every tap when a round returns to it.
		Global.GuiMode = false;
		Application.LoadLevel("game");
	}

	GamerSetting Bot(string name, int IDModel, int ModeIntellectual)
	{
		GamerSetting bot = new GamerSetting();
		bot.NameGamer = name;
		bot.IDModel = IDModel;
		bot.ModeIntellectual = ModeIntellectual;
		return bot;
	}
}
