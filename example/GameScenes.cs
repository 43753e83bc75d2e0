// The host's scene tables for the game scenes: the home town CHAPTER_0_TYPE_0, the dungeon levels
// CHAPTER_c_TYPE_t (c 1 to 3, and CHAPTER_4_TYPE_1) and the arena CHAPTER_9_TYPE_t (t 1 to 4). They
// share the hero, the calculator, the cameras, the HUD and its windows, and differ in their world.
using System;
using System.Linq;
using PathologicalGames;
using UnityEngine;

public static partial class Scenes
{
	static calculatrice calc;
	static GameObject hud, mob, elite, mage, pyro, poison, stun, burn, fireball;
	static UILabel message;

	/// <summary>Builds the game scene of that name; false when the name is not one.</summary>
	static bool Game(string name)
	{
		string[] p = name.Split('_');
		int c = -1, t = -1;
		if (p.Length != 4 || p[0] != "CHAPTER" || p[2] != "TYPE" || !int.TryParse(p[1], out c) || !int.TryParse(p[3], out t)) return false;
		if (!(c == 0 && t == 0 || c > 0 && c < 4 && t >= 0 || c == 4 && t == 1 || c == 9 && t > 0 && t < 5)) return false;
		Common();
		if (c == 0) Town();
		else if (c == 9) Arena(t);
		else Dungeon(c);
		return true;
	}

	static T[] Many<T>(GameObject parent, string names, float x = 0) where T : Component
	{
		return names.Split(' ').Select(n => Add<T>(Obj(n, parent, x))).ToArray();
	}

	static GameObject Trigger(string name, float x, float z, float radius = 1)
	{
		GameObject go = Obj(name, null, x, 0, z);
		Add<BoxCollider>(go, c => { c.isTrigger = true; c.radius = radius; });
		return go;
	}

	/// <summary>A point of the floor at that angle (degrees from x toward z) and distance from the origin.</summary>
	static Vector3 Fan(float degrees, float distance)
	{
		float a = degrees * (float)System.Math.PI / 180;
		return new Vector3(Mathf.Cos(a) * distance, 0, Mathf.Sin(a) * distance);
	}

	/// <summary>Two corners of a spawning rectangle, 3 units each way around the zone, and its patrol
	/// points; mob, elite, mage and pyro are then the prefabs of the monsters that patrol them.</summary>
	static GameObject Zone(string name, GameObject parent, float x, float z)
	{
		GameObject zone = Obj(name, parent, x, 0, z);
		Obj("spawn_boundary_1", zone, -3, 0, -3);
		Obj("spawn_boundary_2", zone, 3, 0, 3);
		Transform paths = Paths(zone);
		mob = Monster(false, paths);
		elite = Monster(true, paths);
		mage = Monster(false, paths, null, "magicLow", poison, stun);
		pyro = Monster(false, paths, null, "elementalLow", burn);
		return zone;
	}

	/// <summary>Four patrol points of the level, 4 units each way around a place, turned by their path maker.</summary>
	static Transform Paths(GameObject place)
	{
		GameObject paths = Obj("Paths", place);
		Add<rotatePathMaker>(paths);
		for (int i = 0; i < 4; i++) Obj("path" + (i + 1), paths, i < 2 ? 4 : -4, 0, i % 2 == 0 ? 4 : -4);
		return paths.transform;
	}

	static GameObject[] Mobs() { return new[] { mob }; }
	static GameObject[] Elites() { return new[] { elite }; }

	/// <summary>A missile prefab of a pool: its spell, and the side missile it bursts into.</summary>
	static GameObject Missile(string pool, string name, int spell, GameObject side = null)
	{
		GameObject fx = Obj(name);
		Rigidbody body = Add<Rigidbody>(fx);
		Add<BoxCollider>(fx, c => { c.isTrigger = true; c.radius = 0.3f; });
		Add<missileForward>(fx, m => { m.poolName = pool; m.spell = spell; m.myBody = body; m.sideEffect = side; m.allParticles = new ParticleSystem[0]; m.addonsToActivate = new GameObject[0]; });
		Host.Prefab(fx);
		PoolManager.Pools[pool].Register(fx);
		return fx;
	}

