// The start: runs level 1 in frames of 1/50 s, delivers what player and physics would, prints each second.
using System;
using System.Linq;
using UnityEngine;

var level = new Level();
// The loop ends only when level 0 is loaded and no active GUITexture is left, so it keeps running
// through any fade after the level changes.
for (var frame = 1; Application.loadedLevel > 0 || Engine.All<GUITexture>().Any(); frame++) {
	if (frame == 50) Level.Enter(level.box, level.water);
	if (frame == 100) Level.Enter(level.wind, level.player);
	if (frame == 180) level.playerState.playerInLight = true;
	// Engine.Frame clears Input.pressed after Update, so each press is seen for one frame only.
	if (frame == 250 || frame == 350) Input.pressed = "Escape";
	// Frame scales the 0.02 s by Time.timeScale, so while that is 0, frames still pass but
	// Time.time stands still.
	Engine.Frame(0.02f);
	// Only every 50th frame prints, such as frame 100 but not 101.
	if (frame % 50 > 0) continue;
	var line = $"{Time.time,4:0.0} s: {Application.levels[Application.loadedLevel]}";
	foreach (var fade in Engine.All<GUITexture>()) line += $", fade {fade.color.a:0.00}";
	// A level load destroys level 1's objects, so their details are printed only while level 1 is
	// loaded.
	if (Application.loadedLevel == 1) {
		line += $", box {level.box.transform.position.y:0.00}, monster {level.MonsterDistance():0.0} away, {Level.Buzz()}, squeak {level.squeak.isPlaying}, wind {level.wind.isPlaying}, menu {level.menu.UI.active}";
	}
	Console.WriteLine(line);
}

// Level 1 as its scene holds it.
public class Level {
	public Collider player = Make<Collider>("Player"), water = Make<Collider>("Water");
	public PlayerState playerState;
	public Rigidbody box = Make<Rigidbody>("Box");
	public AudioSource wind = Make<AudioSource>("Wind"), squeak = Make<AudioSource>("Squeak");
	public EscapeMenu menu = Make<EscapeMenu>("Menu");

	public Level() {
		Application.levels = new[] { "Menu", "Level" };
		Application.loadedLevel = 1;
		player.gameObject.tag = "Player";
		water.gameObject.tag = "Water";
		playerState = (PlayerState)player.gameObject.AddComponent(typeof(PlayerState));
		player.transform.position = new(5, 0, 6);
		var monster = Make<ChasePlayer>("Monster");
		monster.moveSpeed = 2;
		// A prefab, not in the scene.
		Engine.objects.Remove(monster.gameObject);
		// Engine.All walks only Engine.objects, so the removed monster gets no Start or Update and
		// is not counted by MonsterDistance.
		Make<InitLevel>("Init").Monster = monster.transform;
		water.transform.position = new(0, 2, 0);
		box.transform.position = new(20, 7, 0);
		var buoyancy = (Buoyancy)box.gameObject.AddComponent(typeof(Buoyancy));
		buoyancy.floatHeight = 2;
		buoyancy.bounceDamp = 0.5f;
		wind.gameObject.AddComponent(typeof(TriggeredWind));
		squeak.gameObject.AddComponent(typeof(DelaySqueek));
		menu.UI = new GameObject("UI");
		Make<EndGame>("End");
	}

	/// <summary>
	/// Min throws when no active ChasePlayer exists.
	/// </summary>
	public float MonsterDistance() => Engine.All<ChasePlayer>().Min(m => (m.transform.position - player.transform.position).magnitude);

	public static string Buzz() => string.Join(" ", Engine.All<AudioObject>().Select(a => a.audioID));

	static T Make<T>(string name) where T : Component => (T)new GameObject(name).AddComponent(typeof(T));

	/// <summary>
	/// SendMessage calls OnTriggerEnter on each script of the trigger's object, as the physics
	/// engine would on contact.
	/// </summary>
	public static void Enter(Component trigger, Collider other) => trigger.gameObject.SendMessage("OnTriggerEnter", other);
}
