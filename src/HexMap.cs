/*
 * Indexes each child of the scene object named Tiles under a "q r" key built from its axial
 * coordinates, and shares that index through the static current instance. Awake builds it, so the
 * Start methods of units and buildings can already look tiles up. ClearNeighbor and Refog visit a
 * tile and its six axial neighbours, fading fog out or in on each and skipping neighbours that are
 * off the map.
 */
using UnityEngine;
using System.Collections.Generic;
public class HexMap : MonoBehaviour {
	public delegate void ActionOfAnything();

	public static HexMap current;

		[SerializeField]
		Transform selectedTile;
		Dictionary<string, Transform> tilesContent;

		Transform tiles;

		public Dictionary<string,Transform> GetTilesContent{
				get { 
						return this.tilesContent;
				}
		}

		void Awake() {
				current = this;
				TileScript.selectedTile = selectedTile;

				tilesContent = new Dictionary<string, Transform> ();
				tiles = GameObject.Find ("Tiles").transform;
				initTiles ();

				

		}

		// Use this for initialization
		void Start () {}
	
		

		public void ClearNeighbor(int q, int r) {
		
				// These are the six axial neighbour offsets; for (2, 1) they are (3, 1), (3, 0),
				// (2, 0), (1, 1), (1, 2) and (2, 2).
				int[,] clearArray = new int [,]
		{{q + 1, r}, {q + 1, r - 1}, {q, r - 1}, {q - 1, r}, {q - 1, r + 1}, {q , r + 1}};

				for(int i = 0; i < clearArray.GetLength(0); i++) {
						try {
								TileScript neighborTile = tilesContent[clearArray [i, 0] + " " + clearArray[i, 1]].GetComponent<TileScript> ();
								neighborTile.ClearTile ();

						} catch(System.Collections.Generic.KeyNotFoundException) {
								continue;
						}
			}

				// The centre tile is looked up without a catch, so it must be on the map.
				tilesContent[q + " " + r].GetComponent<TileScript> ().ClearTile ();
		}

		/// <summary>
		/// Fogs the tile at (q, r) and its six axial neighbours; as in ClearNeighbor, neighbours
		/// off the map are skipped via the missing key.
		/// </summary>
		public void Refog(int q, int r) {
				
				int[,] clearArray = new int [,]
				{{q + 1, r}, {q + 1, r - 1}, {q, r - 1}, {q - 1, r}, {q - 1, r + 1}, {q , r + 1}};

				for(int i = 0; i < clearArray.GetLength(0); i++) {
						try {
								TileScript neighborTile = tilesContent[clearArray [i, 0] + " " + clearArray[i, 1]].GetComponent<TileScript> ();
								neighborTile.FogTile ();
						} catch(System.Collections.Generic.KeyNotFoundException) {
								continue;
						}
				}
				
				tilesContent[q + " " + r].GetComponent<TileScript> ().FogTile ();
				
		}

		public void CheckNeighbor(int q, int r, ActionOfAnything act, ActionOfAnything act2) {

		}
		
		void initTiles() {
				if (tilesContent != null) {
						for (int i = 0; i < tiles.childCount; i++) {
								Transform tile = tiles.GetChild (i);
								int q = tile.GetComponent<TileScript> ().q;
								int r = tile.GetComponent<TileScript> ().r;

								string s = q + " " + r;
								if (s.CompareTo ("0 -4") == 0) {
										Debug.Log(q + " " + r );
								}
								// Dictionary.Add throws on a duplicate key, so no two tiles may
								// share q and r.
								tilesContent.Add (q+ " " + r, tile);
						}
				}
		}
}