	/// <summary>A monster prefab, or the boss of that name: it wanders between the level's four path
	/// points. A ranged one fires its pool's missiles.</summary>
	static GameObject Monster(bool isElite, Transform paths, string boss = null, string pool = null, params GameObject[] missiles)
	{
		GameObject m = Obj("monster");
		Add<Animation>(m);
		Add<NavMeshAgent>(m);
		Add<CapsuleCollider>(m);
		Transform[] path = Enumerable.Range(1, 4).Select(i => paths.Find("path" + i)).ToArray();
		Transform over = Obj("HUDTarget", m, 0, 2).transform;
		if (isElite) Obj("groundGlow", m);
		Add<monster>(m, s =>
		{
			s.speed = 3;
			s.isElite = isElite;
			s.monsterName = boss ?? (isElite ? "Skeleton Lord" : pool == null ? "Skeleton" : "Skeleton Mage");
			s.isBoss = boss != null;
			s.path1 = path[0]; s.path2 = path[1]; s.path3 = path[2]; s.path4 = path[3];
			s.rotation = paths.GetComponent<rotatePathMaker>();
			s.thisMonster = s;
			s.HUDprefab = hud;
			s.target = over;
			s.distanceSpell = missiles;
			s.distanceAttack = missiles.Length > 0;
			s.poolName = pool;
			s.spawner = new GameObject[0];
		});
		Host.Prefab(m);
		return m;
	}

