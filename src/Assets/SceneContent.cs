using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// What the game's scene and prefab files hold that its code looks up: the engine scenes
// (EmptyScene, Loading, Play) and, for the scenes and popups the framework builds, the children,
// prefabs, arrays and buttons their handlers read. Art is blank; every single reference left
// unset here is given a blank object by Player.FillPlaceholders.
// Prefabs live under an inactive "prefabs" child of the scene root, so they never wake and their
// clones (Instantiate) come out active. Buttons send to the handler on the root.
public static class SceneContent
{
	#region engine scenes
	public static void Load(string name)
	{
		if (name == "EmptyScene")
		{
			// EmptyScene: loads "Loading"
			new GameObject("EmptyScene").AddComponent<EmptyScene>();
		}
		else if (name == "Loading")
		{
			// LoadingHandler: its Renderer with a blank full screen texture (StretchScale), and cam
			GameObject camera = new GameObject("Camera");
			camera.SetActive(false);
			Add<Camera>(camera).orthographic = true;
			tk2dCamera cam = Add<tk2dCamera>(camera);
			GameObject loading = new GameObject("Loading");
			loading.SetActive(false);
			MeshRenderer renderer = loading.AddComponent<MeshRenderer>();
			renderer.sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
			renderer.sharedMaterial.mainTexture = new Texture2D(720, 1280);
			loading.AddComponent<LoadingHandler>().cam = cam;
			camera.SetActive(true);
			loading.SetActive(true);
		}
		else if (name == "Play")
		{
			// Director (boot), InputManager (BoardManager's touches), the main camera
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>().orthographic = true;
			camera.transform.localPosition = new Vector3(0f, 0f, -10f);
			new GameObject("InputManager").AddComponent<InputManager>();
			new GameObject("Director").AddComponent<Director>();
		}
	}
	#endregion

	#region scenes and popups
	public static void Build(string name, GameObject root)
	{
		if (name.EndsWith("Popup"))
		{
			// a popup's curtain takes the touches under it, in front of the board
			GameObject curtain = Child(root, "curtain");
			Add<BoxCollider>(curtain).size = new Vector3(20f, 20f, 1f);
			curtain.transform.localPosition = new Vector3(0f, 0f, -1f);
			Set(root.GetComponent<MonoBehaviour>(), "curtain", curtain);
		}
		switch (name)
		{
			case "PlayScene": PlayScene(root); break;
			case "LevelEditorScene": LevelEditorScene(root); break;
			case "LevelScene": LevelScene(root); break;
			case "PackageScene": PackageScene(root); break;
			case "MainScene": MainScene(root); break;
			case "ClearPopup": ClearPopup(root); break;
			case "ShopPopup": ShopPopup(root); break;
			case "TutorialPopup":
				root.GetComponent<TutorialPopupHandler>().contents = Objects(root, "content", 8);	// pages 0..7 (PlaySceneHandler's tutorial indices)
				Buttons(root, root, "closeBtn okBtn");
				break;
			case "ClearPackagePopup": Buttons(root, root, "nextBtn"); break;
			case "CloudPopup": Buttons(root, root, "loadBtn saveBtn achievementsBtn leaderboardsBtn closeBtn signOutBtn:OnClickSign"); break;
			case "FeedBackPopup": Buttons(root, root, "noThanksBtn:OnClickNoThanks sendBtn:OnClickSend closeBtn:OnClickClose"); break;
			case "PausedPopup": Buttons(root, root, "closeBtn resumeBtn supportBtn"); break;
			case "PreviewPopup": Buttons(root, root, "closeBtn closeBtn2"); break;
			case "QuitPopup": Buttons(root, root, "closeBtn noBtn yesBtn"); break;
			case "RatePopup": Buttons(root, root, "closeBtn notReallyBtn loveItBtn rateBtn contactBtn"); break;
			case "RateUsPopup": Buttons(root, root, "noThanksBtn:OnClickNoThanks sureBtn:OnClickSure closeBtn:OnClickClose"); break;
			case "ThankyouPopup": Buttons(root, root, "claimBtn:OnClickClaim"); break;
		}
	}

