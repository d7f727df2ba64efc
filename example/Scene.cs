/*
 * Creates every object of the level in code each time Host loads it: Build makes the camera rig,
 * managers, world pieces, runners and the screens, hangs scripts on them and fills their fields,
 * then hides every screen but home. Make is the only place here that creates GameObjects and
 * enters them in named, where Get and Play.Find look them up. The other helpers add a look, a
 * collider, a sound source or a preset script on top of Make. Host.Load runs Build with activation
 * held back, so no script wakes before every field here is set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds in code the objects the game's scene holds, with the scripts attached and wired; there is no
/// scene file. Sprites, sounds and clips are blank placeholders with plain names.
/// home -> choose -> tap to jump -> run -> result -> try again / choose again.
/// </summary>
public static class Scene
{
	public const string Level = "game";
	/// <summary>The tappable layer, the only one in the touch manager's mask.</summary>
	public const int UI = 5;
	/// <summary>Every object built, by name, shown or not.</summary>
	public static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

	public static GameObject Get(string name) => named[name];

	public static void Build()
	{
		// Each load builds new objects, so the map is emptied first and keeps nothing from the
		// previous level.
		named.Clear();
		// The camera rig: the rig moves right at the runners' speed (no physics here); the camera in it tilts.
		var rig = Make("cameraRig", null, 0, 0);
		rig.AddComponent<backgroundController>().speed = 5;
		var cam = Make("MainCamera", rig, 0, 0);
		cam.tag = "MainCamera";
		var view = cam.AddComponent<Camera>();
		cam.AddComponent<rotator>().level1 = 30;
		var soundSprites = Pair("sound_on", "sound_off");
		var corner = Button("corner", cam, 0, 0, 1, 1, soundSprites[0], null);
		corner.AddComponent<soundCorner>().sprites = soundSprites;
		// The corner starts hidden and untappable: Show lists it only while its renderer is
		// enabled, and Physics2D skips disabled boxes.
		corner.GetComponent<SpriteRenderer>().enabled = false;
		corner.GetComponent<BoxCollider2D>().enabled = false;

		var touch = Make("touch", null, 0, 0);
		var touches = touch.AddComponent<NewTouchManager>();
		touches.cam = view;
		// Layer 5 gives the mask 32; buttons, the tap area and the jump areas go on that layer,
		// while the death collider and world pieces stay on layer 0.
		touches.mask = 1 << UI;
		touch.AddComponent<touchManager>().cameraObj = view;
		var adMob = Make("adMob", null, 0, 0);
		adMob.AddComponent<AManager>();
		var theme = Make("music", null, 0, 0);
		Sound(theme, "theme");
		theme.AddComponent<music>();
		Make("debug", null, 0, 0).AddComponent<debugKeys>();
		Text("fps", null, 0.9f, 0.95f).AddComponent<FPScounter>();
		var scoreText = Text("score", null, 0.5f, 0.9f);
		var points = scoreText.AddComponent<score>();
		points.defaultSize = 40;
		points.defaultWidth = 640;
		points.outlineTexts = new[] { Text("outline", scoreText, 0, 0).GetComponent<GUIText>() };
		Get("outline").AddComponent<outlineText>();
		var record = Make("newRecord", cam, 0, 2);
		Look(record, new Sprite("new_record", 4, 1));
		record.AddComponent<Animator>();
		Sound(record, "record");
		record.AddComponent<newRecord>();

		// The world: assets the scripts clone, and the pieces that stand at the start.
		var end = Host.Asset(Piece("platformEnd", "platform_end", 1, 1, 0, 0));
		var block = Host.Asset(Piece("platformBlock", "platform_block", 1, 1, 0, 0));
		var platformAsset = Host.Asset(Make("platform", null, 0, 0));
		platformAsset.AddComponent<BoxCollider2D>();
		var platform = platformAsset.AddComponent<platform>();
		platform.platformEnd = end;
		platform.platformBlock = block;
		// The ordinary platform names itself as its prefab, and the start platform below names it
		// too; only the start platform gets fixedSize 10.
		platform.prefab = platform;
		var startAsset = Host.Asset(Make("startPlatform", null, 0, 0));
		startAsset.AddComponent<BoxCollider2D>();
		var start = startAsset.AddComponent<platform>();
		start.platformEnd = end;
		start.platformBlock = block;
		start.fixedSize = 10;
		start.prefab = platform;
		startAsset.AddComponent<startPlatform>();
		for (int i = 0; i < 2; i++)
		{
			// Two 18-unit skies at x 0 and 18 lie edge to edge, each with only its own sprite in
			// its list.
			var sky = Piece("background" + i, "sky", 18, 10, i * 18, 0);
			sky.AddComponent<background>().sprites = new[] { sky.GetComponent<SpriteRenderer>().sprite };
			sky.GetComponent<background>().cameraObj = cam.transform;
		}
		var houses = new[] { new Sprite("house_a", 6, 4), new Sprite("house_b", 6, 4) };
		for (int i = 0; i < 4; i++)
		{
			// Houses stand at x -6, 0, 6 and 12, 6 units wide. Each starts with its own house_a
			// sprite while sharing one array, and the last is named BuildingLast.
			var house = Piece(i == 3 ? "BuildingLast" : "building" + i, "house_a", 6, 4, -6 + i * 6, 2);
			house.AddComponent<building>().sprites = houses;
			house.GetComponent<building>().cameraObj = cam.transform;
		}
		var plants = new[] { new Sprite("plant_a", 1, 1), new Sprite("plant_b", 1, 1), new Sprite("plant_c", 1, 1) };
		for (int i = 0; i < 4; i++)
		{
			// Plants stand at x 3, 8, 13 and 18, at y -3.
			var bush = Piece("plant" + i, "plant_a", 1, 1, 3 + i * 5, -3);
			bush.AddComponent<plant>().sprites = plants;
			bush.GetComponent<plant>().cameraObj = cam.transform;
		}
		for (int i = 0; i < 3; i++)
		{
			// Easy platforms stand at x 10, 18.5 and 27; their collider is added without a size,
			// so it keeps the 1 by 1 default.
			Piece("easyPlatform" + i, "easy", 3, 0.5f, 10 + i * 8.5f, -1.5f).AddComponent<BoxCollider2D>();
			Get("easyPlatform" + i).AddComponent<easyPlatform>();
		}

		// The runners ride in the rig; their spawners too.
		var spawner1 = Make("spawner1", rig, -3, 0.5f).transform;
		var spawner2 = Make("spawner2", rig, -5, 0.5f).transform;
		// The tap area is made before the players because they keep a reference to it; it moves
		// under the tap screen further down.
		var tapArea = Make("tapArea", null, 0, 0);
		// Each runner starts at its spawner's local position in the rig: player1 at x -3, player2
		// at x -5.
		var player1 = Player("player1", 0, rig, spawner1, tapArea);
		var player2 = Player("player2", 1, rig, spawner2, tapArea);
		cam.AddComponent<camera>().target = player1.transform;

		// Home screen.
		var home = Make("home", cam, 0, 0);
		var startSprites = Pair("start_up", "start_down");
		var homeStart = Button("start", home, 0, -1, 4, 1.5f, startSprites[0], "click").AddComponent<homeStartButton>();
		homeStart.sprites = startSprites;
		homeStart.soundCrn = corner;
		var homeSoundSprites = Pair("sound_on", "sound_off");
		// No clip is named, so this button gets no AudioSource.
		Button("sound", home, 7, -3.5f, 1.5f, 1.5f, homeSoundSprites[0], null).AddComponent<homeSoundButton>().sprites = homeSoundSprites;
		var figure = Make("figure", home, -5, 0);
		figure.AddComponent<Animator>();
		figure.AddComponent<UIcharacter>();

		// Character choice: row false is player 1 (upper), row true player 2.
		var choose = Make("choose", cam, 0, 0);
		var slotSprites = Pair("slot_up", "slot_down");
		string[] kinds = { "cat", "dog", "fox" };
		for (int row = 0; row < 2; row++)
			for (int id = 0; id < 3; id++)
			{
				// Slots sit in camera space at x -4, 0 and 4, with row one at y 2 and row two at y
				// -0.5; p2dog, for example, is row true, ID 1, at (0, -0.5).
				var slot = Button("p" + (row + 1) + kinds[id], choose, -4 + 4 * id, row == 0 ? 2 : -0.5f, 2, 2, slotSprites[0], "click");
				slot.tag = "CharacterSlot";
				var choice = slot.AddComponent<characterSlot>();
				choice.sprites = slotSprites;
				choice.row = row == 1;
				choice.ID = id;
				var pet = Make(kinds[id] + (row + 1), slot, 0, 0);
				pet.tag = "Player";
				Look(pet, new Sprite(kinds[id], 1, 1));
				pet.AddComponent<Animator>();
			}
		var goSprites = Pair("go_up", "go_down");
		var go = Button("go", choose, 0, -3.5f, 3, 1.2f, goSprites[0], "click").AddComponent<chooseStartButton>();

		// Tap to jump: freezes time until the first tap.
		var tapScreen = Make("tapScreen", cam, 0, 0);
		// Parenting the tap area here puts it under a screen that starts hidden, so its scripts
		// wake only when tapScreen is shown.
		tapArea.transform.parent = tapScreen.transform;
		tapArea.layer = UI;
		// The box is 10 units tall, the full view height at the camera's orthographic size of 5.
		Box(tapArea, 18, 10);
		var fade = tapArea.AddComponent<Animation>();
		fade.AddClip(new AnimationClip("tapToJumpFadeIn", 0.5f), "tapToJumpFadeIn");
		// The fade-out clip is also the default clip. Both copies last 0.5 s of game time, which
		// does not pass while Time.timeScale is 0.
		fade.AddClip(fade.clip = new AnimationClip("tapToJumpFadeOut", 0.5f), "tapToJumpFadeOut");
		var tap = tapArea.AddComponent<tapForJump>();
		tap.soundCorner = corner;
		tap.player1 = player1;

		// The run: a jump area for each player, the death collider below.
		var run = Make("run", cam, 0, 0);
		// Jump areas are 8.8 units wide at x -4.45 and 4.45, spanning -8.85..-0.05 for player 1
		// and 0.05..8.85 for player 2.
		Make("jump1", run, -4.45f, -1, UI).AddComponent<jumpCollider>().player = player1.GetComponent<character>();
		Make("jump2", run, 4.45f, -1, UI).AddComponent<jumpCollider>().player = player2.GetComponent<character>();
		Box(Get("jump1"), 8.8f, 8);
		Box(Get("jump2"), 8.8f, 8);
		// The death collider rides in the rig 6 units below its centre and is 30 units wide.
		var death = Make("death", rig, 0, -6).AddComponent<deathCollider>();
		Box(death.gameObject, 30, 1);

		// Result screen.
		var result = Make("result", cam, 0, 0);
		// This source has no clip; the script is handed the win and fail clips instead.
		Sound(result, null);
		var sound = result.AddComponent<awakeAudioPlay>();
		sound.win = new AudioClip("win");
		sound.fail = new AudioClip("fail");
		sound.go = adMob;
		var cupObj = Piece("cup", "cup", 2, 2, 0, 2);
		// Cup, particles and texts hang under result, so they show and hide with it.
		cupObj.transform.parent = result.transform;
		var trophy = cupObj.AddComponent<cup>();
		trophy.particles = Piece("particles", "sparkle", 3, 3, 0, 2);
		trophy.particles.transform.parent = cupObj.transform;
		var texts = Make("texts", result, 0, -0.81f);
		trophy.texts = texts.transform;
		trophy.personalBests = new[] { Best("best1", texts, 0.5f, 1.5821f), Best("best2", texts, 0.5f, 1.5283f) };
		var retrySprites = Pair("retry_up", "retry_down");
		var retry = Button("retry", result, -3, -3.5f, 3, 1.2f, retrySprites[0], null).AddComponent<tryAgain>();
		var againSprites = Pair("choose_up", "choose_down");
		var again = Button("chooseAgain", result, 3, -3.5f, 3, 1.2f, againSprites[0], "click").AddComponent<characterChooseButton>();
		again.sprites = againSprites;

		// The lists each step shows and hides, and the references between screens.
		homeStart.nextObjects = new[] { choose };
		go.sprites = goSprites;
		go.soundCrn = corner;
		go.rotatorObj = cam.transform;
		go.nextObjects = new[] { tapScreen };
		// go leaves home for the tap screen, while retry below leaves choose for it; both get the
		// same runners, spawners, start platform asset and score text.
		go.nextObjectsOff = new[] { home };
		go.player1 = player1;
		go.player2 = player2;
		go.spawner1 = spawner1;
		go.spawner2 = spawner2;
		go.platformPrefab = startAsset;
		go.scoreText = scoreText;
		go.tapForJump = tapArea;
		go.adMob = adMob;
		tap.nextObjects = new[] { run, scoreText };
		death.nextObjects = new[] { result };
		death.nextObjectsOff = new[] { run, scoreText };
		death.scoreText = scoreText;
		death.adMob = adMob;
		retry.sprites = retrySprites;
		retry.soundCorner = corner;
		retry.rotatorObj = cam.transform;
		retry.nextObjects = new[] { tapScreen };
		retry.nextObjectsOff = new[] { choose };
		retry.player1 = player1;
		retry.player2 = player2;
		retry.spawner1 = spawner1;
		retry.spawner2 = spawner2;
		retry.platformPrefab = startAsset;
		retry.scoreText = scoreText;
		again.nextObjects = new[] { choose };
		again.nextObjectsOff = new[] { tapScreen };
		// Among the screens only home stays shown, and hidden objects keep their scripts asleep
		// until shown, since Host wakes only active objects.
		foreach (var hidden in new[] { choose, tapScreen, run, result, scoreText }) hidden.SetActive(false);
	}

	/// <summary>
	/// Setting localPosition after the parent makes x and y relative to it. A name made twice would
	/// leave named pointing at the later object.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, int layer = 0)
	{
		var g = new GameObject(name) { layer = layer };
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y);
		return named[name] = g;
	}

	/// <summary>
	/// Element 0 is the first name, the sprite a button is built showing; both sprites are 1 by 1
	/// whatever the collider's size.
	/// </summary>
	static Sprite[] Pair(string up, string down) => new[] { new Sprite(up, 1, 1), new Sprite(down, 1, 1) };

	static SpriteRenderer Look(GameObject g, Sprite sprite)
	{
		var look = g.AddComponent<SpriteRenderer>();
		look.sprite = sprite;
		return look;
	}

	static void Box(GameObject g, float width, float height) => g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);

	static AudioSource Sound(GameObject g, string clip)
	{
		var source = g.AddComponent<AudioSource>();
		source.clip = clip == null ? null : new AudioClip(clip);
		return source;
	}

	static GameObject Piece(string name, string sprite, float width, float height, float x, float y)
	{
		var g = Make(name, null, x, y);
		Look(g, new Sprite(sprite, width, height));
		return g;
	}

	/// <summary>A tappable sprite on the UI layer, with a click sound where one is named.</summary>
	static GameObject Button(string name, GameObject parent, float x, float y, float width, float height, Sprite sprite, string click)
	{
		var g = Make(name, parent, x, y, UI);
		Look(g, sprite);
		// The box is sized apart from the sprite: start has a 4 by 1.5 box over a 1 by 1 sprite.
		Box(g, width, height);
		if (click != null) Sound(g, click);
		return g;
	}

	static GameObject Text(string name, GameObject parent, float x, float y)
	{
		var g = Make(name, parent, x, y);
		g.AddComponent<GUIText>();
		return g;
	}

	static bestScore Best(string name, GameObject parent, float x, float y)
	{
		// Both best-score texts get size 30 and width 640, the same width as the score text's
		// default.
		var best = Text(name, parent, x, y).AddComponent<bestScore>();
		best.doScript = true;
		best.defaultSize = 30;
		best.defaultWidth = 640;
		return best;
	}

	static GameObject Player(string name, int id, GameObject rig, Transform spawner, GameObject tapArea)
	{
		// Spawner and player are both children of the rig, so copying the local position starts
		// the player on its spawner.
		var g = Make(name, rig, spawner.localPosition.x, spawner.localPosition.y);
		g.tag = "Player";
		Look(g, new Sprite("runner", 0.8f, 1));
		Box(g, 0.8f, 1);
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<Animator>();
		// The runner's source has no clip; the jump and land clips go to the script.
		Sound(g, null);
		var runner = g.AddComponent<character>();
		runner.ID = id;
		runner.jumpSound = new AudioClip("jump");
		runner.landSound = new AudioClip("land");
		runner.tapForJump = tapArea;
		return g;
	}
}
