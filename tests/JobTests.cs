using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, each started the way the example starts the game.
public class JobTests {

	public const float dt = ExampleScene.frameTime;

	// A new run: the game's statics as a fresh process has them, then the example's scene and its
	// first frame.
	public static ExampleScene start(bool firstInGame = false, int seed = 1) {
		GameState.state = GameState.State.UI;
		RoadEx.currentRoadEx = null;
		AiCreator.limitLane = -1;
		AiCreator.isTwoLanes = false;
		GameData.isFirstInGame = firstInGame;
		GameData.statistics = new float[5];
		RoadController.roadExProbability = 0.5f;
		RoadController.fogProbability = 0.25f;
		UnityEngine.Random.seed = seed;
		ExampleScene scene = new ExampleScene();
		Engine.Step(dt);
		return scene;
	}

	private static void stepUntil(Func<bool> done) {
		for(int i=0; i<20000 && !done(); i++) {
			Engine.Step(dt);
		}
		Assert.True(done());
	}

	[Fact]
	public void gameStartsWithTheTutorialOnlyTheFirstTime() {
		ExampleScene scene = start(firstInGame: true);
		Assert.Equal(GameState.State.Tutorial, GameState.state);
		Assert.True(scene.tutorial);
		Assert.False(scene.readyGo.gameObject.active);

		int starts = 0;
		EventManager.gameStartEvent += () => starts++;
		scene = start();
		Assert.Equal(GameState.State.Prepare, GameState.state);
		Assert.False(scene.tutorial);
		Assert.True(scene.readyGo.gameObject.active);
		Assert.Equal(1, starts);
		Assert.Single(scene.roads, r => r.gameObject.active);
		scene.run(3.1f);
		Assert.Equal(GameState.State.Play, GameState.state);
		Assert.False(scene.readyGo.gameObject.active);
	}

	[Fact]
	public void roadScrollsAndRecycles() {
		ExampleScene scene = start();
		Road road = scene.roads.Single(r => r.gameObject.active);
		Func<int, float> z = i => road.roadParts[i].transform.position.z;
		Assert.Equal(-30 * dt, z(0), 3);
		Assert.Equal(56, z(2) - z(0), 3);

		GameState.state = GameState.State.Pause;
		scene.run(0.5f);
		Assert.Equal(-30 * dt, z(0), 3);

		GameState.state = GameState.State.Prepare;
		scene.run(1);
		Assert.Equal(28, z(2) - z(1), 3);
		Assert.Equal(28, z(0) - z(2), 3);
		Assert.Equal(84 - 31 * 30 * dt, z(0), 1);

		road.hide();
		scene.run(3);
		Assert.False(road.gameObject.active);
	}

	[Fact]
	public void levelsFollowTunnelsAtTheirLengths() {
		ExampleScene scene = start();
		scene.run(3.1f);
		Road first = scene.roads.Single(r => r.gameObject.active);
		float distance = RoadController.distance;
		GameState.state = GameState.State.Crash;
		Engine.Step(dt);
		Assert.Equal(distance, RoadController.distance);

		GameState.state = GameState.State.Play;
		RoadController.distance = 990;
		stepUntil(() => RoadController.isInTunnel);
		Assert.InRange(RoadController.distance, 1000, 1001.1f);
		Assert.True(scene.tunnel.gameObject.active);
		Assert.False(scene.gameCtrl.aiCtrl.isCanCreateBlock());

		stepUntil(() => !RoadController.isInTunnel);
		Assert.InRange(RoadController.distance, 1300, 1302.2f);
		Assert.Equal(2, RoadController.countLevel);
		Assert.Equal(32, CarController.carSpeed);
		Assert.True(scene.gameCtrl.aiCtrl.isCanCreateBlock());
		scene.run(4);
		Assert.NotSame(first, scene.roads.Single(r => r.gameObject.active));

		// Level 2 is 1500 long: 2 * 1500 + 300.
		RoadController.distance = 3290;
		stepUntil(() => RoadController.isInTunnel);
		Assert.InRange(RoadController.distance, 3300, 3301.2f);

		scene.roadCtrl.retry();
		Assert.Equal(0, RoadController.distance);
		Assert.Equal(1, RoadController.countLevel);
		Assert.False(RoadController.isInTunnel);
		Assert.False(scene.tunnel.gameObject.active);
	}

	[Fact]
	public void tunnelPlacesItsDoors() {
		ExampleScene scene = start();
		GameObject door = scene.roads.Single(r => r.gameObject.active).tunnelDoor;
		int exits = 0;
		EventManager.exitTunnelEvent += () => exits++;
		RoadController.distance = 999;
		stepUntil(() => RoadController.isInTunnel);
		Assert.Same(scene.tunnel.roadParts[0].transform, door.transform.parent);
		Assert.Equal(-14.1f, door.transform.localPosition.z, 3);
		Assert.Single(scene.roads, r => r.tunnelDoor.active);
		Assert.False(scene.tunnel.tunnelDoor.active);

		stepUntil(() => !door.active);
		Assert.Same(scene.tunnel.transform, door.transform.parent);

		stepUntil(() => !RoadController.isInTunnel);
		Assert.Equal(1, exits);
		Transform last = scene.tunnel.roadParts.Select(p => p.transform).OrderBy(t => t.position.z).Last();
		Assert.Same(last, scene.tunnel.tunnelDoor.transform.parent);
		Assert.Equal(14.1f, scene.tunnel.tunnelDoor.transform.localPosition.z, 3);
		Assert.True(scene.tunnel.tunnelDoor.active);
	}

