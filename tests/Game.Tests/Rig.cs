using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The shared scene rig: wires the game's common objects with their real components, the way a scene has them.
// Use it inside a SceneTest (empty scene per test); every helper creates scene objects and returns the main component.
public static class Rig {
	// Elements Fill gives an empty list or array of data, values or assets (Explore_Movement reads up to Anims[117]).
	public const int Items = 120;

	/// <summary>Gives every null inspector field (public or [SerializeField], not [HideInInspector]/[NonSerialized]) of a game
	/// script a blank value, the way a scene has it wired, and returns the script:
	/// GameObject, Transform: a blank child object named as the field.
	/// Stand-in component (tk2dSprite, AudioSource, Light, Camera, collider, TextMesh ...): the one on the script's
	/// object, else a child holding one. Component (a pooled prefab): a Resources placeholder.
	/// Asset (Texture2D, AudioClip, Material, GUISkin with Items custom styles ...): a Resources placeholder named as the field.
	/// GUIStyle, AnimationCurve, [Serializable] class: a new one, its fields filled the same way. String: "".
	/// List/array, also when empty, of data classes, values (Color, float ...), assets or Component prefabs: Items elements
	/// (their strings "Field i", lists inside them empty); of GameObjects, other components or strings: empty.
	/// Game-script field: null, unless its type is in <paramref name="scripts"/>: then the one on the script's object, else
	/// one on an inactive child.</summary>
	public static T Fill<T> (T c, params Type[] scripts) where T : Component {
		// A null prefix marks a script itself: its strings become "" and its lists get Items
		// elements.
		FillObject(c, c.transform, null, scripts);
		return c;
	}

	static readonly Assembly Engine = typeof(GameObject).Assembly;

