// The host's scene tables: for each scene the scripts load, the objects they look up by name, the
// components they fetch, the scripts on them and the fields the engine's editor would have set.
// Scenes and art are not rebuilt: only what the scripts use; pictures are blank placeholders.
using System;
using UnityEngine;

public static partial class Scenes
{
	public static void Build(string name)
	{
		switch (name)
		{
			case "title": Title(); break;
			case "charselection": CharSelection(); break;
			case "loading": Loading(); break;
			case "CHAPTER_1": case "CHAPTER_2": case "CHAPTER_3": case "CHAPTER_4": Bestiary(name[8] - '0'); break;
			default: if (!Game(name)) Host.Print("scene " + name + " is not built yet"); break;
		}
	}

	/// <summary>An object under a parent at a local position.</summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>Adds a component with the fields the editor would set.</summary>
	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	/// <summary>A UI button: a collider, UIButton and its scripts.</summary>
	public static GameObject Button(string name, GameObject parent, params Type[] scripts)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>();
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	static GameObject Panel(string name, GameObject parent, float x, float y)
	{
		GameObject go = Obj(name, parent, x, y);
		Add<TweenPosition>(go, t => { t.enabled = false; t.duration = 0.5f; });
		return go;
	}

	static void Blank(string path)
	{
		var texture = new Texture { name = path };
		Host.Register(path, texture);
	}

	static GameObject Loader(GameObject ui)
	{
		GameObject loader = Obj("Loader", ui, 0, 1000);
		for (int i = 1; i <= 4; i++) Blank("Loader/test" + i);
		GameObject picture = Obj("LoaderPicture", loader);
		UITexture texture = Add<UITexture>(picture);
		Add<loaderpic>(picture, l => l.loader = texture);
		return loader;
	}

	static GameObject UIRoot()
	{
		GameObject camera = Obj("Camera", null, 0, 0, -10);
		Add<Camera>(camera);
		Add<GarbageCollectManager>(Obj("GarbageCollector"));
		return camera;
	}

	static void Title()
	{
		GameObject camera = UIRoot();
		Add<title>(camera);
		Add<unibil>(camera);
		GameObject ui = Obj("UI", camera);
		GameObject options = Panel("UIOptions", ui, 0, 1000);
		Add<buttonGenericClick>(Button("OptionsClose", options), g => { g.target = camera; g.function = "hideAll"; });
		Panel("UIUpdate", ui, 0, 1000);
		Panel("UICredits", ui, 0, 1000);
		Loader(ui);
		GameObject logo = Obj("Logo", ui, 0, 200);
		Add<rotate>(logo);
		Add<Renderer>(logo);
		Add<glow>(logo, g => { g.x = 0.1f; g.y = 0.1f; });
		Button("Play", ui, typeof(playtoselect));
		Button("Options", ui, typeof(openoptions));
		Button("Instructions", ui, typeof(opencompendium));
		Button("Quit", ui, typeof(quitbutton));
		Button("Premium", ui, typeof(purchaseFullButton));
		Button("Bestiary", ui, typeof(bestiaryButton));
		Button("OkConnection", ui, typeof(okConnectionButton));
		GameObject connect = Panel("Connect", ui, 460, 0);
		Panel("InfoAccount", ui, 460, 0);
		Panel("CreateAccount", ui, 460, 1000);
		GameObject password = Panel("Password", ui, 460, -1000);
		UIButton ok = Button("PasswordOK", password).GetComponent<UIButton>();
		ok.isEnabled = false;
		Add<passwordRecover>(Button("ForgotPassword", connect), p => { p.Password = password.transform; p.Connect = connect.transform; p.okbutton = ok; });
		Add<passwordRecover>(Button("PasswordBack", password), p => { p.Password = password.transform; p.Connect = connect.transform; p.okbutton = ok; p.sens = false; });
	}

	static void CharSelection()
	{
		GameObject ui = Obj("UI", UIRoot());
		Obj("Warning", ui, 0, 0);
		Obj("CharName", ui, 0, -1000);
		Button("WarningOK", ui, typeof(cs_warnedbutton));
		Button("Back", ui, typeof(button_back));
		Loader(ui);
	}

	static void Loading()
	{
		GameObject loader = Loader(Obj("UI", UIRoot()));
		loader.transform.localPosition = Vector3.zero;
		Add<preloader>(loader);
	}

	/// <summary>A bestiary chapter: its tabs, the back button and the chapter's models, shown only
	/// once the chapter's boss (levels 4, 8, 12, 13) was beaten (fight_N).</summary>
	static void Bestiary(int chapter)
	{
		GameObject ui = Obj("UI", UIRoot());
		for (int i = 1; i <= 4; i++)
		{
			int n = i;
			Add<button_chapter>(Button("Chapter" + n, ui), b => { b.chapter = n; b.available = true; });
		}
		Button("Back", ui, typeof(button_back));
		GameObject models = Obj("Models", null, 0, 0, 5);
		for (int i = 1; i <= 3; i++)
		{
			int required = chapter < 4 ? chapter * 4 : 13;
			GameObject model = Obj("Model" + i, models, i * 2 - 4, 0);
			if (i == 3)
			{
				Animator animator = Add<Animator>(model);
				Add<animationPlay>(model, a => { a.required = required; a.charAnimator = animator; });
			}
			else
			{
				Add<Animation>(model);
				Add<animationPlay>(model, a => a.required = i == 1 ? 0 : required);
			}
		}
	}
}
