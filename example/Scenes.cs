using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the game's scenes by build index, as Unity would load them: 0 menu, 1 loading,
/// 2 jungle level, 3 sniper missions. Names, tags and wiring are what the scripts look up; there
/// is no art, only objects with colliders and components.
/// </summary>
public static partial class Scenes
{
	public static void Register ()
	{
		Host.Scenes[0] = Menu;
		Host.Scenes[1] = Loading;
		Host.Scenes[2] = Jungle;
		Host.Scenes[3] = Sniper;
	}

	// ---- building blocks ----

	static GameObject Obj (string name, GameObject parent = null, Vector3 position = default(Vector3), string tag = null)
	{
		var g = new GameObject (name);
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = position;
		return g;
	}

	static GameObject Obj (string name, GameObject parent, float x, float y, float z, string tag = null)
	{
		return Obj (name, parent, new Vector3 (x, y, z), tag);
	}

	static T Control<T> (string name, GameObject parent, string tag = null) where T : dfControl, new()
	{
		return Obj (name, parent, default(Vector3), tag).AddComponent<T> ();
	}

	static dfPanel Panel (string name, GameObject parent, bool active)
	{
		var panel = Control<dfPanel> (name, parent);
		panel.gameObject.SetActive (active);
		return panel;
	}

	static dfButton[] Buttons (GameObject parent, params string[] names)
	{
		return names.Select (n => Control<dfButton> (n, parent)).ToArray ();
	}

	static dfLabel Label (string name, GameObject parent, string tag = null)
	{
		return Control<dfLabel> (name, parent, tag);
	}

	static AudioSource Sound (string name, GameObject parent = null, string tag = null)
	{
		return Obj (name, parent, default(Vector3), tag).AddComponent<AudioSource> ();
	}

	static BoxCollider Box (GameObject g, Vector3 size, Vector3 center = default(Vector3), bool trigger = false)
	{
		var box = g.AddComponent<BoxCollider> ();
		box.size = size;
		box.center = center;
		box.isTrigger = trigger;
		return box;
	}

	static AnimationClip Clip (string name, float length)
	{
		return new AnimationClip { name = name, length = length };
	}

	static Animation Clips (GameObject g, params string[] names)
	{
		var animation = g.AddComponent<Animation> ();
		foreach (var n in names) animation.AddClip (Clip (n, 1f), n);
		return animation;
	}

	// ---- 0: menu ----

	static void Menu ()
	{
		var ui = Obj ("UI");
		var menu = ui.AddComponent<mainscript> ();
		var data = ui.AddComponent<database> ();
		var start = ui.AddComponent<scene1load> ();
		var escape = ui.AddComponent<NewBehaviourScript> ();

		menu.main = Panel ("main", ui, true);
		Buttons (menu.main.gameObject, "play", "option", "exit", "moregames", "rateus", "dear", "lion", "sniper");
		menu.optionpanel = Panel ("option", ui, false);
		Control<dfProgressBar> ("volume", menu.optionpanel.gameObject).gameObject.AddComponent<ProgressBarEvents> ();
		Buttons (menu.optionpanel.gameObject, "back");
		menu.quitpanel = Panel ("quit", ui, false);
		Buttons (menu.quitpanel.gameObject, "yes", "no");
		menu.selectpanel = Panel ("select", ui, false);
		data.b1 = Buttons (menu.selectpanel.gameObject, "1", "2", "3", "4", "5", "6", "7", "8");
		foreach (var b in data.b1) b.IsInteractive = false;
		Buttons (menu.selectpanel.gameObject, "back1");
		menu.brief = Panel ("brief", ui, false);
		menu.brief.gameObject.AddComponent<brieftyping> ().textwrite = Label ("textwrite", menu.brief.gameObject);
		Buttons (menu.brief.gameObject, "play2");

		start.main = escape.main = menu.main;
		start.brief = menu.brief;
		escape.quit = menu.quitpanel;
		menu.buttonclick = Sound ("buttonclick").gameObject;
		Obj ("GoogleAnalytics").AddComponent<GoogleAnalytics> ();
	}

	// ---- 1: loading ----

	static void Loading ()
	{
		var ui = Obj ("load");
		ui.AddComponent<load> ().loadingbar = Control<dfProgressBar> ("loadingbar", ui);
		Obj ("GoogleAnalytics").AddComponent<GoogleAnalytics> ();
	}
}