	// PlaySceneHandler, BoardManager, Ball, the tiles and their animations, HintInfo
	static void PlayScene(GameObject root)
	{
		PlaySceneHandler handler = root.GetComponent<PlaySceneHandler>();
		// cam: the scene camera (Scene.SceneCamera, BoardManager's raycast) with its tk2dCamera (SetBoardRatio)
		Camera cam = SceneCamera(root);
		Add<tk2dCamera>(cam.gameObject);
		Set(handler, "cam", cam);
		Board(root, null);
		handler.hintImage = Hint(root);

		// A (time mode) and B (move mode) with their texts and timer bar
		handler.A = Child(root, "A");
		handler.time = Child<tk2dTextMesh>(handler.A, "time");
		handler.infiniteTime = Child<tk2dSprite>(handler.A, "infiniteTime");
		handler.timebarbg = Child<tk2dSlicedSprite>(handler.A, "timebarbg");
		handler.timebar = Child<tk2dSlicedSprite>(handler.A, "timebar");
		handler.B = Child(root, "B");
		handler.txtTarget_B = Child<tk2dTextMesh>(handler.B, "txtTarget_B");
		handler.txtMove_B = Child<tk2dTextMesh>(handler.B, "txtMove_B");
		handler.txtBest_B = Child<tk2dTextMesh>(handler.B, "txtBest_B");

		// SetBoardRatio: the top and bottom bars' offsets from the screen edges
		handler.topUIPos = Child(root, "topUIPos").transform;
		handler.topUIPos.localPosition = new Vector3(0f, -2f, 0f);
		handler.bottomUIPos = Child(root, "bottomUIPos").transform;
		handler.bottomUIPos.localPosition = new Vector3(0f, 1.8f, 0f);

		// stars of the level record (star), their bars (starbar); hidden in the tutorial
		GameObject stars = Child(root, "stars");
		handler.starObj = new GameObject[3];
		handler.star = new MeshRenderer[3];
		handler.starbar = new MeshRenderer[3];
		for (int i = 0; i < 3; ++i)
		{
			handler.starObj[i] = Child(stars, "star" + i);
			handler.starbar[i] = Child<MeshRenderer>(handler.starObj[i], "starbar");
			handler.star[i] = Child<MeshRenderer>(handler.starObj[i], "star");
		}
		handler.tutorialDisableObjs = new GameObject[] { stars };

		// buttons (OnClick, OnClickSound) with the colliders ControlButton switches; placed at the
		// screen's top and bottom, off the board, and the bouncing restart and hint buttons' positions are read
		tk2dUIItem[] items = Buttons(root, root, "backBtn btnPause restartBtn hintBtn");
		handler.soundToggle = Toggle(root, "soundToggle", root, "OnClickSound");
		handler.restartBtn = items[2].transform;
		handler.hintBtn = items[3].transform;
		items[0].transform.localPosition = new Vector3(-3f, 5.8f, 0f);
		items[1].transform.localPosition = new Vector3(3f, 5.8f, 0f);
		items[2].transform.localPosition = new Vector3(-1.5f, -5.6f, 0f);
		items[3].transform.localPosition = new Vector3(1.5f, -5.6f, 0f);
		handler.soundToggle.transform.localPosition = new Vector3(1.8f, 5.8f, 0f);
		handler.buttonColliders = new BoxCollider[]
		{
			Add<BoxCollider>(items[0].gameObject), Add<BoxCollider>(items[1].gameObject), Add<BoxCollider>(items[2].gameObject),
			Add<BoxCollider>(items[3].gameObject), Add<BoxCollider>(handler.soundToggle.gameObject)
		};
	}