	/// <summary>What every game scene has: prefabs and pools, the calculator, the hero, the cameras and
	/// the interface with its windows, all parked at x -3000 until shown.</summary>
	static void Common()
	{
		hud = Obj("HUDText");
		Add<UIFollowTarget>(hud);
		GameObject line = Obj("Label", hud);
		Add<HUDText>(line);
		Add<UILabel>(line);
		Host.Prefab(hud);

		string[][] pools = {
			new[] { "magicLow", "1_light_missile", "2_acid_bolt", "3_arcane_missile", "4_insect_swarm", "5_chaos_orb", "6_holly_missile", "7_rainbow_missile" },
			new[] { "elementalLow", "1_firespark", "2_lightningbolt", "3_fireball", "4_chaos_bolt", "5_thunder", "6_iceball", "7_nature_ball" },
			new[] { "Rituals", "1_healing", "2_armorRitual", "3_damageShield", "4_damageBoost", "5_manashield", "6_speedboost", "7_windboost" },
			new[] { "commonEffect", "pentagramRitual", "HitBlood1", "ExplosionFire", "CIBLE" } };
		foreach (string[] pool in pools)
		{
			GameObject side = null;
			for (int i = 1; i < pool.Length; i++)
			{
				int spell = (pool[0] == "magicLow" ? 20 : 40) + i;
				GameObject fx;
				// The chaos orb and the fireball burst into their pool's first missile.
				if (pool[0].EndsWith("Low")) fx = Missile(pool[0], pool[i], spell, spell == 25 || spell == 43 ? side : null);
				else
				{
					fx = Obj(pool[i]);
					if (pool[i] != "CIBLE")
						Add<missileStatic>(fx, m => { m.isEffect = pool[0] == "commonEffect"; m.allParticles = new ParticleSystem[0]; m.addonsToActivate = new GameObject[0]; });
					Host.Prefab(fx);
					PoolManager.Pools[pool[0]].Register(fx);
				}
				if (i == 1) side = fx;
			}
		}
		// The ranged monsters' and barrels' own missiles, apart from the hero's: poison, stun, burn and fireball.
		poison = Missile("magicLow", "monster_insect_swarm", 24);
		stun = Missile("magicLow", "monster_arcane_missile", 23);
		burn = Missile("elementalLow", "monster_firespark", 41);
		fireball = Missile("elementalLow", "monster_fireball", 43, burn);

		foreach (string loot in "lootBag:1:-1 lootGold:4:-1 lootPotionHP:2:20 lootPotionMana:2:21 lootScroll:3:-1 lootgem:5:-1".Split(' '))
		{
			string[] l = loot.Split(':');
			GameObject drop = Obj(l[0]);
			Add<BoxCollider>(drop, c => c.isTrigger = true);
			GameObject[] highlight = Enumerable.Range(0, 3).Select(i => Obj("highlight" + i, drop)).ToArray();
			Add<lootDrop>(drop, d => { d.choiceFamily = int.Parse(l[1]); d.forceFamily = int.Parse(l[2]); d.highlight = highlight; });
			Host.Prefab(drop);
			Host.Register("Loots/" + l[0], drop);
		}

		GameObject item = Obj("Item");
		Add<BoxCollider>(item);
		Add<UIDragPanelContents>(item);
		Add<UISprite>(Obj("Background", item));
		UILabel stats = Add<UILabel>(Obj("Stats", item));
		Add<itemStuff>(item, s => s.myStats = stats);
		Host.Prefab(item);
		var spells = new GameObject[48];
		foreach (int n in new[] { 11, 21, 31, 41 }.SelectMany(f => Enumerable.Range(f, 7)))
		{
			GameObject b = Button("Spell" + n, null);
			Add<UISprite>(b);
			Add<selectSpell>(b, s => { s.spellNum = n; s.thisButton = b.GetComponent<UIButton>(); });
			Host.Prefab(b);
			spells[n] = b;
		}
		GameObject[] weapons = Enumerable.Range(0, 48).Select(i => Obj("Weapon" + i)).ToArray();
		foreach (GameObject w in weapons) Host.Prefab(w);

		GameObject calcGo = Obj("Calculatrice");
		calc = Add<calculatrice>(calcGo, k => { k.dummy = item; k.SpellsButtons = spells; k.Representations = weapons; });
		GameObject cam = Obj("CAMERA_MAIN", null, 1.5f, 4.95f, -2.2f);
		cam.transform.rotation = Quaternion.LookRotation(new Vector3(-1.5f, -4.95f, 2.2f));
		Camera.main = Add<Camera>(cam);
		Add<GUILayer>(cam);
		Add<MobileBloom>(cam);
		Obj("Eraser", cam, 0.55f, -1, 4);
		Add<BoxCollider>(Obj("floor", null, 0, -10000), f => f.radius = 10000);
		Add<AudioSource>(Obj("AUDIO_EFFECTS"));
		Add<Moga_ControllerManager>(Obj("MogaControllerManager"));
		Add<KGFMapSystem>(Obj("KGFMapSystem"));
		Add<GarbageCollectManager>(Obj("GarbageCollector"));
		Add<unibil>(Obj("Unibill"));

		// The interface, under its camera, far above the world so that its rays meet nothing there.
		GameObject gui = Obj("GUICamera", null, 0, 10000);
		Add<Camera>(gui);
		GameObject ui = Obj("UI", gui);
		Add<HUDRoot>(Obj("HUD", ui));
		Obj("UITemp", ui);
		Func<string, GameObject> window = n => { GameObject w = Obj(n, ui, -3000); Add<UIPanel>(w); return w; };
		GameObject main = window("UIMain"), options = window("UIOptions"), story = window("UIStory"), arena = window("UIArena"),
			teleport = window("UITeleport"), upgrade = window("UIUpgrade"), box = window("UIConfirmBox"), inventory = window("UIInventory"),
			merchant = window("UIMerchant"), stash = window("UIStash"), skills = window("UISkills"), statistics = window("UIStats");

		Many<UISprite>(main, "HP_Base HP_Current MP_Base MP_Current ACTIVE_SPELL_SELECTOR");
		foreach (UISprite s in Many<UISprite>(main, "BOOST_32 BOOST_33 BOOST_34 BOOST_35 BOOST_36 DEBUF_1 DEBUF_2 DEBUF_3")) s.enabled = false;
		Many<UISprite>(main, "ArrowSkills ArrowTarget", -3000);
		message = Many<UILabel>(main, "ArenaMessage")[0];
		for (int i = 1; i < 3; i++)
		{
			GameObject potion = Button(i == 1 ? "BUTTON_POTION_HP" : "BUTTON_POTION_MP", main, typeof(buttonPotion));
			potion.GetComponent<buttonPotion>().number = i;
			Add<UILabel>(Obj(i == 1 ? "POTION_HP" : "POTION_MP", potion));
		}
		GameObject xp = Obj("XPBar", main);
		Add<UISprite>(xp);
		Add<ShowXP>(xp);
		GameObject targetBar = Obj("TargetHP", main);
		Add<UISprite>(targetBar);
		ShowHP targetHP = Add<ShowHP>(targetBar);
		GameObject cast = Button("SPELLCAST0", main);
		Add<UISprite>(cast);
		Add<selectSpell>(cast, s => { s.spellNum = 11; s.thisButton = cast.GetComponent<UIButton>(); });
		for (int i = 1; i < 4; i++)
		{
			GameObject slot = Obj("BOXBG" + i, main, i * 100);
			Add<BoxCollider>(slot);
			Add<DragDropContainer>(slot);
			Add<UISprite>(slot);
		}
		foreach (string n in "BUTTON_CHARACTER BUTTON_BACKPACK BUTTON_SPELLBOOK BUTTON_QUESTS".Split(' ')) Button(n, main, typeof(openInventory));
		Button("BUTTON_OPTIONS", main, typeof(optionOpen));
		Button("BUTTON_TARGET", main, typeof(unSelect));
		Add<JoystickCircle>(Obj("JoystickTouch", main));
		Add<JoystickCircleForWeb>(Obj("JoystickWeb", main));
		GameObject bar = Obj("FastBar", main, -550, 100);
		TweenPosition slide = Add<TweenPosition>(bar, tw => { tw.enabled = false; tw.duration = 0.5f; tw.from = new Vector3(-550, 100, 0); tw.to = new Vector3(0, 100, 0); });
		UIButton[] fast = Enumerable.Range(32, 6).Select(n => { GameObject b = Button("FastSpell" + n, bar); Add<UISprite>(b); return b.GetComponent<UIButton>(); }).ToArray();
		GameObject fb = Button("FB_Switch", main);
		UISprite arrow = Add<UISprite>(fb);
		buffbarengine engine = Add<buffbarengine>(fb, e =>
		{
			e.mypanel = bar.transform; e.tweenMovement = slide; e.thisSprite = arrow;
			e.spell32 = fast[0]; e.spell33 = fast[1]; e.spell34 = fast[2]; e.spell35 = fast[3]; e.spell36 = fast[4]; e.spell37 = fast[5];
		});
		for (int i = 0; i < 6; i++)
		{
			UIButton b = fast[i];
			Add<selectSpellfastbar>(b.gameObject, s => { s.spellNum = 32 + i; s.thisButton = b; s.buffbar = engine; });
		}

		// Options: the toggles call the calculator's methods by name; each radio group's checkboxes
		// send theirs on every change of state, as the interface library's checkboxes do.
		foreach (string f in "01_MUSIC:switchmusic 02_SOUND:switchsound 08_TARGETBARRELS:switchbarreltarget BUTTON_TUTO:changeTuto".Split(' '))
		{
			string[] nf = f.Split(':');
			GameObject b = Button(nf[0], options);
			Add<UISprite>(b);
			Add<buttonGenericClick>(b, g => { g.target = calcGo; g.function = nf[1]; });
		}
		for (int q = -1; q < 2; q++)
		{
			int quality = q;
			GameObject b = Button(new[] { "04_QUALITY_LOW", "04_QUALITY_MED", "04_QUALITY_HIGH" }[q + 1], options);
			Add<UISprite>(b);
			Add<changeQuality>(b, c => c.quality = quality);
		}
		foreach (string g in "CAMERA:05_CAM_CLOSE:CameraClose:05_CAM_NORMAL:CameraNormal:05_CAM_FAR:CameraFar CONTROL:03_CONTROL_TOUCH:ControlTouch:03_CONTROL_JOYSTICK:ControlJoystick BARRES:05_BARRES_LEFT:BarreLeft:05_BARRES_UP:BarreUp".Split(' '))
		{
			string[] p = g.Split(':');
			GameObject group = Obj(p[0], options);
			for (int i = 1; i < p.Length; i += 2)
			{
				string f = p[i + 1];
				Add<UICheckbox>(Button(p[i], group), x => { x.radioButtonRoot = group.transform; x.eventReceiver = calcGo; x.functionName = f; });
			}
		}
		Add<UISprite>(Button("06_MAP", options, typeof(buttonMap)));
		for (int i = 0; i < 4; i++)
		{
			int n = i;
			GameObject b = Button("07_AUTOLOOT_" + n, options);
			UISprite back = Add<UISprite>(b);
			Add<autoloot>(b, a => { a.typeloot = n; a.background = back; });
		}
		Button("BUTTON_SAVE", options, typeof(optionSave));
		Button("BUTTON_QUIT", options, typeof(optionQuit));
		Add<optionQuit>(Button("BUTTON_FORCEQUIT", options), o => o.forcequit = true);
		Button("BUTTON_CLOSE", options, typeof(optionClose));

		Add<UILabel>(Obj("Story_Label", story));
		Button("BUTTON_STORY_CLOSE", story, typeof(closeStory));
		Button("BUTTON_INVENTORY_CLOSE", inventory, typeof(closeStory));
		Button("BUTTON_SKILLS_CLOSE", skills, typeof(closeStory));
		Button("BUTTON_STATS_CLOSE", statistics, typeof(closeStory));
		Many<UISprite>(story, "QUEST1ON QUEST2ON QUEST3ON QUEST4ON");
		Many<UILabel>(box, "ConfirmBoxTitle ConfirmBoxLabel");
		foreach (string n in new[] { "ConfirmButtonYes", "ConfirmButtonNo", "ConfirmButtonClose" })
		{
			GameObject b = Button(n, box, typeof(buttonConfirm));
			if (n != "ConfirmButtonClose") Add<UILabel>(Obj(n + "Label", b));
		}
		GameObject bag = Obj("StuffDragPanel", inventory);
		Add<UIGrid>(bag, g => { g.maxPerLine = 6; g.cellWidth = g.cellHeight = 80; });
		Add<UIDraggablePanel>(bag);
		for (int i = 1; i < 10; i++) Obj("STUFF_EMPTY_" + i, inventory);
		for (int i = 0; i < 37; i++) Obj("STASH_EMPTY_" + i, stash);
		foreach (string n in "_MERCHANT_WEAPONS _MERCHANT_POTIONS _MERCHANT_RANDOM _MERCHANT_MAGIC".Split(' '))
		{
			GameObject list = Obj(n, merchant);
			Add<UIGrid>(list, g => { g.maxPerLine = 6; g.cellWidth = g.cellHeight = 80; });
			Add<UIDraggablePanel>(list);
		}
		Add<UIScrollBar>(Obj("MerchantScrollBar", merchant));
		// The random merchant's stock: the in-app packs, families 500 to 513, each named by its product.
		string[] packs = "premiumpackage 1000gold 10000gold 100000gold respect gold_item1 gold_item2 gold_item3 gender0 gender1 gender2 gender3 lostozrelic gempack".Split(' ');
		GameObject randomStock = merchant.transform.Find("_MERCHANT_RANDOM").gameObject;
		for (int i = 0; i < packs.Length; i++)
		{
			int n = i;
			GameObject pack = Obj("Pack" + (500 + n), randomStock, 80 * (n % 6), -80 * (n / 6));
			Add<BoxCollider>(pack);
			Add<UIDragPanelContents>(pack, d => d.draggablePanel = randomStock.GetComponent<UIDraggablePanel>());
			Add<UISprite>(Obj("Background", pack));
			UILabel label = Add<UILabel>(Obj("Stats", pack), l => l.text = packs[n]);
			Add<itemStuff>(pack, t => { t.family = 500 + n; t.merchantPosition = n + 1; t.stuffName = packs[n]; t.myStats = label; });
			calc.Merchant_Random[n + 1] = pack;
		}
		for (int m = 1; m < 3; m++)
		{
			int mode = m;
			GameObject b = Button(m == 1 ? "BUTTON_BUY" : "BUTTON_SELL", merchant, typeof(buttonMerchant));
			Add<buttonGenericValue>(b, c => { c.target = b; c.function = "startBuy"; c.value = mode; });
		}
		Many<UILabel>(merchant, "MERCHANT_NAME MERCHANT_JOB SPELLS_MERCHANT_AVAILABILITY");
		foreach (GameObject w in new[] { inventory, stash, merchant })
			Add<UISprite>(Obj(w == inventory ? "INVENTORY_ACTIVE" : w == stash ? "STASH_ACTIVE" : "MERCHANT_ACTIVE", w)).enabled = false;
		Obj("Trash", inventory);
		Button("BUTTON_DROP", inventory, typeof(buttonDestroy));
		Many<UILabel>(statistics, "STATS_TITLE 0_TITLE STATS_LEVEL STATS_XP STATS_STR STATS_DEX STATS_INT STATS_VIT STATS_POINTS STATS_ARMOR STATS_RESIST STATS_DMG STATS_HP STATS_MP STATS_GOLD STATS_GEMS");
		for (int v = 1; v < 17; v++)
		{
			int value = v;
			Add<buttonTooltip>(Button("TOOLTIP_" + v, statistics), b => { b.value = value; b.transform.localPosition = new Vector3(value * 50, 0, 0); });
		}
		for (int k = 1; k < 5; k++)
		{
			int skill = k;
			string stat = new[] { "STR", "DEX", "INT", "VIT" }[k - 1];
			Add<buttonChangeSkill>(Button(stat + "_PLUS", statistics), b => { b.skill = skill; b.sens = 1; });
			Add<buttonChangeSkill>(Button(stat + "_MINUS", statistics), b => { b.skill = skill; b.sens = -1; });
		}
		Add<UILabel>(Obj("SPELL_NAME", skills));
		Many<UISprite>(skills, "SPELL_ACTIVE SPECIALITY_ACTIVE");
		// A book page a tree, each spell's level under its draggable icon: 1 melee, 2 void magic, 3 ritualist, 4 elementalist.
		string[] trees = { "MELEE:melee", "VOIDMAGIC:voidmagic", "RITUALIST:Ritualist", "ELEMENTALIST:Elementalist" };
		for (int t = 0; t < 4; t++)
		{
			string[] n = trees[t].Split(':');
			GameObject page = Obj("Panel_" + n[0], skills);
			Add<changeSPEPanel>(Button("Button_" + n[1], skills), c => c.Panel = page);
			for (int i = 1; i < 8; i++)
			{
				int spell = (t + 1) * 10 + i;
				GameObject icon = Obj("SpellIcon" + spell, page);
				Add<BoxCollider>(icon);
				Add<UIDragObject>(icon);
				Add<UISprite>(Obj("Background", icon));
				Add<releaseSpell>(icon, r => { r.spellNum = spell; r.Button = spells[spell]; });
				Add<UILabel>(Obj("level_spell_" + spell, icon));
			}
		}
		GameObject[] tiers = new GameObject[5];
		for (int i = 1; i < 5; i++)
		{
			Add<UILabel>(Obj("LV" + i + "Label", arena));
			tiers[i] = Button("LV" + i + "Play", arena);
		}
		for (int c = 1; c < 4; c++)
		{
			int chapter = c;
			GameObject dest = Obj("DestChapter" + c, teleport, c == 1 ? 0 : -2000);
			Add<UILabel>(Obj("LabelCh" + c, teleport));
			Add<teleportButton>(Button("ButtonCh" + c, teleport), b => b.action = chapter);
			for (int l = 1; l < 5; l++)
			{
				int level = chapter * 10 + l;
				Add<teleportButton>(Button("ButtonCh" + c + "L" + l, dest), b => b.action = level);
				Add<UILabel>(Obj("LabelCh" + c + "L" + l, dest));
			}
		}
		Add<teleportButton>(Button("TeleportClose", teleport), b => b.action = 0);
		Add<UISprite>(Obj("FALSE_UPGRADE", upgrade));
		Button("ButtonEnchant", upgrade, typeof(acceptEnchant));
		Button("ButtonCancelEnchant", upgrade, typeof(cancelEnchant));
		Add<buttonChangeGems>(Button("GEM_MINUS", upgrade), g => g.sens = -1);
		Add<buttonChangeGems>(Button("GEM_PLUS", upgrade), g => g.sens = 1);
		Many<UILabel>(upgrade, "UPGRADE_RESULT GEM_PRICE");

		GameObject reward = Obj("Retribution", ui, -3000);
		for (int i = 1; i < 6; i++) Button("RET" + i + "Button", reward);
		Obj("RewardHighlight", reward);
		Add<UILabel>(Obj("RETDETAIL", reward));
		Button("RewardOK", reward, typeof(rewardButton));
		Add<UILabel>(Obj("loaderTips", Loader(ui)));
		GameObject tuto = Obj("Tutoriel", ui, -3000);
		Add<BoxCollider>(tuto);
		Add<UITuto>(tuto);
		Add<UILabel>(Obj("infobulle_label", Obj("Infobulle", ui, -3000)));

		// The hero: his model's animations, his sounds, the area of his targets and his sword's reach.
		GameObject hero = Obj("Hero");
		characterControl control = Add<characterControl>(hero);
		Add<CharacterController>(hero);
		Animation model = Add<Animation>(Obj("HeroModel", hero));
		Transform over = Obj("HUDTarget", hero, 0, 2).transform;
		GameObject area = Obj("TargetArea", hero);
		Add<BoxCollider>(area, c => { c.isTrigger = true; c.radius = 8; });
		Add<refBar>(area, r => r.HPSrite = targetHP);
		Add<targetArea>(area);
		GameObject sword = Obj("AttackCollider", hero, 0, 0, 0.8f);
		Collider reach = Add<BoxCollider>(sword, c => { c.isTrigger = true; c.enabled = false; c.radius = 0.8f; });
		Add<attackCollider>(sword, a => a.thisCol = reach);
		control.toAnimate = model;
		control.HUDprefab = hud;
		control.HUDTarget = over;
		control.distanceReference = hero.transform;
		control.heroSounds = Enumerable.Range(0, 101).Select(i => new AudioClip { name = "heroSound" + i }).ToArray();
		for (int i = 1; i < 5; i++)
		{
			int tier = i;
			Add<buttonGenericValue>(tiers[i], b => { b.target = hero; b.function = "goArena"; b.value = tier; });
		}
	}

