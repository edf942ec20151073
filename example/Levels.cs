using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each level as the engine loads it: its objects in order, their serialized fields set.
/// </summary>
public static class Levels {
	public static readonly Vector2 menuSpot = new Vector2 (0, -4);

	public static bool MenuShown => ActionMenuScript.current.transform.position.y == menuSpot.y;

	public static void Build (int level) {
		Engine.Clear (level);
		if (level == 0) {
			new GameObject ("Splash").AddComponent<Splash> ();
		} else if (level == 1) {
			new GameObject ("Splash1").AddComponent<Splash1> ();
		} else {
			BuildGame ();
		}
	}

	/// <summary>
	/// Presses a mouse button over tile q r for the next frame; false when no such tile is on the map.
	/// </summary>
	public static bool Press (int button, int q, int r) {
		GameObject tile = GameObject.Find (q + " " + r);
		if (tile == null) {
			return false;
		}
		Engine.Press (button, tile.transform.position);
		return true;
	}

	static void BuildGame () {
		Transform tiles = new GameObject ("Tiles").transform;
		for (int q = -2; q <= 2; q++) {
			for (int r = -2; r <= 2; r++) {
				if (Mathf.Abs (q + r) <= 2) {
					GameObject tile = Place (new GameObject (q + " " + r), q, r);
					tile.transform.parent = tiles;
					TileScript script = tile.AddComponent<TileScript> ();
					script.q = q;
					script.r = r;
					tile.AddComponent<Renderer> ().material.color = new Color (1, 1, 1, 0.75f);
					tile.AddComponent<Collider2D> ().radius = 0.45f;
				}
			}
		}

		Transform marker = new GameObject ("Selection").transform;
		GameObject map = new GameObject ("Map");
		Set (map.AddComponent<HexMap> (), "selectedTile", marker);
		map.AddComponent<TurnControl> ();
		Set (map.AddComponent<ObjectPool> (), "pooledPrefabs", new GameObject[] { Prefab ("Tile"), Prefab ("Unit") });
		GameObject menu = new GameObject ("ActionMenu");
		menu.transform.position = menuSpot;
		menu.AddComponent<ActionMenuScript> ();

		Building (Alliance.Ally, -2, 0);
		Building (Alliance.Enemy, 2, 0);
		Unit (Alliance.Ally, UnitType.Soldier, -1, 0);
		Unit (Alliance.Ally, UnitType.Scout, -2, 1);
		Unit (Alliance.Ally, UnitType.Tank, -1, 1);
		Unit (Alliance.Enemy, UnitType.Soldier, 1, 0);
		Unit (Alliance.Enemy, UnitType.Scout, 2, -1);
		Unit (Alliance.Enemy, UnitType.Tank, 1, -1);
	}

	static void Building (Alliance alliance, int q, int r) {
		BuildingScript building = Place (new GameObject (alliance + " HQ"), q, r).AddComponent<BuildingScript> ();
		Set (building, "alliance", alliance);
		building.q = q;
		building.r = r;
	}

	static void Unit (Alliance alliance, UnitType unitType, int q, int r) {
		GameObject unit = Place (new GameObject (alliance + " " + unitType), q, r);
		unit.AddComponent<Renderer> ();
		UnitScript script = unit.AddComponent<UnitScript> ();
		Set (script, "alliance", alliance);
		Set (script, "unitType", unitType);
	}

	/// <summary>
	/// A blank placeholder prefab; inactive, so it takes no part in the level.
	/// </summary>
	static GameObject Prefab (string name) {
		GameObject prefab = new GameObject (name);
		prefab.AddComponent<Renderer> ();
		prefab.SetActive (false);
		return prefab;
	}

	/// <summary>
	/// Neighbouring tile centres lie one unit apart.
	/// </summary>
	static GameObject Place (GameObject gameObject, int q, int r) {
		gameObject.transform.position = new Vector2 (q + r / 2f, r * 0.866f);
		return gameObject;
	}

	static void Set (MonoBehaviour script, string field, object value) {
		script.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (script, value);
	}
}