	// LevelEditorSceneHandler, editorTile, and the BoardManager of its play mode
	static void LevelEditorScene(GameObject root)
	{
		LevelEditorSceneHandler handler = root.GetComponent<LevelEditorSceneHandler>();
		Set(handler, "cam", SceneCamera(root));
		// goBoard: the play mode's board (shown by "Change Mode"); goEditorBoard: the editor tiles and balls
		handler.goBoard = Child(root, "goBoard");
		Board(root, handler.goBoard);
		handler.goBoard.SetActive(false);
		handler.goEditorBoard = Child(root, "goEditorBoard");
		handler.tileParent = Child(handler.goEditorBoard, "tileParent").transform;
		handler.ballParent = Child(handler.goEditorBoard, "ballParent").transform;
		handler.scrollableArea = ScrollArea(root, "scrollableArea");

		// eTilego: the editor tile prefab (editorTile with its image, and its tk2dUIItem)
		GameObject tile = Child(Prefabs(root), "editorTile");
		Add<editorTile>(tile).image = Child<tk2dSprite>(tile, "image");
		Add<tk2dUIItem>(tile).sendMessageTarget = root;
		handler.eTilego = tile;

		// makeboardWnd (opened by "MakeBoard"): board size buttons (OnClickMakeBoardWnd)
		handler.makeboardWnd = Child(root, "makeboardWnd");
		Buttons(handler.makeboardWnd, root, "confirmBtn:OnClickMakeBoardWnd widthUpBtn:OnClickMakeBoardWnd widthDownBtn:OnClickMakeBoardWnd heightUpBtn:OnClickMakeBoardWnd heightDownBtn:OnClickMakeBoardWnd");
		handler.widthTextMesh = Child<tk2dTextMesh>(handler.makeboardWnd, "widthTextMesh");
		handler.heightTextMesh = Child<tk2dTextMesh>(handler.makeboardWnd, "heightTextMesh");
		handler.makeboardWnd.SetActive(false);
	}

	// LevelSceneHandler, LevelWidget: 20 level widgets of a package, 9 of the tutorial
	static void LevelScene(GameObject root)
	{
		LevelSceneHandler handler = root.GetComponent<LevelSceneHandler>();
		handler.levelContent = Levels(root, "levelContent", 20);
		handler.tutorialLevelContent = Levels(root, "tutorialLevelContent", 9);
		Buttons(root, root, "backBtn");
	}

	static GameObject Levels(GameObject root, string name, int count)
	{
		// shown by SetPackageWidget
		GameObject content = Child(root, name);
		for (int i = 0; i < count; ++i)
		{
			// named "level", sending OnClick to the handler (LevelWidget.Init sets it too)
			tk2dUIItem item = Buttons(content, root, "level")[0];
			GameObject level = item.gameObject;
			ButtonAnimation animation = Add<ButtonAnimation>(level);
			animation.uiItem = item;
			animation.parent = level.transform;
			tk2dUIUpDownButton updown = Add<tk2dUIUpDownButton>(level);
			updown.uiItem = item;
			updown.downStateGO = Child(level, "down");
			// its lock, number and stars, inside it
			LevelWidget widget = Add<LevelWidget>(level);
			widget.A = Child(level, "A");
			widget.bg = Child<tk2dSprite>(level, "bg");
			widget.lockObj = Child(level, "lockObj");
			widget.unlockObj = Child(level, "unlockObj");
			widget.unlockTitle = Child<tk2dTextMesh>(widget.unlockObj, "unlockTitle");
			widget.titlePos = widget.unlockTitle.transform;
			widget.starblankObj = Child(level, "starblankObj");
			widget.starObj = Child(level, "starObj");
			widget.stars = Renderers(widget.starObj, "star", 3);
		}
		content.SetActive(false);
		return content;
	}

