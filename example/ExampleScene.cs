using UnityEngine;

/// <summary>
/// The engine's part: the objects a scene would hold, built in code, each with the components and
/// fields the scripts expect. Art is blank: empty objects, sizes and clip lengths only. The
/// example and the tests both start the game from here.
/// </summary>
public class ExampleScene {

	public const float frameTime = 1.0f / 30;

	public GameController gameCtrl;
	public RoadController roadCtrl;
	public Road[] roads = new Road[3];
	public Tunnel tunnel;
	public RoadBlock roadBlock;
	public Fog fog;
	public Magnet magnet;
	public GoldCreater goldCreater;
	public Car car;
	public AudioSource audioSource;
	public UIReadyGo readyGo;
	public MyButton pauseButton;
	public GUIText label;
	public Tutorial tutorial;
	public Renderer roadTexture;
	public CarStoreRotate storeCar;

	public ExampleScene() {
		Engine.Clear();
		Screen.width = 800;
		Screen.height = 480;
		add<MySmoothDeltaTime>("Smooth delta time");

		gameCtrl = add<GameController>("Game");
		gameCtrl.aiCtrl = add<AiController>("AI");
		gameCtrl.carCtrl = add<CarController>("Car controller");
		car = gameCtrl.carCtrl.currentCar = add<Car>("Car");

		AudioController audio = add<AudioController>("Audio");
		audio.clips = new AudioClip[] { new AudioClip { name = "Car_SpeedNormal" } };
		audioSource = audio.audioSource = audio.gameObject.AddComponent<AudioSource>();

		gameCtrl.uiCtrl = add<UIController>("UI");
		gameCtrl.uiCtrl.uiPlaying = add<UIPlaying>("Playing", gameCtrl.uiCtrl.transform);
		pauseButton = gameCtrl.uiCtrl.uiPlaying.btPause = add<MyButton>("Pause", gameCtrl.uiCtrl.uiPlaying.transform);
		pauseButton.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(8, 272, 40, 40);
		pauseButton.gameObject.AddComponent<GUITextureScaler>();
		readyGo = gameCtrl.uiCtrl.uiReadyGo = add<UIReadyGo>("Ready-Go", gameCtrl.uiCtrl.transform);
		clips(readyGo.gameObject, 3, "ReadyGo");
		readyGo.gameObject.active = false;
		label = add<GUIText>("Distance label", gameCtrl.uiCtrl.transform);
		FontSelect fontSelect = label.gameObject.AddComponent<FontSelect>();
		for(int i=0; i<FontSelect.MAX_FONTS_COUNT; i++) {
			fontSelect.fonts[i] = new Font { name = "Font " + i };
		}
		fontSelect.fontColor = new Color(1, 0.8f, 0, 1);
		fontSelect.isSetColer = true;

		tutorial = add<Tutorial>("Tutorial");
		gameCtrl.tutorial = tutorial.gameObject;
		tutorial.tutorial_1_steer = clips(make("Steer", tutorial.transform), 1, "Tutorial_1_steer_Enter", "Tutorial_1_steer_Exit");
		tutorial.tutorial_2_tap = clips(make("Tap", tutorial.transform), 1, "Tutorial_2_Tap_Enter", "Tutorial_2_Tap_Exit");
		tutorial.tutorial_3_score = clips(make("Score", tutorial.transform), 1, "Tutorial_3_Score_Enter", "Tutorial_3_Score_Exit");
		tutorial.tutorial_4_item = clips(make("Item", tutorial.transform), 1, "Tutorial_4_Item_Enter", "Tutorial_4_Item_Exit");

		roadCtrl = gameCtrl.roadCtrl = add<RoadController>("Roads");
		roadCtrl.gameCtrl = gameCtrl;
		tunnel = road<Tunnel>("Tunnel", 4);
		tunnel.tunneFrontlObjects = make("Entrances", tunnel.transform);
		tunnel.tunnelDoor = make("Exit door", tunnel.transform);
		roadCtrl.tunnelObject = tunnel.gameObject;
		roadCtrl.roadObjects = new GameObject[roads.Length];
		for(int i=0; i<roads.Length; i++) {
			roads[i] = road<Road>("Road " + i, 3);
			roads[i].tunnelDoor = make("Entrance " + i, tunnel.tunneFrontlObjects.transform);
			roadCtrl.roadObjects[i] = roads[i].gameObject;
		}

		roadBlock = add<RoadBlock>("RoadBlock");
		roadBlock.roadex_Type = RoadEx.RoadEx_Type.RoadBlock;
		roadBlock.carCtrl = gameCtrl.carCtrl;
		roadBlock.aiCtrl = gameCtrl.aiCtrl;
		roadBlock.blockList = new GameObject[2];
		roadBlock.blockFrontList = new GameObject[2];
		roadBlock.blockSidesList = new GameObject[2];
		roadBlock.boxTemlateList = new GameObject[2];
		roadBlock.sideColliderList = new GameObject[2];
		for(int i=0; i<2; i++) {
			GameObject block = roadBlock.blockList[i] = make("Block " + i, roadBlock.transform);
			roadBlock.blockFrontList[i] = make("Front", block.transform);
			roadBlock.blockSidesList[i] = make("Sides", block.transform);
			roadBlock.sideColliderList[i] = make("Side collider", block.transform);
			roadBlock.boxTemlateList[i] = make("Box " + i);
		}
		roadBlock.warningObject_L = clips(make("Warning left"), 2, "Warning");
		roadBlock.warningObject_R = clips(make("Warning right"), 2, "Warning");
		roadCtrl.roadexList = new RoadEx[] { zone(RoadEx.RoadEx_Type.Accelerate), zone(RoadEx.RoadEx_Type.Decelerate), roadBlock };

		fog = roadCtrl.fog = add<Fog>("Fog");
		magnet = roadCtrl.magnet = add<Magnet>("Magnet");
		goldCreater = roadCtrl.goldCreater = add<GoldCreater>("Golds");
		goldCreater.goldPatterns = new GameObject[6];
		for(int i=0; i<goldCreater.goldPatterns.Length; i++) {
			goldCreater.goldPatterns[i] = make("Gold pattern " + i);
		}

		roadTexture = make("Road texture").AddComponent<Renderer>();
		roadTexture.gameObject.AddComponent<TextureAnimation>().offsetSpeed_Y = 0.3f;
		storeCar = add<CarStoreRotate>("Store car");
		storeCar.btCarStoreVirtual = add<MyButton>("Store car button");
		add<Tool_MeasureModelSizeMeasure>("Model").gameObject.AddComponent<Renderer>().bounds.size = new Vector3(2.0f, 1.4f, 4.6f);
	}

	public void run(float seconds) {
		for(int frame=(int)System.Math.Round(seconds / frameTime); frame>0; frame--) {
			Engine.Step(frameTime);
		}
	}

	private static GameObject make(string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	private static T add<T>(string name, Transform parent = null) where T : Component, new() {
		return make(name, parent).AddComponent<T>();
	}

	private static GameObject clips(GameObject go, float length, params string[] names) {
		Animation animation = go.AddComponent<Animation>();
		foreach(string clipName in names) {
			animation.AddClip(clipName, length);
		}
		return go;
	}

	private T road<T>(string name, int partCount) where T : Road, new() {
		T road = add<T>(name, roadCtrl.transform);
		road.roadParts = new GameObject[partCount];
		for(int i=0; i<partCount; i++) {
			road.roadParts[i] = make(name + " part " + i, road.transform);
			road.roadParts[i].AddComponent<Renderer>().bounds.size = new Vector3(12, 1, 28);
		}
		return road;
	}

	private SpeedZone zone(RoadEx.RoadEx_Type type) {
		SpeedZone zone = add<SpeedZone>(type + " zone");
		zone.roadex_Type = type;
		zone.carCtrl = gameCtrl.carCtrl;
		zone.length = 40;
		return zone;
	}
}
