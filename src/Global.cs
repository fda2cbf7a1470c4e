/*
 * Static fields, shared by every script without an instance, hold game-wide state: ad flags,
 * players, sound and menu mode, saved users, question text, turn order and the arrays at the end.
 * Only the shown initializers set defaults; the rest start as null, zero or false.
 */
using UnityEngine;
using System.Collections.Generic;


public class Global  {

    public static int StatusUnityAds = 0;
    public static bool AdmobLoad = true;
    public static bool AdmobShow = false;

	public static GamerSetting Gamer1;
	public static GamerSetting Gamer2;
	public static GamerSetting Gamer3;
	
	/// <summary>
	/// ButtonClick overwrites this from the SoundON preference in Awake.
	/// </summary>
	public static bool SoundON = true;
	public static bool ChitPrizeON =false;
	
	public static bool sit_down = true;
	public static bool runFlag = false;		
	public static bool prizeFlag = false;			
	public static bool BoxFlag = false;

	/// <summary>
	/// Six slots, each null until assigned.
	/// </summary>
	public static GamerSetting[] GamerTROIKA = new GamerSetting[6];
	/// <summary>
	/// ButtonClick ignores menu clicks while this is true, and sets it when new_game is hit.
	/// </summary>
	public static bool GuiMode = false;


	public static int CurrentSelectionUserMain;

	public static int IDAvatar = 1;
	public static string NameUser = string.Empty;
	

	public static bool ModeHuman = false;			
	public static int ModeIntellectual = 0;		
	public static int IDUs = 0;
	
	/// <summary>
	/// Starts empty; SaveUser1 to SaveUser6 are separate fields, not entries in this list.
	/// </summary>
	public static List<UserGamerSetting> SaveUserCollection = new List<UserGamerSetting>() {};
	public static UserGamerSetting SaveUser1;
	
	public static UserGamerSetting SaveUser2;	
	public static UserGamerSetting SaveUser3;	
	public static UserGamerSetting SaveUser4;	
	public static UserGamerSetting SaveUser5;	
	public static UserGamerSetting SaveUser6;

	public static int CurrentSaveUser = 0;


	public static string[] MassQuestions;
	public static string Question;
	public static string Answer;
	public static string dopText;

	public static bool MassQuestionsEnd = false;

	public static int ModeGameTroika = 1;
	public static int UserHod = 1;

	public static bool User1Active = true;
	public static bool User2Active = true;
	public static bool User3Active = true;

	public static int ModeGameActive = 1;

	public static bool RotateBarabanTrue = false;


	//tro4ka busket
	public static int[] IDMassOtkrBukv;
	public static string[] OtkrBukv;
	public static bool[] UGOtkrBukv;

	public static int ColUgBukvSumma = 0;
	public static int ColUgBukvCurrent = 0;
	public static int ColUgBukvCurrentEnabled = 0;

	public static bool OtkrBukvRUN = false;
}
