/*
 * Drives the swimming game's components through scripted frames, trigger touches and button
 * clicks, then checks race outcomes, movement, screens and level loads. Helpers build swimmers
 * that carry an Animator, a Collider and one swim script. They fill a finish script's public
 * fields by reflection and stage a wall turn, a front-crawl win or a stunt race. Tests then
 * advance Engine time and read back positions, animator integers, drawn rectangles and loaded
 * level names. Engine, Time, Application, FB and finish_backstk1.TurnDone are shared static state,
 * so each test starts from Engine.Reset and tests run one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Facebook;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit creates a new instance for every test, so this constructor resets the engine before
	/// each one; tests that stage two races in one method also call Engine.Reset themselves.
	/// </summary>
	public GameTests()
	{
		Engine.Reset();
	}

	/// <summary>
	/// Builds a swimmer whose name and tag are both the given string, with an Animator for the swim
	/// scripts' integers, a Collider for Touch to hand over, and the swim script T.
	/// </summary>
	static GameObject Swimmer<T>(string tag) where T : Component, new()
	{
		GameObject swimmer = new GameObject(tag) { tag = tag };
		swimmer.AddComponent<Animator>();
		swimmer.AddComponent<Collider>();
		swimmer.AddComponent<T>();
		return swimmer;
	}

	static void Touch(Component trigger, GameObject swimmer)
	{
		// Delivers OnTriggerEnter to the trigger's object with the swimmer's Collider, as a
		// physics overlap would; a swimmer made without a Collider would pass null.
		trigger.gameObject.SendMessage("OnTriggerEnter", swimmer.GetComponent<Collider>());
	}

	/// <summary>A finish of the given kind, its fields set as the scene would set them.</summary>
	static T Finish<T>(GameObject swimmer, GameObject opponent = null) where T : MonoBehaviour, new()
	{
		GameObject obj = new GameObject("finish");
		T finish = obj.AddComponent<T>();
		GameObject menuobj = new GameObject("menuobj");
		menuobj.AddComponent<share>();
		// Keys are field names; Swimmer and player both get the swimmer so either field name is
		// filled, and the GUISkin's custom styles carry the same names the tests later pass to
		// Engine.Click.
		Dictionary<string, object> values = new Dictionary<string, object> {
			["Swimmer"] = swimmer, ["player"] = swimmer, ["OpponentOne"] = opponent, ["NextLevel"] = "level3",
			["energyBar"] = obj.AddComponent<EnergyBar>(), ["pause"] = new GameObject("pause"), ["menuobj"] = menuobj,
			["finish"] = new GUISkin { customStyles = new[] { "replay", "menu", "next", "facebook" }.Select(name => new GUIStyle { name = name }).ToArray() },
		};
		// Each texture field gets a texture named for what the tests look for: win and lose
		// panels, and replay, menu, next and facebook for the buttons.
		foreach ((string field, string name) in new[] { ("win", "win"), ("lose", "lose"), ("tryagain", "replay"), ("mainmenu", "menu"), ("next", "next"), ("fshare", "facebook") })
		{
			values[field] = new Texture { name = name };
		}
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			// A field is set only if its name is a key and its type accepts the value, so a finish
			// lacking a field, or declaring it with another type, keeps its default; a null
			// opponent is never set, since IsInstanceOfType is false for null.
			if (values.TryGetValue(field.Name, out object value) && field.FieldType.IsInstanceOfType(value))
			{
				field.SetValue(finish, value);
			}
		}
		return finish;
	}

	/// <summary>
	/// Stages the wall turn with one frame, a touch on a dive1 wall, then 1.1 seconds;
	/// Dive1TurnsThePlayerAndAnOpponent shows backmove coming on between 0.9 and 1.45 seconds after
	/// the touch.
	/// </summary>
	static void Turn(GameObject player)
	{
		dive1 wall = new GameObject("wall").AddComponent<dive1>();
		wall.Player = player;
		Engine.Frame();
		Touch(wall, player);
		Engine.Frames(1.1f);
	}

	/// <summary>
	/// Sets up a solo front-crawl race in which the player touches a dive wall and then the finish,
	/// and runs one more frame before the caller checks the result.
	/// </summary>
	static T FrontstrokeWin<T>() where T : MonoBehaviour, new()
	{
		GameObject player = Swimmer<swim_frnt>("Player");
		T finish = Finish<T>(player);
		Engine.Frame();
		Touch(new GameObject("wall").AddComponent<dive>(), player);
		Touch(finish, player);
		Engine.Frame();
		return finish;
	}

	/// <summary>
	/// With landed, the player touches a stunt ramp before the finish;
	/// StuntFinishWinsOnlyWithTheStuntLanded expects a win with the ramp and a loss without it.
	/// </summary>
	static finish_stunt Stunt(bool landed)
	{
		GameObject player = Swimmer<swim_frnt>("Player");
		finish_stunt finish = Finish<finish_stunt>(player);
		Engine.Frame();
		if (landed)
		{
			Touch(new GameObject("ramp").AddComponent<stunt>(), player);
		}
		Touch(finish, player);
		Engine.Frame();
		return finish;
	}

	[Fact]
	public void SwapMaterialsFillsBothSlots()
	{
		GameObject player = new GameObject("player");
		player.AddComponent<Renderer>().materials = new Material[2];
		SwapMaterials swap = player.AddComponent<SwapMaterials>();
		swap.FirstMaterial = new Material { name = "skin" };
		swap.SecondMaterial = new Material { name = "suit" };
		Engine.Frame();
		Assert.Equal(new[] { swap.FirstMaterial, swap.SecondMaterial }, player.GetComponent<Renderer>().materials);
	}

	[Fact]
	public void SwimmersMoveForwardThenBack()
	{
		swim_back swimmer = Swimmer<swim_back>("Player").GetComponent<swim_back>();
		Engine.Frames(1f);
		// One second of forward motion ends at z = 2, so the swimmer moves about 2 units a second.
		Assert.Equal(2f, swimmer.transform.position.z, 0.01f);
		swimmer.move = false;
		swimmer.backmove = true;
		Engine.Frames(0.5f);
		// Half a second of backmove takes z from 2 back to 1, again 2 units a second.
		Assert.Equal(1f, swimmer.transform.position.z, 0.01f);
	}

	[Fact]
	public void Dive1TurnsThePlayerAndAnOpponent()
	{
		GameObject player = Swimmer<swim_back>("Player"), ai = Swimmer<AiAnimation_back>("ai1");
		dive1 wall = new GameObject("wall").AddComponent<dive1>();
		wall.Player = player;
		wall.AiFirst = ai;
		Engine.Frame();
		Touch(wall, player);
		Touch(wall, ai);
		// The touches alone set the static finish_backstk1.TurnDone and stop forward motion of
		// both swimmers.
		Assert.True(finish_backstk1.TurnDone);
		Assert.False(player.GetComponent<swim_back>().move);
		Assert.False(ai.GetComponent<AiAnimation_back>().move);
		// Backmove is still off at 0.9 seconds and on by 1.45, with the player down at y = -1.2;
		// 1.8 seconds later the player is back near y = 0.15.
		Engine.Frames(0.9f);
		Assert.False(player.GetComponent<swim_back>().backmove);
		Engine.Frames(0.55f);
		Assert.True(player.GetComponent<swim_back>().backmove);
		Assert.True(ai.GetComponent<AiAnimation_back>().backmove);
		Assert.Equal(-1.2f, player.transform.position.y, 0.05f);
		Engine.Frames(1.8f);
		Assert.Equal(0.15f, player.transform.position.y, 0.05f);
		// The animator integer is 3 at 3.25 seconds after the touch and 4 by 3.35; the player uses
		// swim, the opponent ai.
		Assert.Equal(3, player.GetComponent<Animator>().GetInteger("swim"));
		Assert.Equal(3, ai.GetComponent<Animator>().GetInteger("ai"));
		Engine.Frames(0.1f);
		Assert.Equal(4, player.GetComponent<Animator>().GetInteger("swim"));
		Assert.Equal(4, ai.GetComponent<Animator>().GetInteger("ai"));
	}

	[Fact]
	public void BackstrokeFinishWinsOnlyAfterTheTurn()
	{
		GameObject player = Swimmer<swim_back>("Player");
		finish_backstk1 finish = Finish<finish_backstk1>(player);
		Engine.Frame();
		// Touching the finish before any turn leaves both wins and loses false.
		Touch(finish, player);
		Assert.False(finish.wins || finish.loses);
		Turn(player);
		Touch(finish, player);
		Assert.True(finish.wins);
		Assert.False(player.GetComponent<swim_back>().backmove);
		Assert.Equal(3, player.GetComponent<Animator>().GetInteger("swim"));
		Engine.Frame();
		// After the win, menu is clicked and a second race is set up in the same test without
		// Reset, and that race is given no turn.
		Engine.Click("menu");
		player = Swimmer<swim_back>("Player");
		finish = Finish<finish_backstk1>(player);
		Engine.Frame();
		Touch(finish, player);
		Assert.False(finish.wins, "the next race needs its own turn");
	}

	[Fact]
	public void BackstrokeOpponentFirstMakesALossWhoseReplayReloads()
	{
		GameObject player = Swimmer<swim_back>("Player"), ai = Swimmer<AiAnimation_back>("ai1");
		finish_backstk1 finish = Finish<finish_backstk1>(player, ai);
		Turn(player);
		Touch(finish, ai);
		// The opponent that reaches the finish first is removed from the engine's objects, and the
		// player's later touch then counts as a loss.
		Assert.DoesNotContain(ai, Engine.Objects);
		Touch(finish, player);
		Assert.True(finish.loses && !finish.wins);
		Engine.Frame();
		Engine.Click("replay");
		Assert.Equal("loading5", Application.loadedLevelName);
	}

	[Fact]
	public void WinScreenButtonsLoadTheirLevelAndRestoreTime()
	{
		// Each button is checked from a fresh Reset, since a click loads a level and restores the
		// time scale.
		foreach ((string button, string level) in new[] { ("menu", "menu"), ("next", "level3") })
		{
			Engine.Reset();
			finish_frntstk finish = FrontstrokeWin<finish_frntstk>();
			Assert.True(finish.wins);
			Assert.Equal(0, Time.timeScale);
			Assert.False(finish.pause.activeSelf);
			Engine.Click(button);
			Assert.Equal(level, Application.loadedLevelName);
			Assert.Equal(1, Time.timeScale);
			Assert.True(finish.pause.activeSelf);
		}
	}

	[Fact]
	public void SoloFinishShowsTheWinPanelAndStopsTheSwimmer()
	{
		finish_frntstk1 finish = FrontstrokeWin<finish_frntstk1>();
		// The solo finish draws the win texture at a third of the width and a fifth of the height,
		// sized to width and height divided by 2.3.
		Assert.Contains(("win", new Rect(Screen.width / 3, Screen.height / 5, Screen.width / 2.3f, Screen.height / 2.3f)), Engine.Drawn);
		Assert.True(finish.Swimmer.GetComponent<swim_frnt>().backmove);
		Assert.False(finish.Swimmer.GetComponent<swim_frnt>().enabled);
	}

	[Fact]
	public void StuntFinishWinsOnlyWithTheStuntLanded()
	{
		finish_stunt finish = Stunt(true);
		Assert.True(finish.wins);
		Assert.Equal(1, finish.player.GetComponent<Animator>().GetInteger("stunt"));
		Engine.Reset();
		finish = Stunt(false);
		Assert.True(finish.loses && !finish.wins);
		Engine.Click("replay");
		Assert.Equal("level7", Application.loadedLevelName);
	}

	[Fact]
	public void LowEnergyShowsTheLoseScreenWhoseReplayReloads()
	{
		finish_backstk1 backstroke = Finish<finish_backstk1>(Swimmer<swim_back>("Player"));
		// An energy value of 10 brings up the full-screen lose texture within one frame; replay
		// then loads loading5 for backstroke and loading for front crawl.
		backstroke.energyBar.valueCurrent = 10;
		Engine.Frame();
		Assert.Contains(("lose", new Rect(0, 0, Screen.width, Screen.height)), Engine.Drawn);
		Engine.Click("replay");
		Assert.Equal("loading5", Application.loadedLevelName);
		finish_frntstk frontstroke = Finish<finish_frntstk>(Swimmer<swim_frnt>("Player"));
		frontstroke.energyBar.valueCurrent = 10;
		Engine.Frame();
		Engine.Click("replay");
		Assert.Equal("loading", Application.loadedLevelName);
	}

	[Fact]
	public void ShareLogsInThenPostsAndRetriesAfterFourSeconds()
	{
		Stunt(true);
		Engine.Click("facebook");
		// The first click only logs in and the second posts; another post follows 4 seconds later,
		// with none yet at 3.8.
		Assert.True(FB.IsLoggedIn);
		Assert.Empty(FB.Posts);
		Engine.Click("facebook");
		Assert.Single(FB.Posts);
		Engine.Frames(3.8f);
		Assert.Single(FB.Posts);
		Engine.Frames(0.2f);
		Assert.Equal(2, FB.Posts.Count);
	}

	[Fact]
	public void LoadingScreensStartTheLevelAndDrawTheBackdrop()
	{
		loading first = new GameObject("loading").AddComponent<loading>();
		first.LevelName = "level5";
		first.loadBG = new Texture { name = "backdrop" };
		// One frame loads LevelName and records the backdrop drawn across the whole screen as the
		// only draw.
		Engine.Frame();
		Assert.Equal("level5", Application.loadedLevelName);
		Assert.Equal(("backdrop", new Rect(0, 0, Screen.width, Screen.height)), Engine.Drawn.Single());
		loading1 second = new GameObject("loading1").AddComponent<loading1>();
		second.LevelName = "level6";
		second.loadBG = first.loadBG;
		Engine.Frame();
		Assert.Equal("level6", Application.loadedLevelName);
		Assert.Equal(("backdrop", new Rect(0, 0, Screen.width, Screen.height)), Engine.Drawn.Single());
	}
}
