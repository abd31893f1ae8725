// The start: does the engine's part (builds the scenes, runs frames, sends triggers and clicks) and
// plays the backstroke level through, printing what a player would see.
using System;
using System.Linq;
using Facebook;
using UnityEngine;

// Blank placeholder art: the real textures are not in the repository.
Texture Blank(string name) => new Texture { name = name };

GameObject Swimmer(string tag)
{
	GameObject swimmer = new GameObject(tag) { tag = tag };
	swimmer.AddComponent<Animator>();
	swimmer.AddComponent<Collider>();
	return swimmer;
}

void Show(string step)
{
	Console.WriteLine(step);
	foreach ((string name, Rect rect) in Engine.Drawn)
	{
		Console.WriteLine($"  drawn: {name} at {rect}");
	}
}

loading loader = new GameObject("loading").AddComponent<loading>();
loader.loadBG = Blank("loadBG");
loader.LevelName = "level5";
Engine.Frame();
Show($"Loading screen ({Screen.width}x{Screen.height}), loading {Application.loadedLevelName}");

GameObject player = Swimmer("Player"), ai1 = Swimmer("ai1"), ai2 = Swimmer("ai2");
player.AddComponent<swim_back>();
ai1.AddComponent<AiAnimation_back>();
ai2.AddComponent<AiAnimation_back1>();
player.AddComponent<Renderer>().materials = new Material[2];
SwapMaterials swap = player.AddComponent<SwapMaterials>();
swap.FirstMaterial = new Material { name = "skin" };
swap.SecondMaterial = new Material { name = "swimsuit" };
dive1 wall = new GameObject("wall").AddComponent<dive1>();
wall.Player = player;
wall.AiFirst = ai1;
wall.AiSecond = ai2;
GameObject menuobj = new GameObject("menuobj");
menuobj.AddComponent<share>();
finish_backstk1 finish = new GameObject("finish").AddComponent<finish_backstk1>();
finish.Swimmer = player;
finish.win = Blank("win");
finish.lose = Blank("lose");
finish.finish = new GUISkin { customStyles = new[] { "replay", "menu", "next", "facebook" }.Select(name => new GUIStyle { name = name }).ToArray() };
finish.energyBar = finish.gameObject.AddComponent<EnergyBar>();
finish.pause = new GameObject("pause");
finish.OpponentOne = ai1;
finish.OpponentTwo = ai2;
finish.NextLevel = "level6";
finish.menuobj = menuobj;

void State(string step)
{
	Console.WriteLine($"{step} (t = {Time.time:F1} s)");
	foreach (GameObject swimmer in new[] { player, ai1, ai2 })
	{
		swim_back swim = swimmer.GetComponent<swim_back>();
		Animator anim = swimmer.GetComponent<Animator>();
		Console.WriteLine($"  {swimmer.tag}: at {swimmer.transform.position}, swim {anim.GetInteger("swim")}, ai {anim.GetInteger("ai")}, move {swim.move}, backmove {swim.backmove}");
	}
}

Engine.Frames(2f);
State($"Level {Application.loadedLevelName}, first length; the player wears {string.Join(" and ", player.GetComponent<Renderer>().materials.Select(material => material.name))}");
foreach (GameObject swimmer in new[] { player, ai1, ai2 })
{
	wall.gameObject.SendMessage("OnTriggerEnter", swimmer.GetComponent<Collider>());
}
State("All three touch the wall");
for (int second = 0; second < 4; second++)
{
	Engine.Frames(1f);
	State("Turning");
}
finish.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
Engine.Frame();
Show($"The player touches the finish: won {finish.wins}, lost {finish.loses}, time scale {Time.timeScale}");
Engine.Click("facebook");
Console.WriteLine($"Share tapped: logged in {FB.IsLoggedIn}, posts {FB.Posts.Count}");
Engine.Click("facebook");
Console.WriteLine($"Share tapped again: posted \"{FB.Posts.Last()}\"");
Engine.Click("next");
Console.WriteLine($"Next tapped: loaded {Application.loadedLevelName}, time scale {Time.timeScale}, objects left {Engine.Objects.Count}");