	// PackageSceneHandler: page 0 holds the tutorial package, then pages of 5 packages (prefab "package")
	static void PackageScene(GameObject root)
	{
		PackageSceneHandler handler = root.GetComponent<PackageSceneHandler>();
		handler.scrollableArea = ScrollArea(root, "scrollableArea");
		handler.scrollPage = Add<tk2dUIScrollPage>(handler.scrollableArea.gameObject);
		GameObject content = handler.scrollableArea.contentContainer;

		GameObject page = Child(content, "page0");
		Add<PackagePage>(page);
		GameObject tutorial = Child(page, "tutorialPackage");
		Add<tk2dUIItem>(tutorial).sendMessageTarget = root;
		TutorialPackageWidget tutorialWidget = Add<TutorialPackageWidget>(tutorial);
		tutorialWidget.title = Child<tk2dTextMesh>(tutorial, "title");
		tutorialWidget.clearCount = Child<tk2dTextMesh>(tutorial, "clearCount");

		GameObject package = Child(Prefabs(root), "package");
		Add<tk2dUIItem>(package).sendMessageTarget = root;
		PackageWidget widget = Add<PackageWidget>(package);
		widget.title = Child<tk2dTextMesh>(package, "title");
		widget.clearCount = Child<tk2dTextMesh>(package, "clearCount");
		widget.starCount = Child<tk2dTextMesh>(package, "starCount");
		widget.lockObj = Child(package, "lockObj");
		widget.completeObj = Child(package, "completeObj");

		// enough pages for the package tables; widgets start hidden (InvalidateWidget shows the used ones)
		int packages = DataContainer<Data.Root>.Data.PackageTables.Length;
		for (int p = 0; p * 5 < packages; ++p)
		{
			page = Child(content, "page" + (p + 1));
			Add<PackagePage>(page);
			for (int i = 0; i < 5; ++i)
			{
				((GameObject)Object.Instantiate(package, page.transform)).SetActive(false);
			}
		}

		tk2dUIItem[] items = Buttons(root, root, "backBtn LButton:OnClickNavi RButton:OnClickNavi");
		handler.LButton = items[1].gameObject;
		handler.RButton = items[2].gameObject;
	}

	// MainSceneHandler, MainSideBar with its views: RTBMPSetting and RTBSPMessage (MessageWidget prefab)
	static void MainScene(GameObject root)
	{
		Buttons(root, root, "playmoveBtn playtimeBtn moreBtn emailBtn rateBtn shopBtn serviceBtn");

		GameObject bar = Child(root, "mainSideBar");
		MainSideBar sideBar = Add<MainSideBar>(bar);
		root.GetComponent<MainSceneHandler>().mainSideBar = sideBar;
		sideBar.body = Child(bar, "body").transform;
		GameObject body = sideBar.body.gameObject;
		sideBar.blocker = Buttons(bar, bar, "blocker:OnClickBlocker")[0].gameObject;
		Buttons(body, bar, "closeBtn:OnClickClose");
		sideBar.toggles = new tk2dUIToggleButton[]
		{
			Toggle(bar, "settingToggle", bar, "OnClickSetting"), Toggle(bar, "messageToggle", bar, "OnClickMessage")
		};

		// VIEW.SETTING: RTBMPSetting's toggles
		GameObject setting = Child(body, "RTBMPSetting");
		RTBMPSetting settings = Add<RTBMPSetting>(setting);
		settings.soundToggle = Toggle(setting, "soundToggle", setting, "OnClickSound");
		settings.notificationToggle = Toggle(setting, "notificationToggle", setting, "OnClickNotification");
		settings.conserveBatteryToggle = Toggle(setting, "conserveBatteryToggle", setting, "OnClickConserveBattery");
		settings.tutorialToggle = Toggle(setting, "tutorialToggle", setting, "OnClickTutorial");
		settings.needHelpToggle = Toggle(setting, "needHelpToggle", setting, "OnClickNeedHelp");
		settings.conserveBG = new tk2dBaseSprite[] { Child<tk2dSprite>(setting, "conserveBG") };

		// VIEW.MESSAGE: RTBSPMessage's list, its claim-all button and the message prefab
		GameObject messages = Child(body, "RTBSPMessage");
		RTBSPMessage messageView = Add<RTBSPMessage>(messages);
		messageView.scrollableArea = ScrollArea(messages, "scrollableArea");
		messageView.noMessage = Child(messages, "noMessage");
		// the count badge on the messages toggle: its number goes with it
		messageView.parentMessageCount = Child(sideBar.toggles[1].gameObject, "parentMessageCount");
		messageView.messageCount = Child<tk2dTextMesh>(messageView.parentMessageCount, "messageCount");
		Buttons(messages, messages, "getAllBtn:OnClickAllMessage");
		GameObject message = Child(Prefabs(root), "message");
		MessageWidget widget = Add<MessageWidget>(message);
		widget.ITEMNAME = new string[] { "icon_hint" };	// by MessageData.TYPE
		widget.itemIcon = Child<tk2dSprite>(message, "itemIcon");
		widget.subjectLabel = Child<tk2dTextMesh>(message, "subjectLabel");
		widget.descriptionLabel = Child<tk2dTextMesh>(message, "descriptionLabel");
		widget.item = Buttons(message, message, "getBtn")[0];
		widget.GetButtonCollider = Add<BoxCollider>(widget.item.gameObject);
		messageView.prefabMessage = message;

		// the side bar opens with one view shown; the messages view stays active so that its badge counts the gifts
		sideBar.views = new GameObject[] { setting, messages };
		setting.SetActive(false);
	}

