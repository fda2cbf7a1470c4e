/*
 * Runs one round of a letter-guessing wheel game in a Unity scene for three seated players, each
 * either human or bot. A numeric mode in Global.ModeGameActive drives everything. ModeGameActive
 * and ModeBOTGameActive show the UI for the current mode, UI buttons call SetStateModeGame and its
 * siblings to move on, BarTreatment turns the wheel's angle into a new mode, and NazvBukvs and
 * NazvSlovo score named letters and words. Seats are indexed 1 to 3 by Global.UserHod, matching
 * UserAvatar, UserAnimator and Global.Gamer1 to Gamer3; a gamer whose ID is 0 is driven by timed
 * coroutines instead of input. Prize counts and money are loaded from the six saved users at Start
 * and written back to PlayerPrefs by EndPrizeString before the scene hands over to a menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Control1 : MonoBehaviour {
	/// <summary>
	/// runFlag, prizeFlag and sit_down are copied into Global on every FixedUpdate, so setting them
	/// here or in the inspector is how this component publishes them; sit_down is cleared once mode
	/// 9 is reached.
	/// </summary>
	public bool runFlag=false;
	public bool prizeFlag=false;
	public bool sit_down=true;
	/// <summary>
	/// Sprites indexed by prize id: SetOtvetPriz shows PrizPref[CurrentPriz] for a goods prize and
	/// PrizPref[0] for the money image, so ids 1 to 29 and entry 0 all need sprites.
	/// </summary>
	public Sprite[] PrizPref;
	public Transform PanelPrizVariant;
	public Transform ImagePriz;
	public Transform CarryPriz;
	public Transform Yashik;
	/// <summary>
	/// Avatar prefabs picked by IDModel - 1, so IDModel 1 to 6 needs six entries; Start returns
	/// early for any other IDModel.
	/// </summary>
	public Transform[] UserAvatarPref;
	/// <summary>
	/// Slot 0 is unused; slots 1 to 3 hold the spawned avatars, as do the animator and state arrays
	/// below, so all three can be indexed directly by Global.UserHod.
	/// </summary>
	public Transform[] UserAvatar=new Transform[4];
	private Animator[] UserAnimator=new Animator[4];
	private AnimatorStateInfo[] stateInfo = new AnimatorStateInfo[4];
	/// <summary>
	/// Hash of the wheel-spin animator state; FixedUpdate compares the spinning avatar's current
	/// state against it to clear the Barab bool once that state has been entered.
	/// </summary>
	private int idBarab = Animator.StringToHash("Base Layer.barab");
	public Transform GamePos1;
	public Transform GamePos2;
	public Transform GamePos3;
	public Transform ListenKubovich;
	public string Question;
	public string Answer;
	private int ColUgBukv=0;
	public Transform TalkUser;
	public Transform Variant1;
	public Transform VariantSlovo;
	public Transform letters;
	public Transform[] bukvs;
	public Transform GUI1;
	public Transform baraban;
	public Transform AlfavitPanel;
	/// <summary>
	/// Point value of the sector the wheel stopped on. NazvBukvs multiplies it by the number of
	/// matching letters; on the doubling sector it holds the player's own balance instead.
	/// </summary>
	private int balanceCurrent=0;
	public Transform LetterFlag1Pref;
	/// <summary>
	/// Reallocated on every successful reveal to exactly the number of letters opened, one spawned
	/// flag per opened letter.
	/// </summary>
	public Transform[] LetterFlag1;
	/// <summary>
	/// Current offer in the prize exchange: starts at 1000 and doubles on each refusal.
	/// </summary>
	private int CurrentSummPriz=0;
	private int CurrentPriz=0;
	/// <summary>
	/// Set true by SetOtvetPriz(1) and false by SetOtvetPriz(2); SetStateModePriz8 reads it to
	/// choose between removing the player (true) and passing the turn (false).
	/// </summary>
	private bool PrizDengi=false;
	public Transform SelectionPrizePanel;
	public Transform PrizeTablo;
	/// <summary>
	/// Index 0 is skipped by every loop, so entries 1 to 27 are the prize toggles that
	/// GetBalanceCheck and GetCheckPrizeID translate into a cost and a prize id.
	/// </summary>
	public Transform[] PrizeCheck=new Transform[28];
	public Transform TextOchki;
	public Transform PanelSelectSuperIgra;
	public Transform Variant4;
	/// <summary>
	/// Scroll position of the prize list, kept between 0 and 1 by Update and passed to ScrollPrize.
	/// </summary>
	float x=0;
	
	public Sprite CheckImage;
	/// <summary>
	/// Letter a bot will name after its spin; an empty string makes NazvBukvBot pick a random
	/// still-visible letter.
	/// </summary>
	string bukvtBOT=string.Empty;
	/// <summary>
	/// Set while SetStateModeGameBot waits to advance a bot's turn.
	/// </summary>
	bool BotHodWait=false;
	
	public AudioSource AudioSource1;
	public AudioClip WaveStart;
	public AudioClip WaveBankrupt;
	public AudioClip WaveWinner;
	public AudioClip WaveScoresx2;
	public AudioClip WaveWrongLetter;
	public AudioClip WaveSectorpriz;
	
	/// <summary>
	/// Gives each of the three gamers a fresh 30-slot prize array. When the gamer's ID is 1 to 6,
	/// it then replaces the array and the money with the matching SaveUser record decoded by
	/// GetINTPrize, so the array length follows the saved string, one slot per character. Any other
	/// ID, such as 0 for a bot, keeps the zeroed array and whatever money it already had.
	/// </summary>
	private void StartPrizeString()
	{
		Global.Gamer1.PrizeString=new int[30];
		Global.Gamer2.PrizeString=new int[30];
		Global.Gamer3.PrizeString=new int[30];
		
		if(Global.Gamer1.ID==1){
		Global.Gamer1.PrizeString=GetINTPrize(Global.SaveUser1.PrizeString);
		Global.Gamer1.money=Global.SaveUser1.money;
		}else if(Global.Gamer1.ID==2)
		{
		Global.Gamer1.PrizeString=GetINTPrize(Global.SaveUser2.PrizeString);
		Global.Gamer1.money=Global.SaveUser2.money;
		}
		else if(Global.Gamer1.ID==3)
		{
		Global.Gamer1.PrizeString=GetINTPrize(Global.SaveUser3.PrizeString);
		Global.Gamer1.money=Global.SaveUser3.money;
		}
		else if(Global.Gamer1.ID==4)
		{
		Global.Gamer1.PrizeString=GetINTPrize(Global.SaveUser4.PrizeString);
		Global.Gamer1.money=Global.SaveUser4.money;
		}
		else if(Global.Gamer1.ID==5)
		{
		Global.Gamer1.PrizeString=GetINTPrize(Global.SaveUser5.PrizeString);
		Global.Gamer1.money=Global.SaveUser5.money;
		}
		else if(Global.Gamer1.ID==6)
		{
		Global.Gamer1.PrizeString=GetINTPrize(Global.SaveUser6.PrizeString);
		Global.Gamer1.money=Global.SaveUser6.money;
		}
		
		
		if(Global.Gamer2.ID==1){
		Global.Gamer2.PrizeString=GetINTPrize(Global.SaveUser1.PrizeString);
		Global.Gamer2.money=Global.SaveUser1.money;
		}else if(Global.Gamer2.ID==2)
		{
		Global.Gamer2.PrizeString=GetINTPrize(Global.SaveUser2.PrizeString);
		Global.Gamer2.money=Global.SaveUser2.money;
		}
		else if(Global.Gamer2.ID==3)
		{
		Global.Gamer2.PrizeString=GetINTPrize(Global.SaveUser3.PrizeString);
		Global.Gamer2.money=Global.SaveUser3.money;
		}
		else if(Global.Gamer2.ID==4)
		{
		Global.Gamer2.PrizeString=GetINTPrize(Global.SaveUser4.PrizeString);
		Global.Gamer2.money=Global.SaveUser4.money;
		}
		else if(Global.Gamer2.ID==5)
		{
		Global.Gamer2.PrizeString=GetINTPrize(Global.SaveUser5.PrizeString);
		Global.Gamer2.money=Global.SaveUser5.money;
		}
		else if(Global.Gamer2.ID==6)
		{
		Global.Gamer2.PrizeString=GetINTPrize(Global.SaveUser6.PrizeString);
		Global.Gamer2.money=Global.SaveUser6.money;
		}
		
		
		if(Global.Gamer3.ID==1){
		Global.Gamer3.PrizeString=GetINTPrize(Global.SaveUser1.PrizeString);
		Global.Gamer3.money=Global.SaveUser1.money;
		}else if(Global.Gamer3.ID==2)
		{
		Global.Gamer3.PrizeString=GetINTPrize(Global.SaveUser2.PrizeString);
		Global.Gamer3.money=Global.SaveUser2.money;
		}
		else if(Global.Gamer3.ID==3)
		{
		Global.Gamer3.PrizeString=GetINTPrize(Global.SaveUser3.PrizeString);
		Global.Gamer3.money=Global.SaveUser3.money;
		}
		else if(Global.Gamer3.ID==4)
		{
		Global.Gamer3.PrizeString=GetINTPrize(Global.SaveUser4.PrizeString);
		Global.Gamer3.money=Global.SaveUser4.money;
		}
		else if(Global.Gamer3.ID==5)
		{
		Global.Gamer3.PrizeString=GetINTPrize(Global.SaveUser5.PrizeString);
		Global.Gamer3.money=Global.SaveUser5.money;
		}
		else if(Global.Gamer3.ID==6)
		{
		Global.Gamer3.PrizeString=GetINTPrize(Global.SaveUser6.PrizeString);
		Global.Gamer3.money=Global.SaveUser6.money;
		}
	}
	
	/// <summary>
	/// Mirror of StartPrizeString: encodes each gamer's counts back into the SaveUser record chosen
	/// by ID, then persists all six records. If two gamers share an ID, the later one wins (Gamer3
	/// over Gamer2 over Gamer1). Gamers with an ID outside 1 to 6 are not saved.
	/// </summary>
	private void EndPrizeString()
	{
		if(Global.Gamer1.ID==1){
		Global.SaveUser1.PrizeString=GetStringPrize(Global.Gamer1.PrizeString);
		Global.SaveUser1.money=Global.Gamer1.money;
		}else if(Global.Gamer1.ID==2)
		{
		Global.SaveUser2.PrizeString=GetStringPrize(Global.Gamer1.PrizeString);
		Global.SaveUser2.money=Global.Gamer1.money;
		}
		else if(Global.Gamer1.ID==3)
		{
		Global.SaveUser3.PrizeString=GetStringPrize(Global.Gamer1.PrizeString);
		Global.SaveUser3.money=Global.Gamer1.money;
		}
		else if(Global.Gamer1.ID==4)
		{
		Global.SaveUser4.PrizeString=GetStringPrize(Global.Gamer1.PrizeString);
		Global.SaveUser4.money=Global.Gamer1.money;
		}
		else if(Global.Gamer1.ID==5)
		{
		Global.SaveUser5.PrizeString=GetStringPrize(Global.Gamer1.PrizeString);
		Global.SaveUser5.money=Global.Gamer1.money;
		}
		else if(Global.Gamer1.ID==6)
		{
		Global.SaveUser6.PrizeString=GetStringPrize(Global.Gamer1.PrizeString);
		Global.SaveUser6.money=Global.Gamer1.money;
		}
		
		
		if(Global.Gamer2.ID==1){
		Global.SaveUser1.PrizeString=GetStringPrize(Global.Gamer2.PrizeString);
		Global.SaveUser1.money=Global.Gamer2.money;
		}else if(Global.Gamer2.ID==2)
		{
		Global.SaveUser2.PrizeString=GetStringPrize(Global.Gamer2.PrizeString);
		Global.SaveUser2.money=Global.Gamer2.money;
		}
		else if(Global.Gamer2.ID==3)
		{
		Global.SaveUser3.PrizeString=GetStringPrize(Global.Gamer2.PrizeString);
		Global.SaveUser3.money=Global.Gamer2.money;
		}
		else if(Global.Gamer2.ID==4)
		{
		Global.SaveUser4.PrizeString=GetStringPrize(Global.Gamer2.PrizeString);
		Global.SaveUser4.money=Global.Gamer2.money;
		}
		else if(Global.Gamer2.ID==5)
		{
		Global.SaveUser5.PrizeString=GetStringPrize(Global.Gamer2.PrizeString);
		Global.SaveUser5.money=Global.Gamer2.money;
		}
		else if(Global.Gamer2.ID==6)
		{
		Global.SaveUser6.PrizeString=GetStringPrize(Global.Gamer2.PrizeString);
		Global.SaveUser6.money=Global.Gamer2.money;
		}
		
		
		if(Global.Gamer3.ID==1){
		Global.SaveUser1.PrizeString=GetStringPrize(Global.Gamer3.PrizeString);
		Global.SaveUser1.money=Global.Gamer3.money;
		}else if(Global.Gamer3.ID==2)
		{
		Global.SaveUser2.PrizeString=GetStringPrize(Global.Gamer3.PrizeString);
		Global.SaveUser2.money=Global.Gamer3.money;
		}
		else if(Global.Gamer3.ID==3)
		{
		Global.SaveUser3.PrizeString=GetStringPrize(Global.Gamer3.PrizeString);
		Global.SaveUser3.money=Global.Gamer3.money;
		}
		else if(Global.Gamer3.ID==4)
		{
		Global.SaveUser4.PrizeString=GetStringPrize(Global.Gamer3.PrizeString);
		Global.SaveUser4.money=Global.Gamer3.money;
		}
		else if(Global.Gamer3.ID==5)
		{
		Global.SaveUser5.PrizeString=GetStringPrize(Global.Gamer3.PrizeString);
		Global.SaveUser5.money=Global.Gamer3.money;
		}
		else if(Global.Gamer3.ID==6)
		{
		Global.SaveUser6.PrizeString=GetStringPrize(Global.Gamer3.PrizeString);
		Global.SaveUser6.money=Global.Gamer3.money;
		}
		
		
		// All six records are written, not only the ones touched above, so records for users not
		// seated this round are stored as they currently are in memory.
		PlayerPrefs.SetString("SaveUser1.PrizeString",Global.SaveUser1.PrizeString);
		PlayerPrefs.SetString("SaveUser2.PrizeString",Global.SaveUser2.PrizeString);
		PlayerPrefs.SetString("SaveUser3.PrizeString",Global.SaveUser3.PrizeString);
		PlayerPrefs.SetString("SaveUser4.PrizeString",Global.SaveUser4.PrizeString);
		PlayerPrefs.SetString("SaveUser5.PrizeString",Global.SaveUser5.PrizeString);
		PlayerPrefs.SetString("SaveUser6.PrizeString",Global.SaveUser6.PrizeString);
		
		PlayerPrefs.SetInt("SaveUser1.money",Global.SaveUser1.money);
		PlayerPrefs.SetInt("SaveUser2.money",Global.SaveUser2.money);
		PlayerPrefs.SetInt("SaveUser3.money",Global.SaveUser3.money);
		PlayerPrefs.SetInt("SaveUser4.money",Global.SaveUser4.money);
		PlayerPrefs.SetInt("SaveUser5.money",Global.SaveUser5.money);
		PlayerPrefs.SetInt("SaveUser6.money",Global.SaveUser6.money);
		
		// Flushes PlayerPrefs to disk now rather than when the application quits.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Builds the round: clears the prize toggles, spawns the three avatars, picks a question,
	/// sizes the UI, lays out letter slots and enters mode 1. Nothing is set up when any IDModel
	/// lies outside 1 to 6, because the method returns before spawning.
	/// </summary>
	void Start () 
	{
		for(int i=1;i<PrizeCheck.Length;i++)
		{
			PrizeCheck[i].GetComponent<Toggle>().isOn=false;
		}
		
		// Running count of opened positions; NazvBukvs and NazvSlovo compare it with Answer.Length
		// to detect a solved word.
		Global.ColUgBukvSumma=0;
		
		if(Global.Gamer1.IDModel<1 || Global.Gamer1.IDModel>6)
		return;
		if(Global.Gamer2.IDModel<1 || Global.Gamer2.IDModel>6)
		return;
		if(Global.Gamer3.IDModel<1 || Global.Gamer3.IDModel>6)
		return;
		
		// Loaded before any scoring, so prize increments made during the round land on top of the
		// saved counts.
		StartPrizeString();
		
		UserAvatar[1]= Instantiate(UserAvatarPref[Global.Gamer1.IDModel-1], Vector3.zero, Quaternion.identity) as Transform;
        UserAvatar[1].parent=GamePos1;
        UserAvatar[1].localPosition=Vector3.zero;
        UserAvatar[1].localRotation = Quaternion.identity;
		UserAnimator[1] = UserAvatar[1].GetComponent<Animator>();
		// The camera orbits seat 1 first; SetNextUserHod retargets it on every turn change.
		Camera.main.GetComponent<MouseOrbit22>().target=UserAvatar[1].GetComponent<PointRotatoinCamera>().PointRotation;
		Camera.main.GetComponent<MouseOrbit22>().targetParentRay=UserAvatar[1];
		
		UserAvatar[2]= Instantiate(UserAvatarPref[Global.Gamer2.IDModel-1], Vector3.zero, Quaternion.identity) as Transform;
        UserAvatar[2].parent=GamePos2;
        UserAvatar[2].localPosition=Vector3.zero;
        UserAvatar[2].localRotation = Quaternion.identity;
		UserAnimator[2] = UserAvatar[2].GetComponent<Animator>();
		
		UserAvatar[3]= Instantiate(UserAvatarPref[Global.Gamer3.IDModel-1], Vector3.zero, Quaternion.identity) as Transform;
        UserAvatar[3].parent=GamePos3;
        UserAvatar[3].localPosition=Vector3.zero;
        UserAvatar[3].localRotation = Quaternion.identity;
		UserAnimator[3] = UserAvatar[3].GetComponent<Animator>();
		
		stateInfo[1] = UserAnimator[1].GetCurrentAnimatorStateInfo(0);
		stateInfo[2] = UserAnimator[2].GetCurrentAnimatorStateInfo(0);
		stateInfo[3] = UserAnimator[3].GetCurrentAnimatorStateInfo(0);
		
		// Staggered delays of 0.35, 2.55 and 5.95 seconds make each avatar switch to its idle
		// animation at a different moment.
		StartCoroutine(InitAnim1(UserAnimator[1],0.35f));
		StartCoroutine(InitAnim1(UserAnimator[2],2.55f));
		StartCoroutine(InitAnim1(UserAnimator[3],5.95f));
		
		
		// RandomQuestions must run before Global.Question and Global.Answer are read on the next
		// lines.
		GetComponent<BaseQuestions>().RandomQuestions();
		
		Question=Global.Question;
		Answer=Global.Answer;
		
		// One flag per answer character, all false, because nothing is opened yet. Its length must
		// equal Answer.Length, since NazvSlovo and Update index it by answer position.
		Global.UGOtkrBukv=new bool[Answer.Length];
		for(int t=0;t<Answer.Length;t++)
		{
			Global.UGOtkrBukv[t]=false;
		}
		
		// Widens the question panel with the text. A 30-character question gets 300 units; a
		// 20-character one would get 200 and is raised to the 240 minimum. Questions of 52
		// characters or more keep the panel's existing width.
		if(Question.Length<52)
		{
			float RectLingWidth=Question.Length*10;
			if(RectLingWidth<240)
			RectLingWidth=240;
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(RectLingWidth, 20);
		}
		Global.ModeGameActive=1;
		print("режим 1 при старте");
		
		// Letter slots must exist before any reveal, because NazvBukvs reads their positions.
		SetBukvs();
		ModeGameActive();
		
		SoundPlay(WaveStart);
	}
	
		
	/// <summary>
	/// Decodes one prize count per character, so "0203" becomes {0,2,0,3}. An empty string yields
	/// an empty array, and a non-digit character makes Convert throw.
	/// </summary>
	int[] GetINTPrize(string stroka)
	{
		int[] massINTPrize=new int[stroka.Length];
		for(int i=0;i<stroka.Length;i++)
		{
			massINTPrize[i]=System.Convert.ToInt16(stroka.Substring(i, 1));
		}
		return massINTPrize;
	}
	
	/// <summary>
	/// Inverse of GetINTPrize: {0,2,0,3} becomes "0203". Positions line up with GetINTPrize only
	/// while every count is a single digit, since a count of 12 adds two characters.
	/// </summary>
	string GetStringPrize(int[] intprize)
	{
		string StringPrize=string.Empty;
		for(int i=0;i<intprize.Length;i++)
		{
			StringPrize=StringPrize+intprize[i].ToString();
		}
		return StringPrize;
	}
	
	/// <summary>
	/// Returns the first letter in GetTableVerID order whose AlfavitPanel child is still active,
	/// meaning it has not been named this round. The panel is switched on for the check and off
	/// again before returning. When no letter is active, the panel stays on and an empty string
	/// comes back, which NazvBukvBot treats as a request for a random letter.
	/// </summary>
	string GetBukvTable()
	{
		Transform bukvpanel=null;
		AlfavitPanel.gameObject.SetActive(true);
		for(int i=0;i<32;i++)
		{
			string tb=GetTableVerID(i);
			bukvpanel=GetBukPanel(tb);
			if(bukvpanel.gameObject.active)
			{
				AlfavitPanel.gameObject.SetActive(false);
				return tb;
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Finds the first answer position not yet opened and returns its character, with the position
	/// in iID. With positions 0 and 1 opened, it returns Answer[2] and iID 2. When every position
	/// is opened, iID is Answer.Length and the result is empty.
	/// </summary>
	string GetNextBukvON(out int iID)
	{
		int i=0;
		for(i=0;i<Answer.Length;i++)
		{
			if(!Global.UGOtkrBukv[i])
			{
				iID=i;
				return Answer.Substring(i, 1);
			}
		}
		
		iID=i;
		return string.Empty;
	}
	
	/// <summary>
	/// Fixed order in which bots try letters through GetBukvTable: ids 0 to 31 map to single
	/// uppercase letters and any other id to an empty string. Ё is not in this list, though
	/// GetBukPanel handles it.
	/// </summary>
	string GetTableVerID(int id)
	{
		if(id==0)
		return "А";
		if(id==1)
		return "О";
		if(id==2)
		return "И";
		if(id==3)
		return "Р";
		if(id==4)
		return "Е";
		if(id==5)
		return "Н";
		if(id==6)
		return "Т";
		if(id==7)
		return "К";
		if(id==8)
		return "Л";
		if(id==9)
		return "С";
		if(id==10)
		return "М";
		if(id==11)
		return "В";
		if(id==12)
		return "П";
		if(id==13)
		return "Д";
		if(id==14)
		return "У";
		if(id==15)
		return "Б";
		if(id==16)
		return "Г";
		if(id==17)
		return "Я";
		if(id==18)
		return "З";
		if(id==19)
		return "Ь";
		if(id==20)
		return "Ф";
		if(id==21)
		return "Ц";
		if(id==22)
		return "Ш";
		if(id==23)
		return "Х";
		if(id==24)
		return "Й";
		if(id==25)
		return "Ч";
		if(id==26)
		return "Ы";
		if(id==27)
		return "Ж";
		if(id==28)
		return "Э";
		if(id==29)
		return "Ю";
		if(id==30)
		return "Щ";
		if(id==31)
		return "Ъ";
		
		return string.Empty;
	}
	
	/// <summary>
	/// Waits, then switches the avatar to its idle animation; Start runs three of these with
	/// different delays.
	/// </summary>
	IEnumerator InitAnim1(Animator Pers, float TimeWait)
	{
	yield return new WaitForSeconds(TimeWait);
	Pers.SetBool("StartIdle", true);
	}
	
	/// <summary>
	/// Hides the bot's speech bubble three seconds after it announces a spin.
	/// </summary>
	IEnumerator OffTalkUser()
	{
	yield return new WaitForSeconds(3);
	
	TalkUser.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Keeps the bot's announced letter on screen for four seconds, then scores it through
	/// NazvBukvs.
	/// </summary>
	IEnumerator OffTalkUser1(string bukvt)
	{
	yield return new WaitForSeconds(4);
	
	TalkUser.gameObject.SetActive(false);
	
	NazvBukvs(bukvt);
	}
	
	/// <summary>
	/// In modes 6 and 63 the bot waits four seconds so the prompt can be read before it answers.
	/// </summary>
	IEnumerator RandomNazvBukvBotStart(string bukvt1)
	{
	yield return new WaitForSeconds(4);
	
	NazvBukvBot(bukvt1);
	
	}
	
	IEnumerator RandomNazvSlovoBotStart()
	{
	yield return new WaitForSeconds(3);
	
	TalkUser.gameObject.SetActive(false);
	
	NazvSlovo();
	}
	
	/// <summary>
	/// The bot types the correct answer into the word field and says it aloud, so a bot that
	/// chooses to name the word always succeeds when NazvSlovo runs three seconds later.
	/// </summary>
	IEnumerator RandomNazvSlovoBotStart1()
	{
	yield return new WaitForSeconds(3);

	VariantSlovo.GetChild(0).GetComponent<InputField>().text=Answer;
	TalkUser.GetChild(0).GetComponent<Text>().text=Answer;
	StartCoroutine (RandomNazvSlovoBotStart());
	
	}
	
	/// <summary>
	/// Bot path of the plus sector. After three seconds the bot asks for the first unopened
	/// position, shown 1-based (position 2 becomes "3"), and ONBUKVEnd opens that letter.
	/// </summary>
	IEnumerator ONBUKVStart()
	{
	yield return new WaitForSeconds(3);
		int iID=0;
		string otkrbuk=GetNextBukvON(out iID);
		iID++;
		ListenKubovich.gameObject.SetActive(false);
		TalkUser.gameObject.SetActive(true);
		TalkUser.GetChild(0).GetComponent<Text>().text="Откройте "+iID.ToString()+" букву!";
		StartCoroutine (ONBUKVEnd(otkrbuk));

	}
	
	IEnumerator ONBUKVEnd(string otkrbuk)
	{
	yield return new WaitForSeconds(2);
	// Mode 51 tells NazvBukvs this reveal comes from the plus sector. It shortens the message and
	// skips the camera move, and because balanceCurrent is 0 here, no points are added.
	Global.ModeGameActive=51;
	TalkUser.gameObject.SetActive(false);
	NazvBukvs(otkrbuk);
	}
	
	
	IEnumerator ModeBOTGameActiveStart()
	{
	yield return new WaitForSeconds(2);
	ModeBOTGameActive();
	}
	
	/// <summary>
	/// Chooses and announces a bot's letter. With an empty argument it draws child indexes 0 to 32
	/// until it hits an active AlfavitPanel child, so at least one must still be active; otherwise
	/// it uses the given letter. Either way the letter's panel child is hidden so it cannot be
	/// chosen again, and OffTalkUser1 scores it four seconds later.
	/// </summary>
	void NazvBukvBot(string bukvt1)
	{
		string bukvfin=string.Empty;
		if(bukvt1==string.Empty)
		{
		//Randomize bukv
		int rbukv=0;
		bool nopanelbukv=true;
		AlfavitPanel.gameObject.SetActive(true);
		do{
			rbukv=Random.Range(0,33);
			if(AlfavitPanel.GetChild(rbukv).gameObject.active)
			{
				nopanelbukv=false;
			}
			else
			{
				nopanelbukv=true;
			}
		}while(nopanelbukv);
		
		AlfavitPanel.gameObject.SetActive(false);
		
		
		// The letter is read from the child's Text, so each AlfavitPanel child must carry a Text
		// holding its letter.
		bukvfin=AlfavitPanel.GetChild(rbukv).GetComponent<Text>().text;
		
		AlfavitPanel.GetChild(rbukv).gameObject.SetActive(false);
		}
		else
		{
		Transform bukvpanel=GetBukPanel(bukvt1);
		bukvpanel.gameObject.SetActive(false);
		bukvfin=bukvt1;
		}
		
		
		ListenKubovich.gameObject.SetActive(false);
		TalkUser.gameObject.SetActive(true);
		TalkUser.GetChild(0).GetComponent<Text>().text="Буква "+bukvfin+"!";
		
	
		StartCoroutine (OffTalkUser1(bukvfin));
		
	
	}
	
	/// <summary>
	/// Bot counterpart of ModeGameActive, reached through ModeBOTGameActiveStart whenever the
	/// current gamer has ID 0 and the mode is neither 1 nor 81. In mode 2 it picks an action by
	/// ModeIntellectual. Mode 3 spins, mode 4 hides the panels, and modes 5, 6 and 63 schedule the
	/// bot's answer. Turn passes in modes 60 and 61 come from FixedUpdate's timer instead.
	/// </summary>
	public void ModeBOTGameActive()
	{
	
		if(Global.ModeGameActive==2)
		{
		VariantSlovo.gameObject.SetActive(false);
		ListenKubovich.gameObject.SetActive(false);
		TalkUser.gameObject.SetActive(true);
		// Points the speech bubble at the current seat's avatar; each GamePos must hold the
		// spawned avatar as its first child.
		Transform curpl=GamePos1;
		if(Global.UserHod==1)
		curpl=GamePos1;
		if(Global.UserHod==2)
		curpl=GamePos2;
		if(Global.UserHod==3)
		curpl=GamePos3;
		TalkUser.GetComponent<BallonTipScript>().target=curpl.GetChild(0);

		
		GamerSetting tecgamer  = GetcurrentGamer();
		// Level 1 always spins and later names a random letter.
		if(tecgamer.ModeIntellectual==1)
		{
		TalkUser.GetChild(0).GetComponent<Text>().text="Кручу барабан!";
		bukvtBOT=string.Empty;
		Global.ModeGameActive=3;
		RotateBarab();
		StartCoroutine (OffTalkUser());
		
		}
		else if(tecgamer.ModeIntellectual==2)
		{
			// Random.Range with int bounds excludes the upper one, so this draws 0 to 100. In 11
			// of 101 outcomes (0 to 10) the bot names the word; in the rest it spins and later
			// names the next GetBukvTable letter.
			int nepolez=Random.Range(0,101);
			if(nepolez>=0 && nepolez<=10)
			{
			TalkUser.GetChild(0).GetComponent<Text>().text="Назову слово!";
			StartCoroutine (RandomNazvSlovoBotStart1());
			}
			else
			{
			TalkUser.GetChild(0).GetComponent<Text>().text="Кручу барабан!";
			bukvtBOT=GetBukvTable();
			Global.ModeGameActive=3;
			RotateBarab();
			StartCoroutine (OffTalkUser());
			}
		}
		else if(tecgamer.ModeIntellectual==3)
		{
			// Draw 0 to 100: 0 to 15 (16 outcomes) names the word, 16 to 25 (10 outcomes) spins
			// and later names a letter known to be in the answer, and the remaining 75 spin with a
			// GetBukvTable letter.
			int nepolez=Random.Range(0,101);
			if(nepolez>=0 && nepolez<=15)
			{
			TalkUser.GetChild(0).GetComponent<Text>().text="Назову слово!";
			StartCoroutine (RandomNazvSlovoBotStart1());
			}
			else if(nepolez>=0 && nepolez<=25)
			{
			TalkUser.GetChild(0).GetComponent<Text>().text="Кручу барабан!";
			int iD;
			bukvtBOT=GetNextBukvON(out iD);
			Global.ModeGameActive=3;
			RotateBarab();
			StartCoroutine (OffTalkUser());
			}
			else
			{
			TalkUser.GetChild(0).GetComponent<Text>().text="Кручу барабан!";
			bukvtBOT=GetBukvTable();
			Global.ModeGameActive=3;
			RotateBarab();
			StartCoroutine (OffTalkUser());
			}
		}
		else if(tecgamer.ModeIntellectual==4)
		{
			// Same scheme with wider bands: 26 of 101 outcomes name the word and 20 spin with a
			// letter taken from the answer.
			int nepolez=Random.Range(0,101);
			if(nepolez>=0 && nepolez<=25)
			{
			TalkUser.GetChild(0).GetComponent<Text>().text="Назову слово!";
			StartCoroutine (RandomNazvSlovoBotStart1());
			}
			else if(nepolez>=0 && nepolez<=45)
			{
			TalkUser.GetChild(0).GetComponent<Text>().text="Кручу барабан!";
			int iD;
			bukvtBOT=GetNextBukvON(out iD);
			Global.ModeGameActive=3;
			RotateBarab();
			StartCoroutine (OffTalkUser());
			}
			else
			{
			TalkUser.GetChild(0).GetComponent<Text>().text="Кручу барабан!";
			bukvtBOT=GetBukvTable();
			Global.ModeGameActive=3;
			RotateBarab();
			StartCoroutine (OffTalkUser());
			}
		}
		}
		else if(Global.ModeGameActive==3)
		{
		RotateBarab();
		}
		else if(Global.ModeGameActive==4)
		{
		ListenKubovich.gameObject.SetActive(false);
		Variant1.gameObject.SetActive(false);
		VariantSlovo.gameObject.SetActive(false);
		}
		else if(Global.ModeGameActive==5)
		{
		ListenKubovich.GetChild(0).GetComponent<Text>().text="Сектор плюс на барабане! Какую букву вы хотите открыть?";
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(280, 20);
		ListenKubovich.gameObject.SetActive(true);
		
		
		StartCoroutine (ONBUKVStart());
		}
		else if(Global.ModeGameActive==6)
		{
		ListenKubovich.GetChild(0).GetComponent<Text>().text=balanceCurrent.ToString()+" очков, буква?";
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(240, 20);
		ListenKubovich.gameObject.SetActive(true);
		AlfavitPanel.gameObject.SetActive(false);
		
		// bukvtBOT was fixed in mode 2 before the spin, so the named letter does not depend on the
		// sector.
		StartCoroutine (RandomNazvBukvBotStart(bukvtBOT));

		}
		else if(Global.ModeGameActive==63)
		{
		ListenKubovich.GetChild(0).GetComponent<Text>().text="Ваши очки умножаются на 2! Буква?";
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(240, 20);
		ListenKubovich.gameObject.SetActive(true);
		AlfavitPanel.gameObject.SetActive(false);
		
		StartCoroutine (RandomNazvBukvBotStart(bukvtBOT));
		
		}
	}
	
	/// <summary>
	/// Starts the spin animation on the current avatar and the wheel's random rotation; FixedUpdate
	/// clears the Barab bool once the animator enters the spin state.
	/// </summary>
	void RotateBarab()
	{
		VariantSlovo.gameObject.SetActive(false);
		Variant1.gameObject.SetActive(false);
		UserAnimator[Global.UserHod].SetBool("Barab", true);
		baraban.GetComponent<RotateObject>().StartRandomRotate();
	}
	
	/// <summary>
	/// Returns the gamer for Global.UserHod 1 to 3, and Gamer1 for any other value.
	/// </summary>
	GamerSetting GetcurrentGamer()
	{
		GamerSetting tecgamer = Global.Gamer1;
		if(Global.UserHod==1)
		tecgamer=Global.Gamer1;
		if(Global.UserHod==2)
		tecgamer=Global.Gamer2;
		if(Global.UserHod==3)
		tecgamer=Global.Gamer3;
		
		return tecgamer;
	}
	
	/// <summary>
	/// Shows the UI for the current mode to a human player. For a bot it defers to
	/// ModeBOTGameActive two seconds later, except in mode 1, where the question is shown to
	/// everyone, and mode 81, where the prize sector plays out the same way for both.
	/// </summary>
	public void ModeGameActive()
	{
		GamerSetting tecgamer  = GetcurrentGamer();
		
		if(tecgamer.ID==0 && Global.ModeGameActive!=1 && Global.ModeGameActive!=81)
		{
		StartCoroutine (ModeBOTGameActiveStart());
		return;
		}
	
		// The header is chosen by Global.ModeGameTroika 1 to 5; any other value leaves it empty,
		// and only the question is shown.
		if(Global.ModeGameActive==1)
		{
		string str1=string.Empty;
		if(Global.ModeGameTroika==1)
		{
		str1="<b>Задание на первый тур: </b>";
		}
		else if(Global.ModeGameTroika==2)
		{
		str1="<b>Задание на второй тур: </b>";
		}
		else if(Global.ModeGameTroika==3)
		{
		str1="<b>Задание на третий тур: </b>";
		}
		else if(Global.ModeGameTroika==4)
		{
		str1="<b>Задание на финал: </b>";
		}
		else if(Global.ModeGameTroika==5)
		{
		str1="<b>Задание на супер-игру: </b>";
		}
		ListenKubovich.GetChild(0).GetComponent<Text>().text=str1+"\n"+Question;
		ListenKubovich.gameObject.SetActive(true);
		}
		else if(Global.ModeGameActive==2)
		{
		VariantSlovo.gameObject.SetActive(false);
		ListenKubovich.gameObject.SetActive(false);
		Variant1.gameObject.SetActive(true);
		}
		else if(Global.ModeGameActive==3)
		{
		RotateBarab();
		}
		else if(Global.ModeGameActive==4)
		{
		ListenKubovich.gameObject.SetActive(false);
		Variant1.gameObject.SetActive(false);
		VariantSlovo.gameObject.SetActive(true);
		}
		else if(Global.ModeGameActive==5)
		{
		ListenKubovich.GetChild(0).GetComponent<Text>().text="Сектор плюс на барабане! Какую букву вы хотите открыть?";
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(280, 20);
		ListenKubovich.gameObject.SetActive(true);
		
		// In mode 5 a human opens a letter by clicking its slot, which Update handles; the camera
		// starts moving along FollowPoints after four seconds.
		StartCoroutine ( InitCameraFollowStart4x() );
		}
		else if(Global.ModeGameActive==6)
		{
		ListenKubovich.GetChild(0).GetComponent<Text>().text=balanceCurrent.ToString()+" очков, буква?";
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(240, 20);
		ListenKubovich.gameObject.SetActive(true);
		
		AlfavitPanel.gameObject.SetActive(true);
		
		
		}
		else if(Global.ModeGameActive==63)
		{
		ListenKubovich.GetChild(0).GetComponent<Text>().text="Ваши очки умножаются на 2! Буква?";
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(240, 20);
		ListenKubovich.gameObject.SetActive(true);
		AlfavitPanel.gameObject.SetActive(true);
		
		
		}
		else if(Global.ModeGameActive==81)
		{
		ListenKubovich.GetChild(0).GetComponent<Text>().text="Сектор приз на барабане! Приз в студию!";
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(280, 20);
		ListenKubovich.gameObject.SetActive(true);
		AlfavitPanel.gameObject.SetActive(false);
		// Starts the CarryPriz animation; the later steps of the prize exchange go through
		// SetOtvetPriz.
		CarryPriz.GetComponent<Animator>().SetBool("flag1", true);
		}
	}
	
	void SoundPlay(AudioClip clip)
    {
        // Plays nothing when no AudioSource1 is assigned or sound is off; otherwise it cuts any
        // running clip and plays the new one once at volume 0.8.
        if(AudioSource1 && Global.SoundON)
        {				
				if (AudioSource1.isPlaying)
				{
					AudioSource1.Stop();
				}
				AudioSource1.clip = clip;
				AudioSource1.loop = false;
				AudioSource1.volume = 0.8f;
				AudioSource1.Play();
         }
    }
	
	
	/// <summary>
	/// Maps the wheel's resting y angle to a sector: 36 sectors of 10 degrees each, tested in order
	/// from 0. For example, 214 degrees falls in 210 to 220, the bankrupt sector, and 105 degrees
	/// gives 800 points. Point sectors set balanceCurrent and mode 6; the others set mode 5, 61,
	/// 63, 81 or 12.
	/// </summary>
	public void BarTreatment()
	{
		float curang=baraban.rotation.eulerAngles.y;
		// With Global.ChitPrizeON set, the angle is forced to 80, so every spin lands on the prize
		// sector.
		if(Global.ChitPrizeON)
		curang=80;
		
		if(curang>=0 && curang<10)
		{
		//500 очков
		balanceCurrent=500;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=10 && curang<20)
		{
		balanceCurrent=500;
		
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=20 && curang<30)
		{
		//Очки 400
		balanceCurrent=400;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=30 && curang<40)
		{
		//Переход хода
		balanceCurrent=0;
		ListenKubovich.GetChild(0).GetComponent<Text>().text="Переход хода!";
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(240, 20);
		ListenKubovich.gameObject.SetActive(true);
		Global.ModeGameActive=61;
		}
		else if(curang>=40 && curang<50)
		{
		//350 очков
		balanceCurrent=350;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=50 && curang<60)
		{
		balanceCurrent=500;
		//Очки 500
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=60 && curang<70)
		{
		//450 очков
		balanceCurrent=450;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=70 && curang<80)
		{
		//600 очков
		balanceCurrent=600;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=80 && curang<90)
		{
		//Сектор приз
		balanceCurrent=0;
		Global.ModeGameActive=81;
		ModeGameActive();
		SoundPlay(WaveSectorpriz);
		}
		else if(curang>=90 && curang<100)
		{
		balanceCurrent=500;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=100 && curang<110)
		{
		//Очки 800
		balanceCurrent=800;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=110 && curang<120)
		{
		//Очки x2
		if(Global.UserHod==1)
		balanceCurrent=Global.Gamer1.balance;
		if(Global.UserHod==2)
		balanceCurrent=Global.Gamer2.balance;
		if(Global.UserHod==3)
		balanceCurrent=Global.Gamer3.balance;
		print("balanceCurrent: "+balanceCurrent.ToString());
		Global.ModeGameActive=63;
		ModeGameActive();
		SoundPlay(WaveScoresx2);
		}
		else if(curang>=120 && curang<130)
		{
		//750 очков
		balanceCurrent=750;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=130 && curang<140)
		{
		//350 очков
		balanceCurrent=350;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=140 && curang<150)
		{
		//Открываем букву
		balanceCurrent=0;
		Global.ModeGameActive=5;
		ModeGameActive();
		}
		else if(curang>=150 && curang<160)
		{
		//600 очков
		balanceCurrent=600;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=160 && curang<170)
		{
		//750 очков
		balanceCurrent=750;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=170 && curang<180)
		{
		//550 очков
		balanceCurrent=550;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=180 && curang<190)
		{
		balanceCurrent=350;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=190 && curang<200)
		{
		//500 очков
		balanceCurrent=500;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=200 && curang<210)
		{
		//Очки 1000
		balanceCurrent=1000;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=210 && curang<220)
		{
		//Банкрот
		balanceCurrent=0;
		// A bot loses its points at once. A human is offered a video through Variant4 and stays in
		// mode 12 until ShowVideo or NoShowVideo is called.
		GamerSetting tecgamer  = GetcurrentGamer();
		if(tecgamer.ID==0)
		{
			if(Global.UserHod==1)
			Global.Gamer1.balance=0;
			if(Global.UserHod==2)
			Global.Gamer2.balance=0;
			if(Global.UserHod==3)
			Global.Gamer3.balance=0;
			
			ListenKubovich.GetChild(0).GetComponent<Text>().text="Вы банкрот!";
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(240, 20);
			ListenKubovich.gameObject.SetActive(true);
			Global.ModeGameActive=61;
			
			SoundPlay(WaveBankrupt);
		}
		else
		{
			ListenKubovich.GetChild(0).GetComponent<Text>().text="Вы банкрот! Хотите просмотреть видео, чтобы сохранить очки?";
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(280, 20);
			ListenKubovich.gameObject.SetActive(true);
			Global.ModeGameActive=12;
			Variant4.gameObject.SetActive(true);
		 
		}
		}
		else if(curang>=220 && curang<230)
		{
		//Очки 450
		balanceCurrent=450;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=230 && curang<240)
		{
		//850 очков
		balanceCurrent=850;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=240 && curang<250)
		{
		//Открываем букву
		balanceCurrent=0;
		Global.ModeGameActive=5;
		ModeGameActive();
		}
		else if(curang>=250 && curang<260)
		{
		//Очки 400
		balanceCurrent=400;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=260 && curang<270)
		{
		//600 очков
		balanceCurrent=600;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=270 && curang<280)
		{
		//Сектор приз
		balanceCurrent=0;
		Global.ModeGameActive=81;
		ModeGameActive();
		SoundPlay(WaveSectorpriz);
		}
		else if(curang>=280 && curang<290)
		{
		//500 очков
		balanceCurrent=500;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=290 && curang<300)
		{
		balanceCurrent=350;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=300 && curang<310)
		{
		//800 очков
		balanceCurrent=800;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=310 && curang<320)
		{
		//600 очков
		balanceCurrent=600;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=320 && curang<330)
		{
		//750 очков
		balanceCurrent=750;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=330 && curang<340)
		{
		//Открываем букву
		balanceCurrent=0;
		Global.ModeGameActive=5;
		ModeGameActive();
		}
		else if(curang>=340 && curang<350)
		{
		//Очки 600
		balanceCurrent=600;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
		else if(curang>=350 && curang<360)
		{
		balanceCurrent=350;
		Global.ModeGameActive=6;
		ModeGameActive();
		}
	}
	
	/// <summary>
	/// Scores a named letter against Answer. Bukv must be non-empty, since only its first character
	/// is searched. On a miss it sets mode 61 so the turn passes. On a hit it spawns a flag over
	/// every matching slot, records the positions in Global, marks them opened, hides the letter's
	/// alphabet button, adds points and sets mode 62. If every position is now open, the current
	/// gamer becomes this round's winner in GamerTROIKA.
	/// </summary>
	public void NazvBukvs(string Bukv)
	{
		
		int res=Answer.IndexOf(Bukv[0]);
	
		if(res==-1)
		{
		ListenKubovich.GetChild(0).GetComponent<Text>().text="Нет такой буквы в этом слове!";
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(240, 20);
		ListenKubovich.gameObject.SetActive(true);
		Global.ModeGameActive=61;
		
		SoundPlay(WaveWrongLetter);
		}
		else
		{
		
		// Slots are centred on index 11. For a 6-letter answer the middle is 3, so the word
		// occupies slots 8 to 13; SetBukvs and Update use the same arithmetic.
		int BukvSeredina=Answer.Length/2;
		int iBukvStart=11-BukvSeredina;
		
		float PozSpecBukv=0;
		
		// The first pass only counts matches so the arrays below can be sized exactly; a letter
		// appearing twice gives arrays of two.
		Global.ColUgBukvCurrent=0;
		Global.ColUgBukvCurrentEnabled=0;
		string bukvcur=string.Empty;
		for(int i=0;i<Answer.Length;i++)
		{
			bukvcur=Answer.Substring(i, 1);
			if(Bukv==bukvcur)
			{
			Global.ColUgBukvCurrent++;
			}
		
		}
		
		Global.IDMassOtkrBukv=new int[Global.ColUgBukvCurrent];
		Global.OtkrBukv=new string[Global.ColUgBukvCurrent];
		
		LetterFlag1=new Transform[Global.ColUgBukvCurrent];
		
		int iOtkrBukv=0;
		for(int i=0;i<Answer.Length;i++)
		{
			bukvcur=Answer.Substring(i, 1);
			if(Bukv==bukvcur)
			{
			// The flag is placed at a fixed x and y, offset 0.44 along z from the slot it marks.
			PozSpecBukv=letters.GetChild(iBukvStart+i).position.z+0.44f;
			LetterFlag1[iOtkrBukv]= Instantiate(LetterFlag1Pref, new Vector3(-41.8f, 2.22f, PozSpecBukv) , Quaternion.identity) as Transform;
			
			Global.IDMassOtkrBukv[iOtkrBukv]=i;
			Global.OtkrBukv[iOtkrBukv]=Bukv;
			
			Global.ColUgBukvSumma++;
			iOtkrBukv++;
			Global.UGOtkrBukv[i]=true;
			}
		
		}
		
		Transform bukvpanel=GetBukPanel(Bukv);
		bukvpanel.gameObject.SetActive(false);
	
		// Mode 51 is tested here before being overwritten with 62 further down, so the order of
		// these steps matters.
		if(Global.ModeGameActive==51)
		ListenKubovich.GetChild(0).GetComponent<Text>().text="Откройте букву "+Bukv+"!";
		else
		ListenKubovich.GetChild(0).GetComponent<Text>().text="Есть такая буква в этом слове! Откройте букву "+Bukv;
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(240, 20);
		ListenKubovich.gameObject.SetActive(true);
		
		
		if(Global.ModeGameActive!=51)
		StartCoroutine ( InitCameraFollowStart() );
		
		//Насчитываем очки
		if(Global.ModeGameActive!=63)
		{
		if(Global.UserHod==1)
		Global.Gamer1.balance=Global.Gamer1.balance+balanceCurrent*Global.ColUgBukvCurrent;
		if(Global.UserHod==2)
		Global.Gamer2.balance=Global.Gamer2.balance+balanceCurrent*Global.ColUgBukvCurrent;
		if(Global.UserHod==3)
		Global.Gamer3.balance=Global.Gamer3.balance+balanceCurrent*Global.ColUgBukvCurrent;
		}
		else
		{
		if(Global.UserHod==1)
		Global.Gamer1.balance=Global.Gamer1.balance+balanceCurrent;
		if(Global.UserHod==2)
		Global.Gamer2.balance=Global.Gamer2.balance+balanceCurrent;
		if(Global.UserHod==3)
		Global.Gamer3.balance=Global.Gamer3.balance+balanceCurrent;	
		}
		
		Global.ModeGameActive=62;
		
		// These Global flags, together with the position and letter arrays filled above, hand the
		// reveal over to code outside this method.
		Global.OtkrBukvRUN=true;
		Global.runFlag=true;
		// ColUgBukvSumma counts every position opened since Start, so reaching Answer.Length means
		// the whole word is open.
		if(Global.ColUgBukvSumma>=Answer.Length)//Угадал всё слово!
		{
		
		if(Global.UserHod==1)
		{
		ListenKubovich.GetChild(0).GetComponent<Text>().text=Global.Gamer1.NameGamer+" открыл слово!";
		
		// Stored under ModeGameTroika, so each round's winner has its own GamerTROIKA slot.
		Global.GamerTROIKA[Global.ModeGameTroika]=Global.Gamer1;
		}
		if(Global.UserHod==2)
		{
		ListenKubovich.GetChild(0).GetComponent<Text>().text=Global.Gamer2.NameGamer+" открыл слово!";
		Global.GamerTROIKA[Global.ModeGameTroika]=Global.Gamer2;
		}
		if(Global.UserHod==3)
		{
		ListenKubovich.GetChild(0).GetComponent<Text>().text=Global.Gamer3.NameGamer+" открыл слово!";
		Global.GamerTROIKA[Global.ModeGameTroika]=Global.Gamer3;
		}	
		
		
		SoundPlay(WaveWinner);
		}
	
		}
		
		
		AlfavitPanel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Maps an uppercase letter to its AlfavitPanel child in alphabet order: 0 for А through 32 for
	/// Я, with Ё at 6. The panel must have these 33 children in that order. Any other string
	/// returns null, and callers then try to hide that null result.
	/// </summary>
	Transform GetBukPanel(string StrBukv)
	{
		if(StrBukv=="А")
		return AlfavitPanel.GetChild(0);
		if(StrBukv=="Б")
		return AlfavitPanel.GetChild(1);
		if(StrBukv=="В")
		return AlfavitPanel.GetChild(2);
		if(StrBukv=="Г")
		return AlfavitPanel.GetChild(3);
		if(StrBukv=="Д")
		return AlfavitPanel.GetChild(4);
		if(StrBukv=="Е")
		return AlfavitPanel.GetChild(5);
		if(StrBukv=="Ё")
		return AlfavitPanel.GetChild(6);
		if(StrBukv=="Ж")
		return AlfavitPanel.GetChild(7);
		if(StrBukv=="З")
		return AlfavitPanel.GetChild(8);
		if(StrBukv=="И")
		return AlfavitPanel.GetChild(9);
		if(StrBukv=="Й")
		return AlfavitPanel.GetChild(10);
		if(StrBukv=="К")
		return AlfavitPanel.GetChild(11);
		if(StrBukv=="Л")
		return AlfavitPanel.GetChild(12);
		if(StrBukv=="М")
		return AlfavitPanel.GetChild(13);
		if(StrBukv=="Н")
		return AlfavitPanel.GetChild(14);
		if(StrBukv=="О")
		return AlfavitPanel.GetChild(15);
		if(StrBukv=="П")
		return AlfavitPanel.GetChild(16);
		if(StrBukv=="Р")
		return AlfavitPanel.GetChild(17);
		if(StrBukv=="С")
		return AlfavitPanel.GetChild(18);
		if(StrBukv=="Т")
		return AlfavitPanel.GetChild(19);
		if(StrBukv=="У")
		return AlfavitPanel.GetChild(20);
		if(StrBukv=="Ф")
		return AlfavitPanel.GetChild(21);
		if(StrBukv=="Х")
		return AlfavitPanel.GetChild(22);
		if(StrBukv=="Ц")
		return AlfavitPanel.GetChild(23);
		if(StrBukv=="Ч")
		return AlfavitPanel.GetChild(24);
		if(StrBukv=="Ш")
		return AlfavitPanel.GetChild(25);
		if(StrBukv=="Щ")
		return AlfavitPanel.GetChild(26);
		if(StrBukv=="Ъ")
		return AlfavitPanel.GetChild(27);
		if(StrBukv=="Ы")
		return AlfavitPanel.GetChild(28);
		if(StrBukv=="Ь")
		return AlfavitPanel.GetChild(29);
		if(StrBukv=="Э")
		return AlfavitPanel.GetChild(30);
		if(StrBukv=="Ю")
		return AlfavitPanel.GetChild(31);
		if(StrBukv=="Я")
		return AlfavitPanel.GetChild(32);
		
		
		
		
		return null;
	}
	
	
	
	
	/// <summary>
	/// Checks the text in the word field. A few fixed inputs change settings and return to mode 2
	/// instead of being judged: "PRIZE ON" and "PRIZE OFF" toggle Global.ChitPrizeON, "BALANCE"
	/// adds 10000 to the current player, and "ADSON" and "ADSOFF" write EnabledAdsP. "CORRECT
	/// ANSWER GO" is replaced by the answer. A correct word opens every remaining position and sets
	/// mode 9; a wrong one sets mode 60.
	/// </summary>
	public void NazvSlovo()
	{
	
		string userslovo=VariantSlovo.GetChild(0).GetComponent<InputField>().text;
		// The input is uppercased before comparing, so a match also requires Answer to be stored
		// in uppercase.
		userslovo=userslovo.ToUpper();
		if(userslovo=="PRIZE ON")
		{
			Global.ChitPrizeON=true;
			SetStateModeGame2();
			return;
		}
		if(userslovo=="PRIZE OFF")
		{
			Global.ChitPrizeON=false;
			SetStateModeGame2();
			return;
		}
		
		
		if(userslovo=="BALANCE")
		{
		if(Global.UserHod==1)
		Global.Gamer1.balance=Global.Gamer1.balance+10000;
		if(Global.UserHod==2)
		Global.Gamer2.balance=Global.Gamer2.balance+10000;
		if(Global.UserHod==3)
		Global.Gamer3.balance=Global.Gamer3.balance+10000;
		
		SetStateModeGame2();
		return;
		}
		else if(userslovo=="CORRECT ANSWER GO")
		{
		userslovo=Answer;
		}
		else
		if(userslovo=="ADSON")
		{
			PlayerPrefs.SetInt("EnabledAdsP",1);
			SetStateModeGame2();
		return;
		}
		else if(userslovo=="ADSOFF")
		{
			PlayerPrefs.SetInt("EnabledAdsP",0);
			SetStateModeGame2();
		return;
		}
		
		if(userslovo==Answer)
		{
		int BukvSeredina=Answer.Length/2;
		int iBukvStart=11-BukvSeredina;
		
		float PozSpecBukv=0;
		
		Global.ColUgBukvCurrent=0;
		Global.ColUgBukvCurrentEnabled=0;
		// Counts unopened positions so the arrays can be sized exactly; a 7-letter word with 2
		// letters already open gives arrays of 5.
		for(int i=0;i<Global.UGOtkrBukv.Length;i++)
		{
			if(!Global.UGOtkrBukv[i])
			{
			Global.ColUgBukvCurrent++;
			}
		
		}
		
		Global.IDMassOtkrBukv=new int[Global.ColUgBukvCurrent];
		Global.OtkrBukv=new string[Global.ColUgBukvCurrent];
		
		LetterFlag1=new Transform[Global.ColUgBukvCurrent];
		
		int iOtkrBukv=0;
		for(int i=0;i<Answer.Length;i++)
		{
			if(!Global.UGOtkrBukv[i])
			{
			PozSpecBukv=letters.GetChild(iBukvStart+i).position.z+0.44f;
			LetterFlag1[iOtkrBukv]= Instantiate(LetterFlag1Pref, new Vector3(-41.8f, 2.22f, PozSpecBukv) , Quaternion.identity) as Transform;
			
			Global.IDMassOtkrBukv[iOtkrBukv]=i;
			Global.OtkrBukv[iOtkrBukv]=Answer.Substring(i, 1);
			
			Global.ColUgBukvSumma++;
			iOtkrBukv++;
			Global.UGOtkrBukv[i]=true;
			}
		
		}
		
		
		Global.OtkrBukvRUN=true;
		Global.runFlag=true;
			if(Global.UserHod==1)
			{
			ListenKubovich.GetChild(0).GetComponent<Text>().text=Global.Gamer1.NameGamer+" угадал слово!";

			Global.GamerTROIKA[Global.ModeGameTroika]=Global.Gamer1;
			}
			if(Global.UserHod==2)
			{
			ListenKubovich.GetChild(0).GetComponent<Text>().text=Global.Gamer2.NameGamer+" угадал слово!";

			Global.GamerTROIKA[Global.ModeGameTroika]=Global.Gamer2;
			}
			if(Global.UserHod==3)
			{
			ListenKubovich.GetChild(0).GetComponent<Text>().text=Global.Gamer3.NameGamer+" угадал слово!";

			Global.GamerTROIKA[Global.ModeGameTroika]=Global.Gamer3;
			}
		
		
		ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(240, 20);
		ListenKubovich.gameObject.SetActive(true);
		VariantSlovo.GetChild(0).GetComponent<InputField>().text=string.Empty;
		VariantSlovo.gameObject.SetActive(false);
		// Mode 9 waits for SetStateModeGame to save and end the round.
		Global.ModeGameActive=9;
		
		SoundPlay(WaveWinner);
		}
		else
		{
		ListenKubovich.GetChild(0).GetComponent<Text>().text="Неверно!";
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(240, 20);
		ListenKubovich.gameObject.SetActive(true);
		
		VariantSlovo.GetChild(0).GetComponent<InputField>().text=string.Empty;
		// Mode 60 makes SetStateModeGame remove this player from the round.
		Global.ModeGameActive=60;
		VariantSlovo.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// After two seconds, saves the camera's current pose into FollowPoints.point[2], sets
	/// CurrentPoint to 1, and hands the camera from MouseOrbit22 to FollowPoints. point must have
	/// at least three entries.
	/// </summary>
	IEnumerator InitCameraFollowStart()
	{
	yield return new WaitForSeconds(2);
	
	
	Transform pos3=Camera.main.GetComponent<FollowPoints>().point[2];
	
	pos3.position=Camera.main.transform.position;
	pos3.rotation=Camera.main.transform.rotation;
	
	Camera.main.GetComponent<FollowPoints>().CurrentPoint=1;
	
	Camera.main.GetComponent<MouseOrbit22>().enabled=false;
	Camera.main.GetComponent<FollowPoints>().enabled=true;
	}
	
	/// <summary>
	/// Same hand-off as InitCameraFollowStart with a four-second delay, used for the plus sector.
	/// </summary>
	IEnumerator InitCameraFollowStart4x()
	{
	yield return new WaitForSeconds(4);
	
	
	Transform pos3=Camera.main.GetComponent<FollowPoints>().point[2];
	
	pos3.position=Camera.main.transform.position;
	pos3.rotation=Camera.main.transform.rotation;
	
	Camera.main.GetComponent<FollowPoints>().CurrentPoint=1;
	
	Camera.main.GetComponent<MouseOrbit22>().enabled=false;
	Camera.main.GetComponent<FollowPoints>().enabled=true;
	}
	
	
	/// <summary>
	/// Puts the bukvs[33] prefab into each slot the answer occupies, turned 90 degrees about y. A
	/// 22-letter answer starts at slot 0 and uses slots 0 to 21, so letters needs enough children
	/// for the longest answer.
	/// </summary>
	void SetBukvs()
	{
		int BukvSeredina=Answer.Length/2;
		int iBukvStart=11-BukvSeredina;
		for(int i=0;i<Answer.Length;i++)
		{
        	Transform instDecal1=Instantiate(bukvs[33],Vector3.zero, Quaternion.Euler(0, 90, 0)) as Transform;
			instDecal1.parent=letters.GetChild(iBukvStart+i);
			instDecal1.localPosition=Vector3.zero;
		}
	}
	
		
	/// <summary>
	/// On each physics step, publishes the three flags to Global and rewrites the status text with
	/// the round name and the current player's score. It also clears the spin trigger in mode 3 and
	/// starts the bot's timed turn advance.
	/// </summary>
	void FixedUpdate()
	{
		Global.sit_down=sit_down;
		Global.runFlag=runFlag;
		Global.prizeFlag=prizeFlag;
		string ModeGame=string.Empty;
		if(Global.ModeGameTroika==1)
		{
		ModeGame="Первый тур";
		}
		else if(Global.ModeGameTroika==2)
		{
		ModeGame="Второй тур";
		}
		else if(Global.ModeGameTroika==3)
		{
		ModeGame="Третий тур";
		}
		else if(Global.ModeGameTroika==4)
		{
		ModeGame="Финал";
		}
		else if(Global.ModeGameTroika==5)
		{
		ModeGame="Супер игра";
		}
		string CurrentUser=string.Empty;
		
		if(Global.UserHod==1)
		{
		CurrentUser=Global.Gamer1.NameGamer+"\n Очки: "+Global.Gamer1.balance.ToString();
		}
		if(Global.UserHod==2)
		{
		CurrentUser=Global.Gamer2.NameGamer+"\n Очки: "+Global.Gamer2.balance.ToString();
		}
		if(Global.UserHod==3)
		{
		CurrentUser=Global.Gamer3.NameGamer+"\n Очки: "+Global.Gamer3.balance.ToString();
		}
		
		ModeGame=" "+ModeGame+"\n Сейчас ходит: "+CurrentUser;
		GUI1.GetComponent<Text>().text=ModeGame;
		
		if(Global.ModeGameActive==3)
		{
		
        stateInfo[1] = UserAnimator[1].GetCurrentAnimatorStateInfo(0);
        stateInfo[2] = UserAnimator[2].GetCurrentAnimatorStateInfo(0);
        stateInfo[3] = UserAnimator[3].GetCurrentAnimatorStateInfo(0);
        
        // Once the current avatar's animator is inside the spin state, the bool is cleared so the
        // spin plays once rather than repeating.
        if(stateInfo[Global.UserHod].nameHash==idBarab)
        {
        UserAvatar[Global.UserHod].GetComponent<Animator>().SetBool("Barab", false);
        }
		}
		else if(Global.ModeGameActive==9)
		{
		sit_down=false;
		}
		GamerSetting tecgamer  = GetcurrentGamer();
		
		if(tecgamer.ID==0)
		{
			// Bots press no buttons: in modes 60 and 61 SetStateModeGameBot advances the turn
			// after 3 seconds, started once until it does.
			if((Global.ModeGameActive==61 || Global.ModeGameActive==60) && !BotHodWait)
			{
			BotHodWait=true;
			StartCoroutine (SetStateModeGameBot());
			}
		}
	}
	/// <summary>
	/// The false argument bypasses SetStateModeGame's guard, which ignores button presses during a
	/// bot's turn.
	/// </summary>
	IEnumerator SetStateModeGameBot()
	{
	yield return new WaitForSeconds(3);
	BotHodWait=false;
	SetStateModeGame(false);
	}
	
	/// <summary>
	/// Each frame handles three things: in mode 5 a click or stationary touch picks a letter slot
	/// by raycast, a vertical touch drag scrolls the prize list while its panel is open, and
	/// UpdateShowVideo polls the video result.
	/// </summary>
	void Update () 
	{
	
		if(Global.ModeGameActive==5)
		{
		bool click=false;
		Vector2 posClick=Vector2.zero;
		if(Input.GetMouseButtonDown(0))
		{
		click=true;
		posClick=Input.mousePosition;
		}
		
		if (Input.touchCount > 0)
		{
			// A touch counts only while held still, so drags do not select slots.
			if (Input.GetTouch(0).phase == TouchPhase.Stationary)
			{
			click=true;
			posClick=Input.GetTouch(0).position;
			}
		}
		
		if(click)
		{
			Ray ray1 = Camera.main.ScreenPointToRay(posClick);
			RaycastHit hit;
        	// Only colliders within 100 units are hit.
        	if (Physics.Raycast(ray1, out hit, 100))
        	{
            	Debug.DrawLine(ray1.origin, hit.point);
				int numBukv=0;
			bool voyti=false;
			// Slot colliders are named "letter0" to "letter22", and a name maps to slot index (its
			// number minus 1). With a 6-letter answer in slots 8 to 13, hitting "letter10" gives
			// slot 9, which is answer position 1.
			for(int i=0;i<23;i++)
			{
			string collby1="letter"+i.ToString();
			if(hit.transform.name==collby1)
			{
			numBukv=i-1;
			voyti=true;
			}
			}
			
			if(!voyti)
			return;
		
			int BukvSeredina=Global.Answer.Length/2;
			int iBukvStart=11-BukvSeredina;
		
			if(numBukv<iBukvStart || numBukv>iBukvStart+(Global.Answer.Length-1))
			return;
		
			// Already opened positions are ignored, so clicking them does nothing and the mode
			// stays 5.
			if(Global.UGOtkrBukv[numBukv-iBukvStart])
			return;
		
			string bukvcur=Global.Answer.Substring(numBukv-iBukvStart, 1);
		
			Global.ModeGameActive=51;
			NazvBukvs(bukvcur);
        	}
				
		
		}
		}
		
		if(SelectionPrizePanel.gameObject.activeSelf)
		{
		if (Input.touchCount > 0)
			{
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
			Vector2 position=Input.GetTouch(0).deltaPosition;
			
			// A drag of 200 pixels upward moves the list by 0.5 of its range; the clamp keeps x
			// between 0 and 1.
			x+=position.y/400;
			
			x=Mathf.Clamp(x, 0f, 1f);
			
			ScrollPrize(x);
			
			}
			}
		}
		
		UpdateShowVideo();
	}
	
	/// <summary>
	/// Offsets PrizeTablo by value times 742 units (0.5 gives 371), then culls rows. Each toggle
	/// whose screen y is below 0 or above Screen.height is hidden together with the two PrizeTablo
	/// children just before it, and shown again once back on screen. Each toggle must be a direct
	/// child of PrizeTablo at sibling index 2 or higher.
	/// </summary>
	public void ScrollPrize(float value)
	{
			float newpos=value*742f;
			PrizeTablo.GetComponent<RectTransform>().localPosition=new Vector3(0, newpos, 0);
			
			for(int i=1;i<PrizeCheck.Length;i++)
			{
				if(PrizeCheck[i].GetComponent<RectTransform>().position.y<0)
				{
					if(PrizeCheck[i].gameObject.activeSelf)
					{
					PrizeCheck[i].gameObject.SetActive(false);
					PrizeTablo.GetChild(PrizeCheck[i].GetSiblingIndex()-1).gameObject.SetActive(false);
					PrizeTablo.GetChild(PrizeCheck[i].GetSiblingIndex()-2).gameObject.SetActive(false);
					}
				}
				else if(PrizeCheck[i].GetComponent<RectTransform>().position.y>Screen.height)
				{
					if(PrizeCheck[i].gameObject.activeSelf)
					{
					PrizeCheck[i].gameObject.SetActive(false);
					PrizeTablo.GetChild(PrizeCheck[i].GetSiblingIndex()-1).gameObject.SetActive(false);
					PrizeTablo.GetChild(PrizeCheck[i].GetSiblingIndex()-2).gameObject.SetActive(false);
					}
				}
				else
				{
					if(!PrizeCheck[i].gameObject.activeSelf)
					{
					PrizeCheck[i].gameObject.SetActive(true);
					PrizeTablo.GetChild(PrizeCheck[i].GetSiblingIndex()-1).gameObject.SetActive(true);
					PrizeTablo.GetChild(PrizeCheck[i].GetSiblingIndex()-2).gameObject.SetActive(true);
					}
				}
			}
	}
	
	/// <summary>
	/// Advances the game from a waiting mode. UI buttons call it with true; the bot timer and other
	/// methods call it with false. Outside modes 1 and 9, a true call during a bot's turn is
	/// ignored. Mode 1 goes to 2, 60 removes the current player, 61 passes the turn, 8 finishes the
	/// prize and 9 ends the round.
	/// </summary>
	public void SetStateModeGame(bool mode)
	{
		if(Global.ModeGameActive!=1 && Global.ModeGameActive!=9)
		{
			if(GetcurrentGamer().ID==0 && mode)
			return;
		}
		
		if(Global.ModeGameActive==1)
		{
		ListenKubovich.gameObject.SetActive(false);
		Global.ModeGameActive=2;
		
		ModeGameActive();
		}
		else if(Global.ModeGameActive==60)
		{
		if(Global.UserHod==1)
		Global.User1Active=false;
		if(Global.UserHod==2)
		Global.User2Active=false;
		if(Global.UserHod==3)
		Global.User3Active=false;
		
		// The removed player's avatar is hidden, and SetNextUserHod skips that seat for the rest
		// of the round.
		UserAvatar[Global.UserHod].gameObject.SetActive(false);
		ListenKubovich.gameObject.SetActive(false);
		// When all three seats are out, the game is saved, fully reset and sent to the menu;
		// otherwise the next active seat gets the action choice.
		if(!Global.User1Active && !Global.User2Active && !Global.User3Active)//--если ходы кончились, то выходим в меню
		{
		
		// Counts and money are saved before the balances and flags are reset and the scene
		// changes.
		EndPrizeString();
		
		Global.Gamer1.balance=0;
		Global.Gamer2.balance=0;
		Global.Gamer3.balance=0;
		Global.UserHod=1;
		Global.User1Active=true;
		Global.User2Active=true;
		Global.User3Active=true;
		
		
		print("режим 1 все игроки проиграли, идем на выход");
		Global.ModeGameActive=1;
		Global.RotateBarabanTrue=false;
		Global.ColUgBukvSumma=0;
		Global.ColUgBukvCurrent=0;
		Global.ColUgBukvCurrentEnabled=0;
		Global.BoxFlag=false;
		
		LoadMenu();
		//Здесь ты проиграл в тройке, игроки отправляются в меню
		}
		else//--если остались, то даем право выбора букв, слова, и т.д.
		{
		SetNextUserHod();
		Global.ModeGameActive=2;
		ModeGameActive();
		}
		}
		else if(Global.ModeGameActive==61)
		{
		SetNextUserHod();
		
		ListenKubovich.gameObject.SetActive(false);
		
		Global.ModeGameActive=2;
		ModeGameActive();
		}
		else if(Global.ModeGameActive==8)
		{
		//Приз!
		SetStateModePriz8();
		}
		else if(Global.ModeGameActive==9)
		{
		// For ModeGameTroika 5 or more, only this save happens and the mode stays 9.
		EndPrizeString();	
			
		//Победитель объявлен
		if(Global.ModeGameTroika<4)
		{
		Global.Gamer1.balance=0;
		Global.Gamer2.balance=0;
		Global.Gamer3.balance=0;
		
		Global.Gamer1.Selection=false;
		Global.Gamer2.Selection=false;
		Global.Gamer3.Selection=false;
		
		Global.ModeGameTroika++;
		
		if(Global.ModeGameTroika>4)
		Global.ModeGameTroika=1;
		Global.UserHod=1;
		Global.User1Active=true;
		Global.User2Active=true;
		Global.User3Active=true;
		Global.ModeGameActive=1;
		
		print("режим 1 победитель объявлен, уровень < 4, идем на выход");
		Global.RotateBarabanTrue=false;
		Global.ColUgBukvSumma=0;
		Global.ColUgBukvCurrent=0;
		Global.ColUgBukvCurrentEnabled=0;
		Global.BoxFlag=false;
		
		LoadMenu();
		}
		else if(Global.ModeGameTroika==4)
		{
			GamerSetting tecgamer  = GetcurrentGamer();
			// In the final, a human winner moves to mode 10 and picks prizes worth up to the
			// balance; a bot winner resets the game to round 1.
			if(tecgamer.ID>0)
			{
				ListenKubovich.gameObject.SetActive(false);
				Global.ModeGameActive=10;
				int balance=tecgamer.balance;
		
				TextOchki.GetComponent<Text>().text="Осталось:\n"+balance.ToString()+" очков";
				SelectionPrizePanel.gameObject.SetActive(true);
				Global.GuiMode=true;
			}
			else
			{
			Global.Gamer1.balance=0;
			Global.Gamer2.balance=0;
			Global.Gamer3.balance=0;
			
			Global.Gamer1.Selection=false;
			Global.Gamer2.Selection=false;
			Global.Gamer3.Selection=false;
			
			Global.ModeGameTroika=1;
			Global.UserHod=1;
			Global.User1Active=true;
			Global.User2Active=true;
			Global.User3Active=true;
			Global.ModeGameActive=1;
			
			print("режим 1 финал, победил комп, идем на выход");
			
			Global.RotateBarabanTrue=false;
			Global.ColUgBukvSumma=0;
			Global.ColUgBukvCurrent=0;
			Global.ColUgBukvCurrentEnabled=0;
			Global.BoxFlag=false;
			
			LoadMenu();
			}
		}
		}
	}
	
	/// <summary>
	/// Ends a full game. It saves counts and money first, then resets the three seats and every
	/// GamerTROIKA entry from index 1 up (index 0 is left alone), and returns to the menu. The save
	/// must come before the GamerTROIKA entries are cleared.
	/// </summary>
	public void ZabratPrizi()
	{
		EndPrizeString();
		
		Global.Gamer1.balance=0;
		Global.Gamer2.balance=0;
		Global.Gamer3.balance=0;
			
		Global.Gamer1.Selection=false;
		Global.Gamer2.Selection=false;
		Global.Gamer3.Selection=false;
			
		Global.ModeGameTroika=1;
		Global.UserHod=1;
		Global.User1Active=true;
		Global.User2Active=true;
		Global.User3Active=true;
		Global.ModeGameActive=1;
			
			
		Global.RotateBarabanTrue=false;
		Global.ColUgBukvSumma=0;
		Global.ColUgBukvCurrent=0;
		Global.ColUgBukvCurrentEnabled=0;
		Global.BoxFlag=false;
		
		for(int i=1;i<Global.GamerTROIKA.Length;i++)
		{
		Global.GamerTROIKA[i].Selection=false;
		Global.GamerTROIKA[i].ModeGamer=true;
		Global.GamerTROIKA[i].ID=0;
		Global.GamerTROIKA[i].money=0;
		Global.GamerTROIKA[i].balance=0;
		
		Global.GamerTROIKA[i].PrizeString=new int[30];
		
		}
			
		LoadMenu();
	}
	
	/// <summary>
	/// Called with the toggle just changed. Sums the cost of every ticked prize; if that exceeds
	/// the balance, the changed toggle is unticked and the sum is redone. With a balance of 3000
	/// and toggles 1 and 6 ticked (500 + 2000), 500 remains; ticking toggle 2 (1500) would need
	/// 4000, so it is unticked and 500 stays.
	/// </summary>
	public void RefreshCheckButton(Transform CurrentObject)
	{
		
		GamerSetting tecgamer  = GetcurrentGamer();
		int balance=tecgamer.balance;
		
		int Zatrata=0;
		
		for(int i=1;i<PrizeCheck.Length;i++)
		{
			if(PrizeCheck[i].GetComponent<Toggle>().isOn)
			Zatrata=Zatrata+GetBalanceCheck(i);
		}
		
		int ostalsochki=balance-Zatrata;
		
		if(ostalsochki<0)
		{
			CurrentObject.GetComponent<Toggle>().isOn=false;
			Zatrata=0;
			for(int i=1;i<PrizeCheck.Length;i++)
			{
				if(PrizeCheck[i].GetComponent<Toggle>().isOn)
				Zatrata=Zatrata+GetBalanceCheck(i);
			}
		
			ostalsochki=balance-Zatrata;
		}
		
		TextOchki.GetComponent<Text>().text="Осталось:\n"+ostalsochki.ToString()+" очков";
	}
	
	/// <summary>
	/// Cost in points of toggle 1 to 27; any other index costs 0.
	/// </summary>
	int GetBalanceCheck(int id_check)
	{
	if(id_check==1)
	return 500;
	if(id_check==2)
	return 1500;
	if(id_check==3)
	return 1500;
	if(id_check==4)
	return 1500;
	if(id_check==5)
	return 1500;
	if(id_check==6)
	return 2000;
	if(id_check==7)
	return 2000;
	if(id_check==8)
	return 2000;
	if(id_check==9)
	return 2500;
	if(id_check==10)
	return 2500;
	if(id_check==11)
	return 3000;
	if(id_check==12)
	return 3000;
	if(id_check==13)
	return 3000;
	if(id_check==14)
	return 3500;
	if(id_check==15)
	return 4000;
	if(id_check==16)
	return 5000;
	if(id_check==17)
	return 6000;
	if(id_check==18)
	return 10000;
	if(id_check==19)
	return 10000;
	if(id_check==20)
	return 15000;
	if(id_check==21)
	return 18000;
	if(id_check==22)
	return 20000;
	if(id_check==23)
	return 22000;
	if(id_check==24)
	return 25000;
	if(id_check==25)
	return 25000;
	if(id_check==26)
	return 25000;
	if(id_check==27)
	return 30000;
	
	
	return 0;
	}
	
	

	
	/// <summary>
	/// Prize id for toggle 1 to 27. The 27 results are the ids 1 to 27, each exactly once, so ids
	/// 28 and 29 cannot be picked here; any other index gives 0.
	/// </summary>
	int GetCheckPrizeID(int id_check)
	{
		if(id_check==1)
		return 10;
		if(id_check==2)
		return 11;
		if(id_check==3)
		return 16;
		if(id_check==4)
		return 19;
		if(id_check==5)
		return 20;
		if(id_check==6)
		return 2;
		if(id_check==7)
		return 3;
		if(id_check==8)
		return 9;
		if(id_check==9)
		return 7;
		if(id_check==10)
		return 8;
		if(id_check==11)
		return 6;
		if(id_check==12)
		return 22;
		if(id_check==13)
		return 24;
		if(id_check==14)
		return 21;
		if(id_check==15)
		return 23;
		if(id_check==16)
		return 15;
		if(id_check==17)
		return 25;
		if(id_check==18)
		return 1;
		if(id_check==19)
		return 17;
		if(id_check==20)
		return 5;
		if(id_check==21)
		return 26;
		if(id_check==22)
		return 4;
		if(id_check==23)
		return 27;
		if(id_check==24)
		return 12;
		if(id_check==25)
		return 13;
		if(id_check==26)
		return 14;
		if(id_check==27)
		return 18;
		
		
		
		return 0;
	}
	
	/// <summary>
	/// Adds one of each ticked prize to the current player's counts, storing prize id p at slot p -
	/// 1. It then closes the panel and calls ZabratPrizi, which saves these counts.
	/// </summary>
	public void SetCheckPrizeNext()
	{
		for(int i=1;i<PrizeCheck.Length;i++)
			{
				if(PrizeCheck[i].GetComponent<Toggle>().isOn)
				{
				int iPriz=GetCheckPrizeID(i);

				if(Global.UserHod==1)
				Global.Gamer1.PrizeString[iPriz-1]++;
				if(Global.UserHod==2)
				Global.Gamer2.PrizeString[iPriz-1]++;
				if(Global.UserHod==3)
				Global.Gamer3.PrizeString[iPriz-1]++;
				}
				
			}
		SelectionPrizePanel.gameObject.SetActive(false);
		Global.GuiMode=false;
	
		ZabratPrizi();
	}

	/// <summary>
	/// Moves the turn to the next active seat in the order 1, 2, 3, 1, skipping inactive seats:
	/// from seat 3 with seat 1 out, seat 2 plays. If no other seat is active, the turn stays where
	/// it is. Either way the camera is retargeted to the current avatar.
	/// </summary>
	void SetNextUserHod()
	{
		if(Global.UserHod==1)
		{
			if(Global.User2Active)
			{
				Global.UserHod=2;
			}
			else if(Global.User3Active)
			{
				Global.UserHod=3;
			}
		}
		else if(Global.UserHod==2)
		{
			if(Global.User3Active)
			{
				Global.UserHod=3;
			}
			else if(Global.User1Active)
			{
				Global.UserHod=1;
			}
		}
		else if(Global.UserHod==3)
		{
			if(Global.User1Active)
			{
				Global.UserHod=1;
			}
			else if(Global.User2Active)
			{
				Global.UserHod=2;
			}
		}
		

		Camera.main.GetComponent<MouseOrbit22>().target=UserAvatar[Global.UserHod].GetComponent<PointRotatoinCamera>().PointRotation;
		Camera.main.GetComponent<MouseOrbit22>().targetParentRay=UserAvatar[Global.UserHod];
	}
	
	/// <summary>
	/// Button entry for spinning: hides the prompt and enters mode 3.
	/// </summary>
	public void SetStateModeGame3()
	{
		ListenKubovich.gameObject.SetActive(false);
		Global.ModeGameActive=3;	
		ModeGameActive();
	}
	
	/// <summary>
	/// Button entry for naming the whole word: mode 4 shows the word field to a human.
	/// </summary>
	public void SetStateModeGame4()
	{
		Global.ModeGameActive=4;	
		ModeGameActive();
	}
	
	/// <summary>
	/// Clears leftover text in the word field before returning to the action choice.
	/// </summary>
	public void SetStateModeGame2()
	{
		VariantSlovo.GetChild(0).GetComponent<InputField>().text=string.Empty;
		Global.ModeGameActive=2;	
		ModeGameActive();
	}
	
	/// <summary>
	/// Closes the prize exchange: moves Yashik to a fixed position and hides the prize image. With
	/// PrizDengi false the turn passes to the next seat; with it true the mode is set to 60 and the
	/// current player is removed, just as after a wrong word.
	/// </summary>
	public void SetStateModePriz8()
	{
		Yashik.position=new Vector3(46.03f, 6.86f, -34.64f);
		ImagePriz.gameObject.SetActive(false);
		if(!PrizDengi)
		{
		SetNextUserHod();
		ListenKubovich.gameObject.SetActive(false);
		Global.ModeGameActive=2;	
		ModeGameActive();
		}
		else
		{
		// Going through SetStateModeGame in mode 60 reuses its removal logic, including the full
		// reset when nobody is left.
		Global.ModeGameActive=60;
		SetStateModeGame(false);
		}
	}
	
	/// <summary>
	/// Steps of the prize exchange. 0 opens it with an offer of 1000 and a random prize id. 1 is a
	/// refusal: in 61 of 101 outcomes the offer doubles and is repeated (1000, 2000, 4000),
	/// otherwise the prize is given. 2 accepts the money. Both endings set mode 8 and credit a
	/// human here; for a bot, SetStateModeGameBot closes the exchange three seconds later. Branches
	/// that keep the exchange open schedule SetOtvetPrizBot for a bot.
	/// </summary>
	public void SetOtvetPriz(int otvetuser)
	{
		GamerSetting tecgamer  = GetcurrentGamer();
		
		if(otvetuser==0)
		{
		CurrentSummPriz=1000;
		// Random.Range(1, 30) excludes 30, giving ids 1 to 29 to match GetNamePriz.
		CurrentPriz=Random.Range(1,30);
		ListenKubovich.gameObject.SetActive(true);
	    ListenKubovich.GetChild(0).GetComponent<Text>().text="Я предлагаю Вам "+CurrentSummPriz.ToString()+" рублей и мы не окрываем этот ящик?";
			if(tecgamer.ID>0)
			PanelPrizVariant.gameObject.SetActive(true);
        ImagePriz.gameObject.SetActive(false);
		
		}
		else if(otvetuser==1)
		{
		PrizDengi=true;
		int randPriz=Random.Range(0,101);
		
		if(randPriz>=0 && randPriz<=60)
		{
		CurrentSummPriz=CurrentSummPriz*2;
		ListenKubovich.gameObject.SetActive(true);
	    ListenKubovich.GetChild(0).GetComponent<Text>().text="Я предлагаю Вам "+CurrentSummPriz.ToString()+" рублей и мы не окрываем этот ящик?";
		}
		else
		{
		ImagePriz.GetComponent<RectTransform>().sizeDelta = new Vector2(700, 400);
		ImagePriz.GetComponent<RectTransform>().localPosition=new Vector3(0, -40, 0);
		ListenKubovich.gameObject.SetActive(true);
	    ListenKubovich.GetChild(0).GetComponent<Text>().text="Получите ваш приз: "+GetNamePriz(CurrentPriz)+"!";
		PanelPrizVariant.gameObject.SetActive(false);
		
		Global.ModeGameActive=8;
		
		if(tecgamer.ID>0)
		{
		ImagePriz.GetComponent<Image>().sprite=PrizPref[CurrentPriz];
		ImagePriz.gameObject.SetActive(true);
		
		// Prize id p is counted at slot p - 1, so PrizeString needs at least 29 slots for id 29.
		if(Global.UserHod==1)
		Global.Gamer1.PrizeString[CurrentPriz-1]++;
		if(Global.UserHod==2)
		Global.Gamer2.PrizeString[CurrentPriz-1]++;
		if(Global.UserHod==3)
		Global.Gamer3.PrizeString[CurrentPriz-1]++;
		}
		else
		{
		StartCoroutine (SetStateModeGameBot());
		}
		return;
		}
		}
		else if(otvetuser==2)
		{
		PrizDengi=false;
		ListenKubovich.gameObject.SetActive(true);
		ListenKubovich.GetChild(0).GetComponent<Text>().text="Вы получаете "+CurrentSummPriz.ToString()+" рублей!";
		PanelPrizVariant.gameObject.SetActive(false);
		
		Global.ModeGameActive=8;
		
		if(tecgamer.ID>0)
		{
		ImagePriz.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 400);
		ImagePriz.GetComponent<RectTransform>().localPosition=new Vector3(0, -120, 0);
		
		ImagePriz.GetComponent<Image>().sprite=PrizPref[0];
		ImagePriz.gameObject.SetActive(true);
		
		if(Global.UserHod==1)
		Global.Gamer1.money+=CurrentSummPriz;
		if(Global.UserHod==2)
		Global.Gamer2.money+=CurrentSummPriz;
		if(Global.UserHod==3)
		Global.Gamer3.money+=CurrentSummPriz;
		}
		else
		{
		StartCoroutine (SetStateModeGameBot());
		}
		return;
		}
		
		
		if(tecgamer.ID==0)
		{
			StartCoroutine (SetOtvetPrizBot());
		}
		
	}
	
	/// <summary>
	/// Bot answer: Random.Range(1, 3) yields 1 or 2. It is shown in a speech bubble and passed to
	/// SetOtvetPriz three seconds later, so a bot refuses with a one-in-two chance each time.
	/// </summary>
	IEnumerator SetOtvetPrizBot()
	{
	yield return new WaitForSeconds(3);
	TalkUser.gameObject.SetActive(true);
		
		ListenKubovich.gameObject.SetActive(false);
		
		int randprizvbot=Random.Range(1,3);
		
		if(randprizvbot==1)
		TalkUser.GetChild(0).GetComponent<Text>().text="Приз!";
		else
		TalkUser.GetChild(0).GetComponent<Text>().text="Деньги!";
		
	StartCoroutine (SetOtvetPrizBotEnd(randprizvbot));
	}
	
	IEnumerator SetOtvetPrizBotEnd(int otv)
	{
	yield return new WaitForSeconds(3);
	TalkUser.gameObject.SetActive(false);
	
	SetOtvetPriz(otv);
	}
	
	/// <summary>
	/// Display name for prize id 1 to 29, used in the prize message; any other id gives an empty
	/// string.
	/// </summary>
	string GetNamePriz(int idPriz)
	{
		if(idPriz==1)
		return "Телевизор";
		if(idPriz==2)
		return "Утюг";
		if(idPriz==3)
		return "Блендер";
		if(idPriz==4)
		return "Стиральная машина";
		if(idPriz==5)
		return "Электроплита";
		if(idPriz==6)
		return "Духовка";
		if(idPriz==7)
		return "Мультиварка";
		if(idPriz==8)
		return "СВЧ Печь";
		if(idPriz==9)
		return "Хлебопечь";
		if(idPriz==10)
		return "Электробритва";
		if(idPriz==11)
		return "Соковыжималка";
		if(idPriz==12)
		return "Холодильник";
		if(idPriz==13)
		return "Ноутбук";
		if(idPriz==14)
		return "Системный блок";
		if(idPriz==15)
		return "Аудиосистема";
		if(idPriz==16)
		return "DVD-плеер";
		if(idPriz==17)
		return "Домашний кинотеатр";
		if(idPriz==18)
		return "Мультимедийный проектор";
		if(idPriz==19)
		return "Принтер";
		if(idPriz==20)
		return "Сканер";
		if(idPriz==21)
		return "Пылесос";
		if(idPriz==22)
		return "Планшетный ПК";
		if(idPriz==23)
		return "Смартфон";
		if(idPriz==24)
		return "Фотоаппарат";
		if(idPriz==25)
		return "Видеокамера";
		if(idPriz==26)
		return "Игровая приставка";
		if(idPriz==27)
		return "Синтезатор";
		if(idPriz==28)
		return "Машина";
		if(idPriz==29)
		return "Мотоцикл";
		
		
		
		return string.Empty;
	}

	
	
	/// <summary>
	/// Picks the next scene by GlobalStore.Store[0]: when it is false the "AdMobM" scene loads,
	/// otherwise "menu".
	/// </summary>
	public void LoadMenu()
	{
		//Обработка
		if(!GlobalStore.Store[0])
		{
		Application.LoadLevel("AdMobM");
		return;
		}
		
		Application.LoadLevel("menu");
	}
	
	/// <summary>
	/// Acts only in mode 12, the bankruptcy offer. It hides the offer and resets
	/// Global.StatusUnityAds to 0 so an earlier result is not read. It then asks ShowUnityAds to
	/// play and waits in mode 13.
	/// </summary>
	public void ShowVideo()
	{
		
		
		if(Global.ModeGameActive==12)
		{
		
		Variant4.gameObject.SetActive(false);
		ListenKubovich.gameObject.SetActive(false);
		
		
	
		Global.StatusUnityAds=0;
		GetComponent<ShowUnityAds>().Show(null, true);
		
		
		Global.ModeGameActive=13;
		}
	}
	
	/// <summary>
	/// Polled every frame from Update while in mode 13. Status 1 keeps the points and returns to
	/// the action choice. Statuses 2 and 3 zero the current player's balance and pass the turn
	/// through mode 61. Any other status keeps waiting.
	/// </summary>
	public void UpdateShowVideo()
	{
		if(Global.ModeGameActive==13)
		{
		if(Global.StatusUnityAds==3)
		{
		balanceCurrent=0;
		if(Global.UserHod==1)
		Global.Gamer1.balance=0;
		if(Global.UserHod==2)
		Global.Gamer2.balance=0;
		if(Global.UserHod==3)
		Global.Gamer3.balance=0;
			
		ListenKubovich.GetChild(0).GetComponent<Text>().text="Вы банкрот!";
		ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(240, 20);
		ListenKubovich.gameObject.SetActive(true);
		Global.ModeGameActive=61;
			
		SoundPlay(WaveBankrupt);
		
		print("Global.StatusUnityAds "+Global.StatusUnityAds.ToString());
		}
		else if(Global.StatusUnityAds==1)
		{
		Global.ModeGameActive=2;
		
		ListenKubovich.GetChild(0).GetComponent<Text>().text="С Вами приятно иметь дело, продолжаем игру!";
		ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(280, 20);
		ListenKubovich.gameObject.SetActive(true);

		VariantSlovo.gameObject.SetActive(false);
		Variant1.gameObject.SetActive(true);
		
		print("Global.StatusUnityAds "+Global.StatusUnityAds.ToString());
		}
		else if(Global.StatusUnityAds==2)
		{
		balanceCurrent=0;
		if(Global.UserHod==1)
		Global.Gamer1.balance=0;
		if(Global.UserHod==2)
		Global.Gamer2.balance=0;
		if(Global.UserHod==3)
		Global.Gamer3.balance=0;
			
		ListenKubovich.GetChild(0).GetComponent<Text>().text="Вы банкрот! Нужно было посмотреть видео до конца!";
		ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(280, 20);
		ListenKubovich.gameObject.SetActive(true);
		Global.ModeGameActive=61;
			
		SoundPlay(WaveBankrupt);
		
		print("Global.StatusUnityAds "+Global.StatusUnityAds.ToString());
		}
		}
	}
	
	/// <summary>
	/// Declining the video in mode 12 zeroes the current player's balance and passes the turn, the
	/// same outcome a bot gets on the bankrupt sector.
	/// </summary>
	public void NoShowVideo()
	{
		if(Global.ModeGameActive==12)
		{
		Variant4.gameObject.SetActive(false);
		balanceCurrent=0;
		if(Global.UserHod==1)
		Global.Gamer1.balance=0;
		if(Global.UserHod==2)
		Global.Gamer2.balance=0;
		if(Global.UserHod==3)
		Global.Gamer3.balance=0;
			
		ListenKubovich.GetChild(0).GetComponent<Text>().text="Вы банкрот!";
			ListenKubovich.GetComponent<RectTransform>().sizeDelta = new Vector2(240, 20);
		ListenKubovich.gameObject.SetActive(true);
		Global.ModeGameActive=61;
		
		SoundPlay(WaveBankrupt);
		
		}
	}
}