	/// <summary>The home town: three entries, the shops with their merchants and cameras, the quest
	/// marks, the teleport stones, the way down and the shortcuts to levels 5 and 9.</summary>
	static void Town()
	{
		Obj("SPAWNFROM_0");
		Obj("SPAWNFROM_1", null, 0, 0, 26);
		Obj("SPAWNFROM_Potion", null, -6, 0, -6);
		Trigger("AREA_LEVELDOWN", 0, 30);
		Vector3 back = Fan(240, 6);
		GameObject stones = Trigger("AREA_BACK", back.x, back.z);
		Add<area_back>(stones, b => { b.HUDprefab = hud; b.target = stones.transform; });
		Add<autoDetroyLevel>(Trigger("AREA_LEVEL5", -12, 4, 3), a => a.levelToDestroy = 5);
		Add<autoDetroyLevel>(Trigger("AREA_LEVEL9", -12, -4, 3), a => a.levelToDestroy = 9);
		string[] shops = { "SHOP_STASH:GAME_STASH:STASH_CAMERA:Stash", "SHOP_ARMORER:GAME_MALECHIOR:ARMORER_CAMERA:ARMOR:exclamationSmith",
			"SHOP_POTION:GAME_RAMONIA:POTIONS_CAMERA:POTIONS:exclamationPotion", "SHOP_RANDOM:GAME_QUIRT:RANDOM_CAMERA:RANDOM:exclamationRandom",
			"SHOP_SORCERER:GAME_SEREMONIA:SORCERER_CAMERA:NPC_wizard:exclamationSorc", "SHOP_ARENA:GAME_ARENA:ARENA_CAMERA", "SHOP_ENCHANT:GAME_ENCHANT:ENCHANT_CAMERA" };
		// The shops stand in a fan 18 from the spawn, 9 degrees apart, each merchant just left of his
		// shop: a straight walk from the spawn to any of them meets no other, and the way down ahead
		// and the shortcuts to the left stay clear.
		float[] angles = { 121, 103, 59, 41, 23, 14, 5 };
		for (int i = 0; i < shops.Length; i++)
		{
			string[] s = shops[i].Split(':');
			Vector3 at = Fan(angles[i], 18), front = Fan(angles[i], 13), beside = Fan(angles[i] + 9, 18);
			float x = at.x, z = at.z;
			GameObject shop = Trigger(s[0], x, z);
			Add<merchant_name>(shop, m => { m.HUDprefab = hud; m.target = shop.transform; m.merchantName = s[1]; m.GOidentifier = "NAME_" + s[0]; });
			GameObject view = Obj(s[2], null, front.x, 3, front.z);
			view.transform.LookAt(shop.transform);
			Add<Camera>(view, c => c.enabled = false);
			if (s.Length < 4) continue;
			GameObject npc = Trigger(s[3], beside.x, beside.z, 1.5f);
			Add<Animation>(npc);
			Add<npcReaction>(npc);
			if (s.Length < 5) continue;
			int page = i;
			GameObject mark = Obj(s[4], null, x, 3, z);
			Add<Renderer>(mark);
			Add<rotate>(mark);
			Add<glow>(mark, g => { g.x = 0.2f; g.y = 0.2f; g.z = 0.2f; });
			Add<questMarket>(mark, q => q.story = page);
		}
		foreach (string n in "Plant1 Plant2 Hay1 Dust1".Split(' ')) Add<Renderer>(Obj(n, null, n.Length * 2 - 20, 0, 20));
		Add<rotatePathMaker>(Obj("WindmillSails", null, 20, 6, 20));
		GameObject fountain = Obj("Fountain", null, -1, 0, 4);
		Add<Renderer>(fountain);
		Add<glow>(fountain, g => { g.x = 0.1f; g.y = 0.3f; g.z = 0.1f; g.timer = 2; });
	}

