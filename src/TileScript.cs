/*
 * Represents one hex tile: its axial q, r, what occupies it, and fog drawn through its material's
 * alpha. A click moves the shared selection marker onto it and copies its coordinates into static
 * fields that units and buildings poll. ClearTile and FogTile start coroutines that step the alpha
 * by 0.025 per frame.
 */
using UnityEngine;
using System.Collections;

public class TileScript : MonoBehaviour {
	public static Transform selectedTile;
	public static Vector2 selectedHexPosition; 

	/// <summary>
	/// Both start at 0, so hex (0, 0) counts as selected before any click.
	/// </summary>
	public static int selectedq;
	public static int selectedr;

public int q;
public int r;

	public Vector2 HexPosition {
			get { 
					return hexPosition;
			}
	}

	public TileContent tileContent;
	public UnitScript unitOnTile;



	bool fadingIn;

	Vector2 hexPosition;

	void Awake () {
		// Reset before any Start, so the units and buildings that mark this tile in their Start
		// keep their mark.
		tileContent = TileContent.None;
	}

	// Use this for initialization
	void Start () {
		hexPosition = new Vector2 (q, r);
	}

	// Update is called once per frame
	void Update () {
	}

		void OnMouseDown() {

				selectedTile.position = transform.position;
				selectedHexPosition = hexPosition;
				
				selectedq = q;
				selectedr = r;
		}

		public void ClearTile() {
				StartCoroutine ("FadeOut");
		}

		public void FogTile() {
				StartCoroutine ("FadeIn");
		}

IEnumerator FadeIn () {
	float alpha = this.GetComponent<Renderer> ().material.color.a;
				// Fog rises to about 0.75, which takes some 30 frames when starting from zero.
				for (float x = alpha; x < 0.75f; x += 0.025f) {
						Color tempColor = this.GetComponent<Renderer> ().material.color;
						tempColor.a = x;
						this.GetComponent<Renderer> ().material.color = tempColor;
						fadingIn = true;
						yield return null;
						fadingIn = false;
				}

		yield break;
}

IEnumerator FadeOut () {
				float alpha = this.GetComponent<Renderer> ().material.color.a;
				// While a fade-in on this tile is between steps, a requested clear does nothing,
				// so fog that is rising is not removed.
				if (!fadingIn) {
						for (float x = alpha; x >= 0; x -= 0.025f) {
								Color tempColor = this.GetComponent<Renderer> ().material.color;
								tempColor.a = x;
								this.GetComponent<Renderer> ().material.color = tempColor;
								yield return null;
						}
				}
				yield break;
		}

}