	// ClearPopupHandler: A (a level) and B (a tutorial level) with their stars and buttons
	static void ClearPopup(GameObject root)
	{
		ClearPopupHandler handler = root.GetComponent<ClearPopupHandler>();
		List<BoxCollider> colliders = new List<BoxCollider>();
		handler.A = Child(root, "A");
		handler.timeObj = Child(handler.A, "timeObj");
		handler.currenttime = Child<tk2dTextMesh>(handler.timeObj, "currenttime");
		handler.besttime = Child<tk2dTextMesh>(handler.timeObj, "besttime");
		handler.movedObj = Child(handler.A, "movedObj");
		handler.txtMove = Child<tk2dTextMesh>(handler.movedObj, "txtMove");
		handler.txtTarget = Child<tk2dTextMesh>(handler.movedObj, "txtTarget");
		handler.txtBest = Child<tk2dTextMesh>(handler.movedObj, "txtBest");
		handler.stars = Renderers(handler.A, "star", 3);
		handler.particles = Objects(handler.A, "particle", 3);
		handler.buttons = ClearButtons(handler.A, root, colliders, out handler.buttonnames);
		handler.videoButton = Buttons(handler.A, root, "videoButton:OnClickWatch")[0].gameObject;
		handler.rewardObj = Child(handler.A, "rewardObj");
		Buttons(handler.rewardObj, root, "getBtn:OnClickGet");
		handler.B = Child(root, "B");
		handler.star_B = Child(handler.B, "star_B");
		handler.buttons_B = ClearButtons(handler.B, root, colliders, out handler.buttonnames_B);
		handler.buttonColliders = colliders.ToArray();
	}

	static MeshRenderer[] ClearButtons(GameObject parent, GameObject root, List<BoxCollider> colliders, out MeshRenderer[] names)
	{
		tk2dUIItem[] items = Buttons(parent, root, "levelBtn replayBtn nextBtn");
		MeshRenderer[] buttons = new MeshRenderer[items.Length];
		names = new MeshRenderer[items.Length];
		for (int i = 0; i < items.Length; ++i)
		{
			buttons[i] = Add<MeshRenderer>(items[i].gameObject);
			names[i] = Child<MeshRenderer>(items[i].gameObject, "name");
			colliders.Add(Add<BoxCollider>(items[i].gameObject));
		}
		return buttons;
	}