	/// <summary>A dungeon level: the ways up and down with their entries, the monsters' spawning
	/// zones, barrels and chests, the chapter's boss (levels 4, 8, 12 and 13); level 13 also has the
	/// way home that its last boss opens.</summary>
	static void Dungeon(int chapter)
	{
		Obj("SPAWN_FROMUP");
		Trigger("AREA_LEVELUP", 0, -4);
		Obj("SPAWN_FROMDOWN", null, 20, 0, 20);
		Trigger("AREA_LEVELDOWN", 20, 24);
		Obj("AREA4TO1", null, -20, 0, 0);
		// The way home, which Dagon's death moves 2 below the floor: wide enough to meet the hero walking over it.
		if (chapter == 4) Trigger("AREA_LEVEL0", 1000, 1000, 2.5f);
		// The boss stands within 10 of the spawn, with no way up or down between them or on its patrol.
		GameObject boss = Monster(true, Paths(Obj("BossPaths", null, 8, 0, 2)), new[] { "King Lefaric", "The Gatekeeper", "Achamoth", "Dagon" }[chapter - 1]);
		Add<spawn_lefaric>(Obj("BossSpawner", null, 8, 0, 2), b => { b.Boss = boss; b.levelToSpawn = chapter < 4 ? chapter * 4 : 13; });
		GameObject spawners = Obj("Spawner");
		foreach (float x in new[] { 0f, 20f })
		{
			Add<spawner>(Zone("SpawnZone", spawners, x, x * 0.5f + 5), s =>
			{
				// The ranged monsters are only in the families spawned from player level 3 on.
				s.family1 = Mobs(); s.family2 = new[] { mob, mage }; s.family3 = new[] { mage, pyro }; s.family4 = Mobs(); s.family5 = new[] { pyro };
				s.elite1 = Elites(); s.elite2 = Elites(); s.elite3 = Elites(); s.elite4 = Elites();
			});
		}
		GameObject barrels = Obj("AllBarrels");
		GameObject inBarrel = Monster(false, Paths(Obj("BarrelPaths", null, -6.5f, 0, 3)));
		for (int i = 0; i < 2; i++)
		{
			GameObject barrel = Obj("monster", barrels, -5 - 3 * i, 0, 3);
			Add<BoxCollider>(barrel);
			GameObject whole = Obj("BarrelModel", barrel), broken = Obj("BarrelBroken", barrel);
			Add<Renderer>(broken, r => r.enabled = false);
			Add<monster>(barrel, s =>
			{
				s.monsterName = "Barrel"; s.spawner = new[] { whole, broken, inBarrel, inBarrel };
				s.distanceSpell = new[] { fireball }; s.poolName = "elementalLow"; s.HUDprefab = hud; s.target = barrel.transform;
			});
		}
		Add<chestLoot>(Trigger("INTERACT_CHEST", -8, 12), k => k.myCalc = calc);
		Add<chestLoot>(Trigger("INTERACT_BOOK", 8, 14), k => k.myCalc = calc);
	}

