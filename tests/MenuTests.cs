/*
 * Drives the menu scene end to end through a Play helper, which starts or restarts the scene, runs
 * scripted steps such as taps, waits and key presses, and reports what an object currently shows.
 * Each test then checks the result in Unity state, PlayerPrefs, Engine.Quitting or the Global
 * fields.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SoundPreferencePlaysOrMutesTheMenuMusic()
	{
		Play.Start();
		Assert.Equal("menu_music", Play.Shown("sound ControlObject"));
		// On a first start the sound preference is 1, which matches the menu music playing above.
		Assert.Equal(1, PlayerPrefs.GetInt("SoundON"));
		PlayerPrefs.SetInt("SoundON", 0);
		PlayerPrefs.Save();
		// A restart makes the scene load read the saved 0, so the sound object then shows nothing.
		Play.Restart();
		Assert.Null(Play.Shown("sound ControlObject"));
	}

	[Fact]
	public void NewGameTapFlashesOpensTheNewGamePanelAndFadesTheMusic()
	{
		Play.Start();
		Play.Do("tap new_game");
		Assert.Equal("Main1", Play.Shown("panels"));
		Assert.Equal("item_lit", GameObject.Find("new_game").GetComponent<Renderer>().material.name);
		// After 1.5 seconds the highlight has gone back to its normal material and the music has
		// faded to volume 0. Tapping exit at this point does not quit.
		Play.Do("wait 1.5", "tap exit");
		Assert.Equal("item", GameObject.Find("new_game").GetComponent<Renderer>().material.name);
		Assert.Equal("menu_music at 0.0", Play.Shown("sound ControlObject"));
		Assert.False(Engine.Quitting);
	}

	[Fact]
	public void ExitQuitsOnlyWithinReach()
	{
		Play.Start();
		// At z -120 the camera is too far away, so touching exit does nothing. At -14 the same
		// touch quits.
		Camera.main.transform.position = new Vector3(0, 1, -120);
		Play.Do("touch exit");
		Assert.False(Engine.Quitting);
		Camera.main.transform.position = new Vector3(0, 1, -14);
		Play.Do("touch exit");
		Assert.True(Engine.Quitting);
		Assert.Equal("item_lit", GameObject.Find("exit").GetComponent<Renderer>().material.name);
	}

	[Fact]
	public void NewGameStartsOnlyWithAProfileAndSeatsThreePlayers()
	{
		Play.Start();
		// Choosing a level without a profile leaves the menu loaded. Once profile 3 is chosen, the
		// game scene loads and the typed name goes to Gamer1.
		Play.Do("tap new_game", "name Вася", "level 2");
		Assert.Equal("menu", Application.loadedLevelName);
		Play.Do("profile 3", "level 2", "wait 0.1");
		Assert.Equal("game", Application.loadedLevelName);
		Assert.False(Global.GuiMode);
		Assert.Equal((3, 1, "Вася"), (Global.Gamer1.ID, Global.Gamer1.IDModel, Global.Gamer1.NameGamer));
		Assert.Equal((0, 2, 2), (Global.Gamer2.ID, Global.Gamer2.IDModel, Global.Gamer2.ModeIntellectual));
		Assert.Equal((0, 3, 2), (Global.Gamer3.ID, Global.Gamer3.IDModel, Global.Gamer3.ModeIntellectual));
		Assert.All(new[] { "GamePos1", "GamePos2", "GamePos3" }, seat => Assert.Equal(1, GameObject.Find(seat).transform.childCount));
	}

	[Fact]
	public void WonMoneyShowsInProgressAlsoAfterARestart()
	{
		Play.NewGame();
		Play.Stop(85);
		Play.Do("wait 6", "money", "ok");
		// Waits, with a limit of 300, until it is player 1's turn in game mode 2 before answering.
		Play.WaitFor(() => Global.UserHod == 1 && Global.ModeGameActive == 2, 300);
		Play.Do("word", "type correct answer go", "send", "ok", "wait 0.1", "tap progress");
		Assert.StartsWith("Игрок 1: 1000 руб., призов: 0 | Игрок 2: 0 руб.", Play.Shown("Progress"));
		// The 1000 won still shows after a restart, so the progress survives reloading the scene.
		Play.Restart();
		Play.Do("tap progress");
		Assert.StartsWith("Игрок 1: 1000 руб., призов: 0 | Игрок 2: 0 руб.", Play.Shown("Progress"));
	}

	[Fact]
	public void IntroCameraFliesItsWaypointsLookingAtItsTargetAndThinsTheFog()
	{
		Play.Start();
		FollowPointsLookAt intro = Object.FindObjectOfType<FollowPointsLookAt>();
		Play.Do("wait 0.1");
		Assert.True(RenderSettings.fog && RenderSettings.fogDensity < 0.03f);
		// After 15 seconds the camera has left its first waypoint and the fog is off. The camera's
		// forward direction must be within a dot product of 0.95 of the direction to its target.
		Play.Do("wait 15");
		Assert.True(intro.CurrentPoint > 0);
		Assert.False(RenderSettings.fog);
		Assert.Equal(0, RenderSettings.fogDensity);
		Vector3 towards = (intro.target.position - intro.transform.position).normalized;
		Assert.True(Vector3.Dot(intro.transform.rotation * Vector3.forward, towards) > 0.95f);
		Play.Do("key escape");
		Assert.True(Engine.Quitting);
	}

	[Fact]
	public void MenuSceneryScriptsRun()
	{
		Play.Start();
		Assert.True(Camera.main.GetComponent<FastBloom>().enabled);
		Assert.False(Camera.main.GetComponent<BloomAndLensFlares>().enabled);
		Assert.Equal("r", Play.Shown("sound Ambience"));
		FollowPoints3 bird = Object.FindObjectOfType<FollowPoints3>();
		Vector3 start = bird.transform.position;
		// After F3 the bird has moved and its current waypoint is its end point.
		Play.Do("wait 1", "key f3", "wait 0.1");
		Assert.NotEqual(start, bird.transform.position);
		Assert.Same(bird.pointEnd, bird.point[bird.CurrentPoint]);
		ControlXZK dancer = Object.FindObjectOfType<ControlXZK>();
		// The dancer is moved away, and within 0.1 seconds it is back at its start position.
		dancer.transform.position = new Vector3(9, 9, 9);
		Play.Do("wait 0.1");
		Assert.Equal(dancer.startPos, dancer.transform.position);
		Assert.NotNull(Object.FindObjectOfType<EnableVisibleObjects>());
	}
}