	// ShopPopupHandler: the packs' buttons, and the ad-free button's collider and sold-out cover
	static void ShopPopup(GameObject root)
	{
		ShopPopupHandler handler = root.GetComponent<ShopPopupHandler>();
		Buttons(root, root, "closeBtn restoreBtn hint5Btn:OnClickHint5 hint27Btn:OnClickHint27 hint55Btn:OnClickHint55 hint130Btn:OnClickHint130");
		GameObject adfree = Buttons(root, root, "adfreeBtn:OnClickAdFree")[0].gameObject;
		handler.AdCollider = Add<BoxCollider>(adfree);
		handler.AdBlockrender = Child<MeshRenderer>(adfree, "AdBlockrender");
	}
	#endregion

	#region board (PlayScene and LevelEditorScene)
	// BoardManager: one tile prefab per TILETYPE value a level holds, the ball prefab, tileParent,
	// and the collider "board" (9x9 units at the origin, as CalcPos lays the tiles) its raycast looks for
	static BoardManager Board(GameObject root, GameObject boardParent)
	{
		GameObject prefabs = Prefabs(root);
		BoardManager board = Child<BoardManager>(root, "BoardManager");
		if (boardParent == null)
		{
			boardParent = board.gameObject;
		}
		board.tileParent = Child(boardParent, "tileParent");
		Child<BoxCollider>(boardParent, "board").size = new Vector3(9f, 9f, 1f);

		board.tilePrefabs = new GameObject[(int)TILETYPE.FLIP];
		Tile<NormalTile>(board, prefabs, TILETYPE.NONFLIP);
		Tile<BlockTile>(board, prefabs, TILETYPE.BLOCK_ALL);
		Tile<BlockUDTile>(board, prefabs, TILETYPE.BLOCK_UP_DOWN);
		Tile<BlockLRTile>(board, prefabs, TILETYPE.BLOCK_LEFT_RIGHT);
		Direction(Tile<DirectionLeftTile>(board, prefabs, TILETYPE.DIRECTION_LEFT));
		Direction(Tile<DirectionRightTile>(board, prefabs, TILETYPE.DIRECTION_RIGHT));
		Direction(Tile<DirectionUpTile>(board, prefabs, TILETYPE.DIRECTION_UP));
		Direction(Tile<DirectionDownTile>(board, prefabs, TILETYPE.DIRECTION_DOWN));

		ITile tile = Tile<MagnetTile>(board, prefabs, TILETYPE.MAGNETIC);
		MagnetTileAnimation magnet = Add<MagnetTileAnimation>(tile.gameObject);
		magnet.images = Renderers(tile.gameObject, "wave", 3);
		magnet.bg = Child<MeshRenderer>(tile.gameObject, "bg");
		tile.tileAnimation = magnet;

		// PortalTileAnimation turns the tile's child "front"
		tile = Tile<WarpTile>(board, prefabs, TILETYPE.WARP);
		tile.tileAnimation = Add<PortalTileAnimation>(tile.gameObject);

		tile = Tile<BallChangeTile>(board, prefabs, TILETYPE.BALLCHANGE);
		BCTileAnimation change = Add<BCTileAnimation>(tile.gameObject);
		change.images = Renderers(tile.gameObject, "ball", 2);
		change.bg = Child<MeshRenderer>(tile.gameObject, "bg");
		tile.tileAnimation = change;

		GameObject ball = Child(prefabs, "ball");
		Add<Ball>(ball).ballImage = Child<tk2dSprite>(ball, "ballImage");
		board.ballPrefab = ball;
		return board;
	}

	// a tile prefab: its root (placed by BoardManager) holds the ITile, which holds "front" and "back"
	static T Tile<T>(BoardManager board, GameObject prefabs, TILETYPE type) where T : ITile
	{
		GameObject prefab = Child(prefabs, "tile" + (int)type);
		T tile = Child<T>(prefab, "tile");
		tile.frontImage = Child<tk2dSprite>(tile.gameObject, "front");
		tile.backImage = Child<tk2dSprite>(tile.gameObject, "back");
		board.tilePrefabs[(int)type] = prefab;
		return tile;
	}

	static void Direction(ITile tile)
	{
		DRTileAnimation animation = Add<DRTileAnimation>(tile.gameObject);
		animation.images = Renderers(tile.gameObject, "arrow", 3);
		tile.tileAnimation = animation;
	}