	[Fact]
	public void goldAndMagnetComeAndGo() {
		ExampleScene scene = start();
		RoadController.distance = 999;
		stepUntil(() => RoadController.isInTunnel);
		Engine.Step(dt);
		Transform golds = scene.goldCreater.transform;
		Assert.Equal(2, golds.childCount);
		Assert.InRange(golds.GetChild(0).position.z, 123, 125);
		Assert.InRange(golds.GetChild(1).position.z, 223, 225);
		Assert.True(scene.magnet.gameObject.active);
		Assert.InRange(scene.magnet.transform.position.z, 93, 95);

		scene.run(5);
		Assert.Equal(1, golds.childCount);
		Assert.False(scene.magnet.gameObject.active);

		scene.magnet.show(95);
		scene.roadCtrl.retry();
		Assert.Equal(0, golds.childCount);
		Assert.False(scene.magnet.gameObject.active);
	}

	[Fact]
	public void fogRollsFromLevelThreeInPlay() {
		ExampleScene scene = start();
		RoadController.fogProbability = 1;
		scene.run(14);
		Assert.False(scene.fog.gameObject.active);

		RoadController.countLevel = 3;
		scene.run(9.5f);
		Assert.False(scene.fog.gameObject.active);
		scene.run(1);
		Assert.True(scene.fog.gameObject.active);
		scene.run(20);
		Assert.False(scene.fog.gameObject.active);

		scene.fog.show();
		scene.roadCtrl.retry();
		Assert.False(scene.fog.gameObject.active);
	}

	[Fact]
	public void roadEffectsShowOneAtATime() {
		ExampleScene scene = start();
		RoadController.roadExProbability = 1;
		RoadController.distance = 667;
		Engine.Step(dt);
		RoadEx shown = RoadEx.currentRoadEx;
		Assert.Equal(200, shown.transform.position.z - shown.length / 2, 0);
		Assert.All(scene.roadCtrl.roadexList, ex => Assert.False(ex.show(new Vector3(0, 0, 100))));

		// With a blockade on, the AI can't take another: slot 2 is re-rolled.
		scene.gameCtrl.aiCtrl.onRoadBlockEnter();
		for(int i=0; i<10; i++) {
			scene.roadCtrl.retry();
			RoadController.distance = 667;
			Engine.Step(dt);
			Assert.NotEqual(RoadEx.RoadEx_Type.RoadBlock, RoadEx.currentRoadEx.roadex_Type);
		}
	}

	[Fact]
	public void speedZonesChangeTheCarSpeedInTheirLane() {
		ExampleScene scene = start();
		foreach(int slot in new[] { 0, 1 }) {
			RoadEx zone = scene.roadCtrl.roadexList[slot];
			Assert.True(zone.show(new Vector3(0, 0, 20)));
			zone.laneType = Lane.Middle;
			scene.run(1);
			Assert.Equal(slot == 0, CarController.carSpeed > 30);
			Assert.NotEqual(30, CarController.carSpeed);
			// The first passes the car, the second is taken off by a reset.
			if(slot == 0) {
				scene.run(4);
			}
			else {
				scene.roadCtrl.retry();
			}
			Assert.False(zone.gameObject.active);
			Assert.Equal(30, CarController.carSpeed);
		}
	}