	static void FillObject (object o, Transform owner, string prefix, Type[] scripts) {
		// Walks from the runtime type up through its base classes and stops at the first engine
		// type, so only fields that game scripts declare are touched. DeclaredOnly keeps each
		// field to one visit.
		for (Type k = o.GetType(); k != null && k.Assembly != Engine && k != typeof(object); k = k.BaseType)
			foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				// Only fields the inspector would show: public or [SerializeField], and neither
				// readonly, [NonSerialized] nor [HideInInspector].
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(HideInInspector))
					|| !(f.IsPublic || f.IsDefined(typeof(SerializeField))))
					continue;
				object now = f.GetValue(o);
				// Only null fields and empty lists or arrays are replaced, so values a script sets
				// itself stay. A null from Blank leaves the field as it is.
				object blank = now == null || (now is IList && ((IList)now).Count == 0) ? Blank(f.FieldType, f.Name, prefix, owner, scripts) : null;
				if (blank != null)
					f.SetValue(o, blank);
			}
	}

	static object Blank (Type t, string name, string prefix, Transform owner, Type[] scripts) {
		// Inside a list element the prefix is "<list field> i", so a string in element 3 of Anims
		// reads "Anims 3".
		if (t == typeof(string))
			return prefix ?? "";
		if (t == typeof(GameObject) || t == typeof(Transform))
			return t == typeof(Transform) ? Child(name, owner) : (object)Child(name, owner).gameObject;
		// A field typed exactly Component counts as a pooled prefab and is loaded, not added.
		if (t == typeof(Component))
			return Resources.Load(name, t);
		if (typeof(Component).IsAssignableFrom(t)) {
			// Game scripts not listed in scripts stay null.
			if (t.Assembly != Engine && Array.IndexOf(scripts, t) < 0)
				return null;
			Component own = owner.GetComponent(t);
			if (own != null)
				return own;
			// Abstract engine types are swapped for a concrete one that AddComponent can add. Any
			// other abstract type is left null.
			Type made = t == typeof(Collider) ? typeof(BoxCollider) : t == typeof(Renderer) ? typeof(MeshRenderer) : t == typeof(tk2dBaseSprite) ? typeof(tk2dSprite) : t;
			if (made.IsAbstract)
				return null;
			Transform holder = Child(name, owner);
			if (t.Assembly != Engine)
				holder.gameObject.SetActive(false);
			return holder.gameObject.AddComponent(made);
		}
		if (t == typeof(GUISkin)) {
			GUISkin skin = Resources.Load<GUISkin>(name);
			// Only a skin without custom styles gets Items of them, named "<field> i".
			if (skin.customStyles.Length == 0)
				skin.customStyles = Array.ConvertAll(new int[Items], i => new GUIStyle { name = name + " " + i });
			return skin;
		}
		if (typeof(UnityEngine.Object).IsAssignableFrom(t))
			return t.IsAbstract ? null : Resources.Load(name, t);
		if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) {
			Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
			IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
			// Assets are Component prefabs and non-component engine objects other than GameObject.
			// Lists of GameObjects and of other components stay empty.
			bool asset = e == typeof(Component) || typeof(UnityEngine.Object).IsAssignableFrom(e) && !typeof(Component).IsAssignableFrom(e) && e != typeof(GameObject);
			// Only a script's own lists get elements. Lists inside an element stay empty, which
			// also ends the recursion. Data classes need a parameterless constructor for
			// Activator.
			if (prefix == null && (asset || e.IsValueType || e.IsClass && e.IsDefined(typeof(SerializableAttribute)) && e.GetConstructor(Type.EmptyTypes) != null))
				for (int i = 0; i < Items; i++) {
					object item = asset ? Resources.Load(name + " " + i, e) : Activator.CreateInstance(e);
					// Each element is filled with the prefix "<field> i".
					if (e.IsClass && !asset)
						FillObject(item, owner, name + " " + i, scripts);
					list.Add(item);
				}
			if (!t.IsArray)
				return list;
			// Arrays are built as a List first, then copied into an array of the element type.
			Array a = Array.CreateInstance(e, list.Count);
			list.CopyTo(a, 0);
			return a;
		}
		if (t == typeof(GUIStyle) || t == typeof(AnimationCurve) || (t.IsClass && t.IsDefined(typeof(SerializableAttribute)) && t.GetConstructor(Type.EmptyTypes) != null)) {
			object made = Activator.CreateInstance(t);
			// Engine classes such as GUIStyle are created but not walked. Game classes keep the
			// current prefix.
			if (t.Assembly != Engine)
				FillObject(made, owner, prefix, scripts);
			return made;
		}
		// Anything else, such as interfaces or classes without a parameterless constructor, stays
		// as it was.
		return null;
	}

	// Explore_Movement.Values the rig sets (the rest stay 0): 4 climb speed, 5/6/74 stick dead zones, 19 dust interval,
	// 51-53 chute, 54 jump speed, 55 rise damping, 57 jump-cut, 59/60 gravity (JumpReductor, AvityMult), 61/73 water jump, 76 walk.
	static readonly Dictionary<int, float> PlayerValues = new Dictionary<int, float> {
		{ 4, 2 }, { 5, 0.5f }, { 6, 0.5f }, { 19, 0.2f }, { 51, 1 }, { 52, 1 }, { 53, 1 }, { 54, 8 }, { 55, 0.02f }, { 57, 0.5f },
		{ 59, 0.03f }, { 60, 0.15f }, { 61, 1 }, { 73, 1 }, { 74, 0.5f }, { 76, 0.5f }
	};

	// Explore_Movement.Anims named as other scripts play or check them (the rest "Anims i").
	static readonly Dictionary<int, string> PlayerAnims = new Dictionary<int, string> {
		{ 0, "L Idle" }, { 1, "R Idle" }, { 18, "L Run" }, { 19, "R Run" }, { 24, "L Jump A" }, { 25, "R Jump A" }, { 26, "L Jump D" }, { 27, "R Jump D" }
	};

	/// <summary>The player as the game's scenes hold it: "Main Character(Clone)", tag "Player", at (x, y) on a floor whose top
	/// is 1 below (Floor), after Scene(). CapsuleCollider (2 high), Rigidbody, tk2dSprite, tk2dSpriteAnimator, AudioSource,
	/// Explore_Movement, PlayerHeatlhScript (full health, FractionDanger 4), PlayerInventory, PlayerDialogHolder,
	/// PlayerBurstEnergyManagerScr, GuiCharacterElements, PlayerCardScript, PlayerPurseScript; PauseMenuScript,
	/// GameOverPlayerScript (its PlayerDataManager the "Data Manager"), LowHealthScript, MenuBlackScreenScript and DialogScript
	/// (with its DialogIconScript and DialogBoxScript) disabled until the game enables them. All filled (Fill, own scripts wired),
	/// the bag empty, the inventory's WhiteScreen a child "White Screen" (disabled); the objects Explore_Movement's fields hold
	/// carry the components their scripts read (dusts, lights, shield, battle HUD, burst input ...); PlayerValues/PlayerAnims and a few speeds are set
	/// so that it stands, runs, jumps and climbs. Returns the Explore_Movement, active (Awake done, Start comes with the
	/// first frame, so a test may still set fields).</summary>
	public static Explore_Movement Player (float x = 0, float y = 1) {
		// Scene comes first: "Data Manager" must exist for GameObject.Find below.
		Scene();
		// The floor top is at y - 1. The capsule is 2 high and centred on the player, so at y = 1
		// it spans 0 to 2 and stands on a floor whose top is 0.
		Floor(x, y - 1);
		GameObject p = new GameObject("Main Character(Clone)");
		// Inactive until wired, so every Awake sees filled fields.
		p.SetActive(false);
		p.tag = "Player";
		p.transform.position = new Vector3(x, y, 0);
		p.AddComponent<CapsuleCollider>();
		p.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		p.AddComponent<tk2dSprite>();
		p.AddComponent<tk2dSpriteAnimator>();
		p.AddComponent<AudioSource>();
		foreach (Type t in new[] { typeof(PauseMenuScript), typeof(GameOverPlayerScript), typeof(LowHealthScript), typeof(MenuBlackScreenScript),
			typeof(DialogIconScript), typeof(DialogBoxScript), typeof(DialogScript) })
			((Behaviour)p.AddComponent(t)).enabled = false;
		Explore_Movement m = p.AddComponent<Explore_Movement>();
		foreach (Type t in new[] { typeof(PlayerHeatlhScript), typeof(PlayerInventory), typeof(PlayerDialogHolder), typeof(PlayerBurstEnergyManagerScr),
			typeof(GuiCharacterElements), typeof(PlayerCardScript), typeof(PlayerPurseScript) })
			p.AddComponent(t);
		// Every script type on the player is passed to Fill, so a field of one of those types
		// points at the component on this object, not at a child copy.
		Type[] own = Array.ConvertAll(p.GetComponents<MonoBehaviour>(), b => b.GetType());
		foreach (MonoBehaviour b in p.GetComponents<MonoBehaviour>())
			Fill(b, own);
		// Casts use the default layers, so they hit the Floor.
		m.GroundMask = m.EnemMask = Physics.DefaultRaycastLayers;
		m.GroundDiff = 1;
		m.JumpDragger = 0.8f;
		m.PlatformWait = 0.5f;
		m.GroundBrakes = m.AirBrakes = 0.5f;
		m.GroundZeroBrakeOffset = 0.5f;
		m.RepiqueBooster = m.AirPiqueBooster = 2;
		// Values and Anims got Items elements from Fill, so this has to follow Fill.
		foreach (KeyValuePair<int, float> v in PlayerValues)
			m.Values[v.Key].ParamValue = v.Value;
		foreach (KeyValuePair<int, string> a in PlayerAnims)
			m.Anims[a.Key].Text = a.Value;
		// Fill made these fields blank children. While the player is inactive their Awake waits
		// for the activation below.
		Hold(m.LeftDust, true, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		Hold(m.RightDust, true, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		Hold(m.LightObject, true, typeof(Light));
		Hold(m.SparksEffect, true, typeof(Light), typeof(ParticleSystem));
		Hold(m.Notes1Objt, true, typeof(ParticleSystem));
		Hold(m.Notes2Objt, true, typeof(ParticleSystem));
		Hold(m.PlayerShield, false, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(PlayerShieldScr));
		Hold(m.Battle_HUD, false, typeof(FixInY));
		Hold(m.Poisontier, false, typeof(AmountOfPotionsGetter));
		Hold(m.Dialog, false, typeof(CombatTalkIconScr));
		Hold(m.BurstInputObjt, false, typeof(tk2dSprite), typeof(BurstInputOppacityScr), typeof(CombatHudPieceMoverScr)).GetComponent<CombatHudPieceMoverScr>().Explorer = m;
		Hold(m.SlingObjts, false, typeof(SlingObjtsAnchorScr));
		// Find only sees active objects; Scene left "Data Manager" active.
		p.GetComponent<GameOverPlayerScript>().PlayerDataManager = GameObject.Find("Data Manager");
		PlayerInventory bag = p.GetComponent<PlayerInventory>();
		// Fill may have given these lists Items elements; the bag starts empty.
		bag.Inventory.Clear();
		bag.Slots.Clear();
		// A fresh child replaces anything Fill put in WhiteScreen.
		bag.WhiteScreen = Hold(Child("White Screen", p.transform).gameObject, true, typeof(MenuBlackScreenScript)).GetComponent<MenuBlackScreenScript>();
		bag.WhiteScreen.enabled = false;
		PlayerHeatlhScript life = p.GetComponent<PlayerHeatlhScript>();
		life.CurrentHealth = life.MaxHealth;
		life.FractionDanger = 4;
		// Awake and OnEnable run here on all components; Start runs with the first frame.
		p.SetActive(true);
		return m;
	}

	/// <summary>A floor: "Floor", tag "Floor", a BoxCollider 200 wide and 1 high whose top is at y, centred on x.</summary>
	public static BoxCollider Floor (float x = 0, float y = 0) {
		GameObject f = new GameObject("Floor");
		f.tag = "Floor";
		// The centre sits 0.5 below y, so with y = 0 the box spans -1 to 0.
		f.transform.position = new Vector3(x, y - 0.5f, 0);
		BoxCollider box = f.AddComponent<BoxCollider>();
		box.size = new Vector3(200, 1, 1);
		return box;
	}

	/// <summary>The scene objects the player's scripts find by name or tag, each wired (Fill): "Main Camera" (tag MainCamera,
	/// orthographic Camera, Character_Follow finding the player itself, clampers at +-1000, zoom and follow speeds 0.2),
	/// "BeatBox" (SpectrumDetektor), "Data Manager" (GamePlayerPrefList, InGame), "Item Database" (ItemDatabase, NumberersSpawnerScr, DialogCurveHolder,
	/// DialogStringsVariantsScr, ConvTalkIconManagerScr). Returns the camera's Character_Follow.</summary>
	public static Character_Follow Scene () {
		Camera cam = Wired("Main Camera", "MainCamera", typeof(Camera), typeof(Character_Follow)).camera;
		cam.orthographic = true;
		Wired("BeatBox", "BeatBox", typeof(SpectrumDetektor));
		// InGame is set after Hold has activated the object, so Awake and OnEnable see the old
		// value and Start sees true.
		Wired("Data Manager", "Untagged", typeof(GamePlayerPrefList)).GetComponent<GamePlayerPrefList>().InGame = true;
		Wired("Item Database", "Item Database", typeof(ItemDatabase), typeof(NumberersSpawnerScr), typeof(DialogCurveHolder),
			typeof(DialogStringsVariantsScr), typeof(ConvTalkIconManagerScr));
		Character_Follow follow = cam.GetComponent<Character_Follow>();
		// Fill gave these fields blank children; clearing them lets Character_Follow find the
		// player itself.
		follow.Character_Pos = follow.PlayerObject = null;
		follow.PlayerMator = null;
		// Clampers this wide do not limit the camera in tests.
		follow.MinX = follow.MinY = -1000;
		follow.MaxX = follow.MaxY = 1000;
		follow.ZoomSpeed = follow.FightZoomSpeed = follow.spped = 0.2f;
		return follow;
	}

	/// <summary>A talking object as the scenes hold one: DialogIconScript and DialogBoxScript beside a DialogScript, all filled
	/// and off until a script turns the dialog on.</summary>
	public static DialogScript Talker (GameObject go) {
		// If go is active, AddComponent runs Awake before Fill; pass an inactive object to avoid
		// that.
		Fill(go.AddComponent<DialogIconScript>()).enabled = false;
		Fill(go.AddComponent<DialogBoxScript>()).enabled = false;
		DialogScript talk = Fill(go.AddComponent<DialogScript>());
		talk.enabled = false;
		return talk;
	}

	/// <summary>A scene object wired as a scene loads it: Hold(new object named and tagged, active, components).</summary>
	public static GameObject Wired (string name, string tag, params Type[] components) {
		return Hold(new GameObject(name) { tag = tag }, true, components);
	}

	/// <summary>Wires components onto an object (e.g. one a script's GameObject field holds): inactive, the components added
	/// and their game scripts filled (Fill), then set active or not (Awake, OnEnable; Start before its first Update).</summary>
	public static GameObject Hold (GameObject go, bool active, params Type[] components) {
		// Inactive first, so added scripts wake only after Fill. Engine components are not filled.
		go.SetActive(false);
		foreach (Type t in components)
			if (go.AddComponent(t) is MonoBehaviour b && b.GetType().Assembly != Engine)
				Fill(b);
		go.SetActive(active);
		return go;
	}

	static Transform Child (string name, Transform owner) {
		GameObject go = new GameObject(name);
		// Setting parent keeps the world position, so the local position is reset to put the child
		// on its owner.
		go.transform.parent = owner;
		go.transform.localPosition = Vector3.zero;
		return go.transform;
	}
}
