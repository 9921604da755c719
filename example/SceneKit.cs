// Example host: small helpers for the scene builders, doing what the editor's scene files give Unity.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

static class SceneKit {
	static readonly Assembly game = typeof(GUIManager).Assembly;

	// A new object under parent (at the root when null) with the given components.
	public static GameObject Make(string name, GameObject parent, params Type[] components) {
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	// The scene's "Main Camera", playing its music looped (a blank clip of the given name).
	public static void MainCamera(string music) {
		GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(AudioListener), typeof(GameCamera), typeof(AudioSource));
		cam.tag = "MainCamera";
		AudioSource source = cam.GetComponent<AudioSource>();
		source.clip = new AudioClip(music, 120f);
		source.loop = true;
		source.Play();
	}

	public static T Add<T>(string name, GameObject parent) where T : Component {
		return Make(name, parent, typeof(T)).GetComponent<T>();
	}

	// A menu panel: its object, named as its class, with the NGUI panel it draws on.
	public static T Panel<T>(GameObject parent, bool active) where T : Component {
		T panel = Make(typeof(T).Name, parent, typeof(UIPanel), typeof(T)).GetComponent<T>();
		panel.gameObject.SetActive(active);
		return panel;
	}

	// Buttons wired as NGUI's button message: "ObjectName:Method" sends Method to target on a click.
	public static GameObject Buttons(Component parent, Component target, params string[] buttons) {
		GameObject last = null;
		foreach (string b in buttons) {
			string[] nm = b.Split(':');
			last = Wire(Make(nm[0], parent.gameObject), target, nm[1]);
		}
		return last;
	}

	public static GameObject Wire(GameObject button, Component target, string method) {
		ButtonMessage m = button.AddComponent<ButtonMessage>();
		m.target = target.gameObject;
		m.functionName = method;
		return button;
	}

	// Adds each service only when no live one exists (one kept from an earlier scene stays alone).
	public static void Services(params Type[] types) {
		foreach (Type t in types)
			if (UnityEngine.Object.FindObjectOfType(t) == null)
				Make(t.Name, null, t);
	}

	// Fills c's unset serialized references as a scene would: a child object holding the field's
	// component (game scripts filled in turn, panels hidden), a child object for a GameObject or
	// Transform, empty arrays and lists. Fields named in skip stay as they are.
	public static T Fill<T>(T c, params string[] skip) where T : Component {
		for (Type t = c.GetType(); t != null && t.Assembly == game; t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || Array.IndexOf(skip, f.Name) >= 0 || f.GetValue(c) != null)
					continue;
				Type ft = f.FieldType;
				string name = char.ToUpperInvariant(f.Name[0]) + f.Name.Substring(1);
				object v = null;
				if (ft == typeof(GameObject))
					v = Make(name, c.gameObject);
				else if (ft == typeof(Transform))
					v = Make(name, c.gameObject).transform;
				else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract) {
					Component made = Make(name, c.gameObject, ft).GetComponent(ft);
					if (ft.Assembly == game)
						Fill(made);
					if (made is GUIPanelBase)
						made.gameObject.SetActive(false);
					v = made;
				}
				else if (ft.IsArray)
					v = Array.CreateInstance(ft.GetElementType(), 0);
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					v = Activator.CreateInstance(ft);
				if (v != null)
					f.SetValue(c, v);
			}
		}
		return c;
	}
}
