using System;
using UnityEngine;

// Runs about ten minutes of game time at a steady frame time, from the first time in game, and
// prints one line for each thing that happens, read from the game's own state.
public static class Program {

	public static void Main() {
		UnityEngine.Random.seed = 5;
		ExampleScene scene = new ExampleScene();
		float time = 0;
		Action<string> say = line => Console.WriteLine($"{time,6:F1}s {RoadController.distance,6:F0}m  {line}");
		EventManager.gameStartEvent += () => say("game-start event");
		EventManager.exitTunnelEvent += () => say("exit-tunnel event");

		(string, Func<object>)[] watched = {
			("state", () => GameState.state),
			("tutorial panel", () => Tutorial.instance ? Tutorial.instance.currentState : "gone"),
			("roads shown", () => string.Join(" ", Array.ConvertAll(scene.roadCtrl.roadObjects, go => go.active ? go.name : "-"))
				+ (scene.tunnel.gameObject.active ? " Tunnel" : "")),
			("level", () => RoadController.countLevel),
			("in tunnel", () => RoadController.isInTunnel),
			("effect", () => RoadEx.currentRoadEx ? RoadEx.currentRoadEx.roadex_Type + " in lane " + RoadEx.currentRoadEx.laneType : "none"),
			("car speed", () => CarController.carSpeed),
			("gold groups", () => scene.goldCreater.transform.childCount),
			("magnet", () => scene.magnet.gameObject.active),
			("fog", () => scene.fog.gameObject.active),
		};
		string[] last = new string[watched.Length];

		for(int frame=0; frame<10 * 60 * 30; frame++) {
			time = frame * ExampleScene.frameTime;
			// Steer at 2 s and tap at 6 s, while the tutorial asks for them.
			if(frame == 60) {
				Input.Press(KeyCode.A);
			}
			if(frame == 180) {
				Input.Press(KeyCode.W);
			}
			Engine.Step(ExampleScene.frameTime);
			for(int i=0; i<watched.Length; i++) {
				string value = watched[i].Item2().ToString();
				if(value != last[i]) {
					last[i] = value;
					say(watched[i].Item1 + ": " + value);
				}
			}
		}

		Console.WriteLine($"distance {RoadController.distance:F0}, level {RoadController.countLevel}");
		Console.WriteLine("statistics (distance, play time, Hide, Reset, gold spent): " + string.Join(", ", GameData.statistics));
		Console.WriteLine($"font at width {Screen.width}: {scene.label.font.name}, colour {scene.label.material.color}");
		Console.WriteLine("pause button inset: " + scene.pauseButton.guiTexture.pixelInset);
		Console.WriteLine("road texture offset: " + scene.roadTexture.material.mainTextureOffset);
		Console.WriteLine($"turntable angle: {scene.storeCar.transform.localEulerAngles.y % 360:F1} degrees");
	}
}