	/// <summary>The arena of a tier: its entry, two spawning zones and the boss's, two potion stands,
	/// the prize chest, and the way out that shows when the last wave is beaten.</summary>
	static void Arena(int tier)
	{
		Obj("SPAWNFROM_0");
		GameObject exit = Trigger("AREA_LEVEL0", 0, -10, 1.5f);
		arenaSpawner[] waves = new[] { -4f, 4f }.Select(x => Add<arenaSpawner>(Zone("ArenaSpawner", null, x, 5), s =>
		{
			s.family1 = Mobs(); s.family2 = Mobs(); s.family3 = Mobs(); s.family4 = Mobs(); s.family5 = Mobs();
			s.elite1 = Elites(); s.elite2 = Elites(); s.elite3 = Elites(); s.elite4 = Elites();
		})).ToArray();
		arenaBossSpawner boss = Add<arenaBossSpawner>(Zone("ArenaBossSpawner", null, 0, 7), s => s.arrayToSpawn = Elites());
		potiongenerator[] potions = new[] { -6f, 6f }.Select(x => Add<potiongenerator>(Obj("PotionStand", null, x, 0, -4))).ToArray();
		GameObject chest = Trigger("INTERACT_CHEST", 0, 12);
		Add<chestLoot>(chest);
		Add<arena>(exit, a =>
		{
			a.spawners = waves; a.bossSpawner = boss; a.potions = potions; a.chest = chest; a.myMessage = message;
			a.difficulty = tier; a.levelName = "Arena " + tier;
		});
	}
}
