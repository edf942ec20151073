/*
 * Marks a headquarters on its tile. At start, an allied one clears fog around its q, r, and each
 * one writes PlayerHQ or EnemyHQ into the tile, which HexMap must already have indexed. Each frame
 * it shows or hides the action menu as the selected hex matches or stops matching its coordinates.
 */
using UnityEngine;

public class BuildingScript : MonoBehaviour {
	[SerializeField]
	Alliance alliance;

	bool selected;

	public int q;
	public int r;

	// Use this for initialization
	void Start () {
		if (alliance == Alliance.Ally) {
						HexMap.current.ClearNeighbor (q, r);
				}
		string key = q + " " + r;

		if(alliance == Alliance.Ally) {
				HexMap.current.GetTilesContent[key].GetComponent<TileScript>().tileContent = TileContent.PlayerHQ;
		}
		else {
				HexMap.current.GetTilesContent[key].GetComponent<TileScript>().tileContent = TileContent.EnemyHQ;
		}

	}

	void Selected () {
		bool wasSelected = selected;

		if(TileScript.selectedTile != null) {

			selected = (int)TileScript.selectedHexPosition.x == q && (int)TileScript.selectedHexPosition.y == r;
		}
		
		if (selected) {
			ActionMenuScript.current.MoveMenu(false);
		} else if (wasSelected) {
			ActionMenuScript.current.MoveMenu(true);
		}
	}

	// Update is called once per frame
	void Update () {
		Selected ();
	}
}