	[Fact]
	public void roadBlockClosesAnOuterLane() {
		ExampleScene scene = start();
		RoadBlock block = scene.roadBlock;
		Assert.True(block.show(new Vector3(0, 0, 200)));
		Assert.NotEqual(Lane.Middle, block.laneType);
		int side = block.laneType / 2;
		int boxes = Enumerable.Range(0, 20).Count(i => block.blockSidesList[side].transform.GetChild(i).gameObject.active);
		Assert.InRange(boxes, 5, 20);
		Assert.Equal(13 + boxes * 3.5f, block.length, 3);
		Assert.Equal(boxes * 3.5f, block.sideColliderList[side].transform.localScale.z, 3);
		Assert.Equal(boxes * 1.75f, block.sideColliderList[side].transform.localPosition.z, 3);
		GameObject warning = (GameObject)typeof(RoadBlock).GetField("warningObjectHandle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(block);
		Assert.True(warning.animation.isPlaying);
		Assert.Equal(block.laneType, AiCreator.limitLane);
		Assert.True(AiCreator.isTwoLanes);
		Assert.False(scene.gameCtrl.aiCtrl.isCanCreateBlock());

		scene.run(11);
		Assert.False(block.gameObject.active);
		Assert.False(warning);
		Assert.Equal(-1, AiCreator.limitLane);
		Assert.False(AiCreator.isTwoLanes);
		Assert.True(scene.gameCtrl.aiCtrl.isCanCreateBlock());
	}

	[Fact]
	public void tutorialRunsItsPanelsThenReadyGo() {
		ExampleScene scene = start(firstInGame: true);
		Assert.Equal("Car_SpeedNormal", scene.audioSource.clip.name);
		Assert.True(scene.audioSource.isPlaying);
		Assert.False(scene.pauseButton.gameObject.active);

		// Input while a panel comes in does not count.
		Input.Press(KeyCode.A);
		scene.run(3);
		Assert.Equal(1, scene.tutorial.currentState);
		Input.acceleration = new Vector3(0, 0.3f, 0);
		scene.run(2.5f);
		Assert.Equal(2, scene.tutorial.currentState);
		scene.run(1);
		Input.touchCount = 1;
		scene.run(2.5f);
		Assert.Equal(3, scene.tutorial.currentState);

		int starts = 0;
		EventManager.gameStartEvent += () => starts++;
		scene.car.transform.position = new Vector3(4.2f, 0, 0);
		GameState.state = GameState.State.Pause;
		scene.run(7.5f);
		Assert.True(scene.tutorial);
		GameState.state = GameState.State.Tutorial;
		Engine.Step(dt);
		Assert.False(scene.tutorial);
		Assert.Equal(GameState.State.Prepare, GameState.state);
		Assert.True(scene.readyGo.gameObject.active);
		Assert.Equal(1, starts);
		Assert.True(scene.pauseButton.gameObject.active);
		Assert.Equal(0, scene.car.transform.position.x);
		Assert.False(GameData.isFirstInGame);
	}

	[Fact]
	public void lanesHaveTheirBordersAtTwoPointOne() {
		Assert.Equal(new[] { -4.2f, 0, 4.2f }, new[] { Lane.Left, Lane.Middle, Lane.Right }.Select(Lane.convertToXpos));
		Assert.Equal(new[] { Lane.Left, Lane.Middle, Lane.Middle, Lane.Right }, new[] { -2.1f, -2.09f, 2.09f, 2.1f }.Select(Lane.inLane));
		Assert.True(Lane.isInLane(Lane.Left, -2.1f));
		Assert.False(Lane.isInLane(Lane.Middle, 2.1f));
	}

	[Fact]
	public void timeQueueAveragesItsLastValues() {
		Road.TimeQueen queue = new Road.TimeQueen();
		Assert.True(queue.empty());
		for(int i=0; i<100; i++) {
			queue.insert(i < 37 ? 1000 : 64);
		}
		Assert.True(queue.full());
		Assert.Equal(63 * 64, queue.sum);
		Assert.Equal(64, queue.ave());
	}

	[Fact]
	public void statisticsAddUp() {
		ExampleScene scene = start();
		scene.run(5);
		Assert.InRange(GameData.statistics[1], 1.8f, 2.1f);
		Assert.Equal(30 * GameData.statistics[1], GameData.statistics[0], 1);
		StatisticsSystem.onUseItem(GameProp.Type.Hide);
		StatisticsSystem.onUseItem(GameProp.Type.Reset);
		StatisticsSystem.onUseItem(GameProp.Type.Reset);
		StatisticsSystem.onUseGold(40);
		Assert.Equal(new float[] { 1, 2, 40 }, GameData.statistics.Skip(2));
	}

	[Fact]
	public void fontIsChosenByScreenWidth() {
		ExampleScene scene = start();
		FontSelect select = scene.label.GetComponent<FontSelect>();
		Assert.Same(select.fonts[FontSelect.FONT_LARGE], scene.label.font);
		Assert.Equal(select.fontColor, scene.label.material.color);
		Assert.Equal(Color.white, scene.label.font.material.color);
		select.setActive(false);
		Assert.False(select.gameObject.active);
	}

	[Fact]
	public void guiTextureInsetIsScaled() {
		ExampleScene scene = start();
		Assert.Equal(new Rect(8 * 800 / 480f, 272 * 1.5f, 40 * 800 / 480f, 40 * 1.5f), scene.pauseButton.guiTexture.pixelInset);
	}

	[Fact]
	public void textureOffsetScrollsAndWraps() {
		ExampleScene scene = start();
		scene.run(4 - dt);
		Assert.Equal(0.2f, scene.roadTexture.material.mainTextureOffset.y, 2);
	}

	[Fact]
	public void storeCarTurnsARadianASecond() {
		ExampleScene scene = start();
		scene.run(2 - dt);
		Assert.Equal(2 * 180 / Math.PI, scene.storeCar.transform.localEulerAngles.y, 1);
	}

	[Fact]
	public void modelSizeIsReported() {
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		start();
		Console.SetOut(console);
		Assert.Contains("(2.0, 1.4, 4.6)", log.ToString());
	}
}
