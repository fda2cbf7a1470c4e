/*
 * Plays whole rounds of the game through Play's scripted commands, such as taps, waits, wheel
 * stops at a given angle, letter picks and typed words, and checks the shared static state in
 * Global, the values in PlayerPrefs and the text that Play.Shown reports for named screen
 * elements. Each test first calls Play.Start or Play.NewGame and then issues commands in order.
 * The waits give timed steps of a round, such as the spin or the host opening letters, time to
 * finish before the asserts. Because Global and PlayerPrefs are static and shared, tests set
 * fields such as Global.UserHod or a balance directly between commands to steer whose turn it is
 * or what a sector acts on. GameTests follows the normal flow of a round, and RuleTests probes
 * sector edges and rarer outcomes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	[Fact]
	public void RoundStartsWithTheSeatsSavedMoneyAQuestionAndClosedTiles()
	{
		Play.Start();
		// The saved money is written and the game restarted before the profile is chosen, so the
		// 700 asserted below has to come from the save.
		PlayerPrefs.SetInt("SaveUser1.money", 700);
		PlayerPrefs.Save();
		Play.Restart();
		Play.Do("tap new_game", "profile 1", "level 1", "wait 0.1");
		Assert.Equal(700, Global.Gamer1.money);
		// The drawn question and answer must appear together, question then answer joined by a
		// bar, as one line of questions.txt under Resources in the test's base directory.
		Assert.Contains(Global.Question + "|" + Global.Answer, File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "questions.txt")));
		Assert.Equal("<b>Задание на первый тур: </b> | " + Global.Question, Play.Shown("ListenKubovich"));
		// One underscore per letter of the answer, joined by spaces, so a seven-letter answer
		// shows seven underscores with six spaces between them.
		Assert.Equal(string.Join(" ", Global.Answer.Select(letter => "_")), Play.Shown("board"));
		Assert.Equal("Первый тур |  Сейчас ходит: Игрок |  Очки: 0", Play.Shown("GUI1"));
		Assert.Equal("start at 0.8", Play.Shown("sound admin"));
	}

	[Fact]
	public void RoundDoesNotStartWithAModelOutsideOneToSix()
	{
		Play.Start();
		// Set after Start but before the game is opened, so the round sees a model number outside
		// 1 to 6; the board then stays empty and the host's text is absent.
		Global.IDAvatar = 7;
		Play.Do("tap new_game", "profile 1", "level 1", "wait 0.1");
		Assert.Equal("", Play.Shown("board"));
		Assert.Null(Play.Shown("ListenKubovich"));
	}

	[Fact]
	public void SpinStopsTheWheelOnASectorAndRepeatsWithTheSameSeed()
	{
		float[] angles = new float[2];
		// Two fresh games spin once each and must stop at exactly the same angle, which is what
		// the test name means by repeating with the same seed; that angle must also fall between
		// 150 and 160 degrees, the 600 sector checked below.
		for (int run = 0; run < 2; run++)
		{
			Control1 control = Play.NewGame();
			Play.Do("spin");
			Assert.True(Global.RotateBarabanTrue);
			Play.Do("wait 9");
			Assert.False(Global.RotateBarabanTrue);
			angles[run] = control.baraban.rotation.eulerAngles.y;
		}
		Assert.Equal(angles[0], angles[1]);
		Assert.InRange(angles[0], 150, 160);
		Assert.Equal("600 очков, буква?", Play.Shown("ListenKubovich"));
		Assert.Equal(6, Global.ModeGameActive);
	}

	[Fact]
	public void RightLetterScoresEachPlaceAndWrongLetterPassesTheTurn()
	{
		Control1 control = Play.NewGame();
		// Stopping at 5 degrees gives the 500 sector; the frequent letter stands in three places
		// of the answer, so it scores 500 × 3 = 1500 and leaves three entries in LetterFlag1.
		Play.Stop(5);
		Assert.Equal("500 очков, буква?", Play.Shown("ListenKubovich"));
		Play.Do("letter " + Play.Frequent);
		Assert.Equal(1500, Global.Gamer1.balance);
		Assert.Equal(3, control.LetterFlag1.Length);
		Assert.False(GameObject.Find("AlfavitPanel"));
		Play.Do("wait 2.1");
		Assert.True(Camera.main.GetComponent<FollowPoints>().enabled);
		Play.Do("wait 12");
		Play.Stop(5);
		// Once guessed, the letter is no longer offered on the next spin's letter panel.
		Assert.DoesNotContain(Play.Frequent, Play.Shown("letters"));
		Play.Do("letter " + Play.Absent);
		Assert.Equal("Нет такой буквы в этом слове!", Play.Shown("ListenKubovich"));
		// A letter not in the answer sets mode 61 and, after ok, hands the turn from seat 1 to
		// seat 2.
		Assert.Equal(61, Global.ModeGameActive);
		Play.Do("ok");
		Assert.Equal(2, Global.UserHod);
	}

	[Fact]
	public void HostOpensEachLetterRemovesTheFlagsAndTheCameraReturns()
	{
		Play.NewGame();
		Play.Stop(5);
		Play.Do("letter К", "wait 3");
		// Three seconds in, the board is still closed; fifteen seconds in, the host has opened К
		// at all three places, the flags are gone, mode is back at 2 and the orbit camera has
		// replaced the follow camera.
		Assert.Equal("_ _ _ _ _ _ _", Play.Shown("board"));
		Play.Do("wait 12");
		Assert.Equal("К _ К _ _ К _", Play.Shown("board"));
		Assert.Null(GameObject.Find("flag"));
		Assert.Equal(2, Global.ModeGameActive);
		Assert.True(Camera.main.GetComponent<MouseOrbit22>().enabled);
		Assert.False(Camera.main.GetComponent<FollowPoints>().enabled);
	}

	[Fact]
	public void RightWordOpensAllAndWinsTheRound()
	{
		Play.NewGame();
		Play.Do("word", "type кукушка", "send");
		Assert.Equal("Игрок угадал слово!", Play.Shown("ListenKubovich"));
		// After the right word the round stays in mode 9 and GamerTROIKA slot 1 holds ID 1; 30
		// seconds later every letter is open.
		Assert.Equal(9, Global.ModeGameActive);
		Assert.Equal(1, Global.GamerTROIKA[1].ID);
		Play.Do("wait 30");
		Assert.Equal("К У К У Ш К А", Play.Shown("board"));
		Assert.Equal(9, Global.ModeGameActive);
	}

	[Fact]
	public void WordCodesKeepTheTurnAndAWrongWordPutsThePlayerOut()
	{
		Control1 control = Play.NewGame();
		// The word codes match regardless of case, as prize on and PRIZE OFF show; balance sets
		// 10000 points and adson or adsoff write 1 or 0 to EnabledAdsP, and none of them passes
		// the turn.
		Play.Do("word", "type prize on", "send");
		Assert.True(Global.ChitPrizeON);
		Play.Do("word", "type PRIZE OFF", "send", "word", "type balance", "send", "word", "type adson", "send");
		Assert.False(Global.ChitPrizeON);
		Assert.Equal(10000, Global.Gamer1.balance);
		Assert.Equal(1, PlayerPrefs.GetInt("EnabledAdsP"));
		Play.Do("word", "type adsoff", "send");
		Assert.Equal(0, PlayerPrefs.GetInt("EnabledAdsP"));
		Assert.Equal((2, 1), (Global.ModeGameActive, Global.UserHod));
		// A wrong word, unlike a wrong letter, puts seat 1 out: its flag in Global and its avatar
		// are turned off before the turn goes to seat 2.
		Play.Do("word", "type кукушкин", "send");
		Assert.Equal("Неверно!", Play.Shown("ListenKubovich"));
		Play.Do("ok");
		Assert.False(Global.User1Active);
		Assert.False(control.UserAvatar[1].gameObject.activeSelf);
		Assert.Equal(2, Global.UserHod);
	}

	[Fact]
	public void PlusSectorOpensTheTappedTileOrTheBotsFirstClosedOne()
	{
		Play.NewGame();
		Play.Stop(145);
		Assert.Equal(5, Global.ModeGameActive);
		// The human taps tile letter13 to get Ш, the fifth letter; on the bot's turn below, the
		// first closed letter, К, is opened at all three places, giving the last board.
		Play.Do("wait 6", "tap letter13");
		Assert.Equal("Откройте букву Ш!", Play.Shown("ListenKubovich"));
		Play.Do("wait 10");
		Assert.Equal("_ _ _ _ Ш _ _", Play.Shown("board"));
		Global.UserHod = 2;
		Play.Stop(145);
		Play.Do("wait 18");
		Assert.Equal("К _ К _ Ш К _", Play.Shown("board"));
	}

	[Fact]
	public void DoubleSectorAddsTheWholeBalanceOnce()
	{
		Play.NewGame();
		Global.Gamer1.balance = 700;
		// With К in three places the balance is still doubled only once: 700 + 700 = 1400, not one
		// doubling per place.
		Play.Stop(115);
		Assert.Equal("scores_x2 at 0.8", Play.Shown("sound admin"));
		Play.Do("letter К");
		Assert.Equal(1400, Global.Gamer1.balance);
	}

	[Fact]
	public void BankruptTakesTheDecliningHumansAndABotsPoints()
	{
		Play.NewGame();
		Global.Gamer1.balance = 900;
		Play.Stop(215);
		Assert.Equal("Вы банкрот! Хотите просмотреть видео, чтобы сохранить очки?", Play.Shown("ListenKubovich"));
		// A human is offered a video first and, declining, drops to 0 in mode 61; the bot at seat
		// 2 on the same sector ends the same way.
		Play.Do("novideo");
		Assert.Equal((0, 61), (Global.Gamer1.balance, Global.ModeGameActive));
		Play.Do("ok");
		Global.Gamer2.balance = 900;
		Play.Stop(215);
		Assert.Equal((0, 61), (Global.Gamer2.balance, Global.ModeGameActive));
		Assert.Equal("bankrupt at 0.8", Play.Shown("sound admin"));
	}

	[Fact]
	public void PrizeSectorBringsTheBoxAndTheOfferOnce()
	{
		Control1 control = Play.NewGame();
		Play.Stop(85);
		Assert.Equal("Сектор приз на барабане! Приз в студию!", Play.Shown("ListenKubovich"));
		Play.Do("wait 6");
		// Six seconds after the prize sector the box has reached BoxEnd and the host offers 1000;
		// taking the money credits money, not balance.
		Assert.Equal("Я предлагаю Вам 1000 рублей и мы не окрываем этот ящик?", Play.Shown("ListenKubovich"));
		Assert.Equal(GameObject.Find("BoxEnd").transform.position, control.Yashik.position);
		Play.Do("money");
		Assert.Equal((1000, "dengi"), (Global.Gamer1.money, Play.Shown("prize")));
		// BoxEndF is called directly to end the box's move; the prize panel must be gone, and
		// after ok the turn passes and the box ends at the exact position compared below.
		control.Yashik.GetComponent<BoxControl>().BoxEndF();
		Assert.Null(GameObject.Find("PanelPrizVariant"));
		Play.Do("ok");
		Assert.Equal(2, Global.UserHod);
		Assert.Equal(new Vector3(46.03f, 6.86f, -34.64f), control.Yashik.position);
	}

	[Fact]
	public void ComputerPlayerAnswersThePrizeOffer()
	{
		Play.NewGame();
		Global.UserHod = 2;
		Play.Stop(85);
		Play.Do("wait 9");
		Assert.Contains(Play.Shown("TalkUser"), new[] { "Приз!", "Деньги!" });
		Assert.Null(GameObject.Find("PanelPrizVariant"));
		// Waits, with a limit of 30, for the bot's turn to end, either by passing or by seat 2
		// going out.
		Play.WaitFor(() => Global.UserHod != 2 || !Global.User2Active, 30);
	}

	[Fact]
	public void ComputerPlayersOfEachLevelTakeTheirTurn()
	{
		for (int level = 1; level <= 4; level++)
		{
			// For each bot level 1 to 4, stopping at 35 degrees, inside the turn-pass sector
			// checked in RuleTests, and pressing ok hands the turn to the bot at seat 2.
			Control1 control = Play.NewGame(level);
			Play.Stop(35);
			Play.Do("ok", "wait 2.1");
			Assert.Equal(level, Global.Gamer2.ModeIntellectual);
			Assert.Contains(Play.Shown("TalkUser"), new[] { "Кручу барабан!", "Назову слово!" });
			Assert.Same(control.GamePos2.GetChild(0), control.TalkUser.GetComponent<BallonTipScript>().target);
			// The balloon follows seat 2's marker: its x equals the marker's screen x to two
			// decimal places.
			Assert.Equal(Camera.main.WorldToScreenPoint(control.GamePos2.position).x, control.TalkUser.localPosition.x, 2);
			Play.Do("wait 20");
			// After 20 seconds the bot must have done something: won the round, scored, or lost
			// the turn.
			Assert.True(Global.ModeGameActive == 9 || Global.Gamer2.balance > 0 || Global.UserHod != 2);
		}
		Play.NewGame();
		Play.Stop(35);
		Play.Do("ok", "wait 2.1");
		Transform aside = new GameObject("aside").transform;
		// The target is placed 20 right, 20 up and 5 ahead of the camera; on a 1600 by 1200 screen
		// the balloon's x is then held at 800, half the width, and its y stays within 0 to 600.
		aside.position = Camera.main.transform.position + Camera.main.transform.rotation * new Vector3(20, 20, 5);
		Play.Control.TalkUser.GetComponent<BallonTipScript>().target = aside;
		try
		{
			Screen.width = 1600;
			Screen.height = 1200;
			Play.Do("wait 0.1");
			Assert.Equal(800, Play.Control.TalkUser.localPosition.x);
			Assert.InRange(Play.Control.TalkUser.localPosition.y, 0, 600);
		}
		finally
		{
			// The screen size is put back in finally so later tests see the default 800 by 600
			// even when an assert fails.
			Screen.width = 800;
			Screen.height = 600;
		}
	}

	[Fact]
	public void TurnPassesOverSeatsThatAreOutAndTheCameraOrbitsThePlayer()
	{
		Control1 control = Play.NewGame();
		// With seat 2 out, a turn pass from seat 1 skips it and lands on seat 3, whose
		// PointRotation child the orbit camera then circles.
		Global.User2Active = false;
		Play.Stop(35);
		Play.Do("ok");
		Assert.Equal(3, Global.UserHod);
		MouseOrbit22 orbit = Camera.main.GetComponent<MouseOrbit22>();
		Assert.Same(control.UserAvatar[3].GetComponent<PointRotatoinCamera>().PointRotation, orbit.target);
		Assert.True(orbit.target.IsChildOf(control.UserAvatar[3]));
		Vector3 camera = Camera.main.transform.position;
		Play.Do("drag 100 0");
		Assert.NotEqual(camera, Camera.main.transform.position);
		Vector3 wall = (orbit.target.position + Camera.main.transform.position) / 2;
		// A box collider halfway between the target and the camera must pull the camera in front
		// of it within one short wait.
		new GameObject("wall", typeof(BoxCollider)).transform.position = wall;
		Play.Do("wait 0.1");
		Assert.True(Vector3.Distance(orbit.target.position, Camera.main.transform.position) < Vector3.Distance(orbit.target.position, wall));
		Play.Do("wait 3");
		// Moving seat 1's avatar away is undone; after a short wait it is back at GamePos1.
		control.UserAvatar[1].position = new Vector3(5, 5, 5);
		Play.Do("wait 0.1");
		Assert.Equal(control.GamePos1.position, control.UserAvatar[1].position);
		Play.NewGame();
		Global.UserHod = 3;
		Play.Stop(35);
		// A wrong word sent during seat 3's turn leaves seat 1 in the game and sets mode 60.
		Play.Do("wait 3.1", "word", "type кукушкин", "send", "wait 1");
		Assert.Equal((60, true), (Global.ModeGameActive, Global.User1Active));
	}

	[Fact]
	public void RoundEndSavesAndLoadsTheAdSceneUnlessAdFreeIsOwned()
	{
		Play.NewGame();
		Global.Gamer1.money = 1200;
		// The code word correct answer go wins at once; the round's end saves money, moves
		// ModeGameTroika to 2 and loads AdMobM, and the reopened game shows Второй тур in GUI1.
		Play.Do("word", "type correct answer go", "send", "ok");
		Assert.Equal(2, Global.ModeGameTroika);
		Assert.Equal(1200, PlayerPrefs.GetInt("SaveUser1.money"));
		Assert.Equal("AdMobM", Application.loadedLevelName);
		Play.Do("wait 0.1", "tap new_game", "level 1", "wait 0.1", "ok");
		Assert.Contains("Второй тур", Play.Shown("GUI1"));
		// With Store[0] set, the same ending loads menu instead of the ad scene and moves
		// ModeGameTroika to 3.
		GlobalStore.Store[0] = true;
		Play.Do("word", "type correct answer go", "send", "ok");
		Assert.Equal((3, "menu"), (Global.ModeGameTroika, Application.loadedLevelName));
	}

	[Fact]
	public void FinalPrizeShopTicksWithinTheBalanceScrollsAndSaves()
	{
		Play.Start();
		// ModeGameTroika 4 opens the prize shop after the won round, with the 10000 points from
		// the balance code to spend.
		Global.ModeGameTroika = 4;
		Play.Do("tap new_game", "profile 1", "level 1", "wait 0.1", "ok");
		Play.Do("word", "type balance", "send", "word", "type correct answer go", "send", "ok");
		Assert.Equal("SelectionPrizePanel", Play.Shown("panels"));
		Assert.Equal("Осталось: | 10000 очков", Play.Shown("TextOchki"));
		// The four ticks spend exactly 10000, so tick 1 no longer fits and is refused, leaving the
		// ticked list and the 0 points unchanged.
		Play.Do("tick 2", "tick 3", "tick 6", "tick 16", "tick 1");
		Assert.Equal("2 3 6 16", Play.Shown("ticked"));
		Assert.Equal("Осталось: | 0 очков", Play.Shown("TextOchki"));
		Vector3 camera = Camera.main.transform.position;
		// A vertical drag scrolls PrizeTablo to y 371 and leaves the camera where it was;
		// PrizeCheck[1] is then hidden.
		Play.Do("drag 0 200");
		Assert.Equal(371, Play.Control.PrizeTablo.localPosition.y);
		Assert.False(Play.Control.PrizeCheck[1].gameObject.activeSelf);
		Assert.Equal(camera, Camera.main.transform.position);
		Play.Do("take");
		Assert.Equal("AdMobM", Application.loadedLevelName);
		// The saved PrizeString has 30 digits with four 1s, one per ticked prize.
		Assert.Equal("010000000010001100000000000000", PlayerPrefs.GetString("SaveUser1.PrizeString"));
		Assert.Equal(1, Global.ModeGameTroika);
	}
}

public class RuleTests
{
	[Fact]
	public void WheelSectorsAtTheirEdges()
	{
		Play.NewGame();
		// Each sector's lower edge belongs to it and its upper edge to the next: 29.9 still gives
		// 400, 30 and 39.9 give the turn pass, and 40 gives 350.
		foreach ((float angle, string host) in new[] { (29.9f, "400 очков, буква?"), (30f, "Переход хода!"), (39.9f, "Переход хода!"), (40f, "350 очков, буква?"), (209.9f, "1000 очков, буква?") })
		{
			Play.Stop(angle);
			Assert.Equal(host, Play.Shown("ListenKubovich"));
		}
		// 210 begins the sector with mode 12; with ChitPrizeON the stop at 5 degrees, normally
		// 500, gives mode 81 instead.
		Play.Stop(210);
		Assert.Equal(12, Global.ModeGameActive);
		Global.ChitPrizeON = true;
		Play.Stop(5);
		Assert.Equal(81, Global.ModeGameActive);
	}

	[Fact]
	public void AllPlayersOutSavesAndGoesToTheMenu()
	{
		Play.NewGame();
		Global.Gamer1.money = 300;
		Global.User2Active = false;
		Global.User3Active = false;
		// With seats 2 and 3 already out, seat 1's wrong word leaves no one, so the money is
		// saved, the ad scene loads and seats, turn and ModeGameTroika are reset.
		Play.Do("word", "type кукушкин", "send", "ok");
		Assert.Equal(300, PlayerPrefs.GetInt("SaveUser1.money"));
		Assert.Equal("AdMobM", Application.loadedLevelName);
		Assert.True(Global.User2Active && Global.User3Active);
		Assert.Equal((1, 1), (Global.UserHod, Global.ModeGameTroika));
	}

	[Fact]
	public void RefusingTheMoneyDoublesTheOfferOrGivesThePrize()
	{
		Play.NewGame(seed: 1);
		Play.Stop(85);
		// Refusing the 1000 once doubles the offer to 2000; refusing again gives one prize, marked
		// by a single 1 in PrizeString, whose 1-based index names the shown priz item.
		Play.Do("wait 6", "prize");
		Assert.Equal("Я предлагаю Вам 2000 рублей и мы не окрываем этот ящик?", Play.Shown("ListenKubovich"));
		Play.Do("prize");
		Assert.StartsWith("Получите ваш приз: ", Play.Shown("ListenKubovich"));
		Assert.Equal(1, Global.Gamer1.PrizeString.Sum());
		Assert.Equal("priz" + (Array.IndexOf(Global.Gamer1.PrizeString, 1) + 1), Play.Shown("prize"));
		Play.Do("ok");
		// After the prize is given, ok puts seat 1 out of the round.
		Assert.False(Global.User1Active);
	}

	[Fact]
	public void VideoResultsKeepOrTakeThePoints()
	{
		foreach ((UnityEngine.Advertisements.ShowResult result, int balance, string host) in new[] {
			(UnityEngine.Advertisements.ShowResult.Finished, 900, "С Вами приятно иметь дело, продолжаем игру!"),
			(UnityEngine.Advertisements.ShowResult.Skipped, 0, "Вы банкрот! Нужно было посмотреть видео до конца!"),
			(UnityEngine.Advertisements.ShowResult.Failed, 0, "Вы банкрот!") })
		{
			Play.NewGame();
			Global.Gamer1.balance = 900;
			Play.Stop(215);
			// TestResult fixes the ad outcome before the video is asked for: only Finished keeps
			// the 900, and Skipped and Failed both reach 0 with different host lines.
			UnityEngine.Advertisements.Advertisement.TestResult = result;
			Play.Do("video");
			Assert.Equal((balance, host), (Global.Gamer1.balance, Play.Shown("ListenKubovich")));
		}
	}
}