	// PlaySceneHandler.hintImage: the finger slides along the line from start to end.x
	static HintInfo Hint(GameObject root)
	{
		HintInfo hint = Child<HintInfo>(root, "hintImage");
		hint.parent = Child(hint.gameObject, "parent");
		hint.finger = Child<tk2dSprite>(hint.parent, "finger").transform;
		hint.line = Child<tk2dSprite>(hint.parent, "line").transform;
		hint.start = Child(hint.parent, "start").transform;
		hint.end = Child(hint.parent, "end").transform;
		hint.end.localPosition = new Vector3(3f, 0f, 0f);
		hint.slideTxT = Child<tk2dTextMesh>(hint.gameObject, "slideTxT").transform;
		return hint;
	}
	#endregion

	#region helpers
	// the scene's own camera, behind everything it looks at (first camera under the root: Scene.SceneCamera)
	static Camera SceneCamera(GameObject root)
	{
		Camera cam = Child<Camera>(root, "cam");
		cam.orthographic = true;
		cam.transform.localPosition = new Vector3(0f, 0f, -10f);
		return cam;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static T Child<T>(GameObject parent, string name) where T : Component
	{
		return Add<T>(Child(parent, name));
	}

	static T Add<T>(GameObject go) where T : Component
	{
		T component = go.GetComponent<T>();
		return component != null ? component : go.AddComponent<T>();
	}

	// the root's inactive holder of prefabs
	static GameObject Prefabs(GameObject root)
	{
		Transform holder = root.transform.Find("prefabs");
		if (holder != null)
		{
			return holder.gameObject;
		}
		GameObject prefabs = Child(root, "prefabs");
		prefabs.SetActive(false);
		return prefabs;
	}

	static GameObject[] Objects(GameObject parent, string name, int count)
	{
		GameObject[] objects = new GameObject[count];
		for (int i = 0; i < count; ++i)
		{
			objects[i] = Child(parent, name + i);
		}
		return objects;
	}

	static MeshRenderer[] Renderers(GameObject parent, string name, int count)
	{
		MeshRenderer[] renderers = new MeshRenderer[count];
		for (int i = 0; i < count; ++i)
		{
			renderers[i] = Child<MeshRenderer>(parent, name + i);
		}
		return renderers;
	}

	// "name" or "name:Method" (OnClick when not given), separated by spaces
	static tk2dUIItem[] Buttons(GameObject parent, GameObject target, string buttons)
	{
		string[] specs = buttons.Split(' ');
		tk2dUIItem[] items = new tk2dUIItem[specs.Length];
		for (int i = 0; i < specs.Length; ++i)
		{
			string[] spec = specs[i].Split(':');
			items[i] = Child<tk2dUIItem>(parent, spec[0]);
			items[i].sendMessageTarget = target;
			items[i].SendMessageOnClickMethodName = spec.Length > 1 ? spec[1] : "OnClick";
		}
		return items;
	}

	static tk2dUIToggleButton Toggle(GameObject parent, string name, GameObject target, string method)
	{
		// the item sends no click of its own; the toggle sends method to the item's target
		tk2dUIItem item = Child<tk2dUIItem>(parent, name);
		item.sendMessageTarget = target;
		item.SendMessageOnClickMethodName = string.Empty;
		tk2dUIToggleButton toggle = Add<tk2dUIToggleButton>(item.gameObject);
		toggle.uiItem = item;
		toggle.SendMessageOnToggleMethodName = method;
		return toggle;
	}

	static tk2dUIScrollableArea ScrollArea(GameObject parent, string name)
	{
		tk2dUIScrollableArea area = Child<tk2dUIScrollableArea>(parent, name);
		area.contentContainer = Child(area.gameObject, "content");
		return area;
	}

	// a [SerializeField] private reference, as the scene file sets it
	static void Set(object component, string field, object value)
	{
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
	}
	#endregion
}
