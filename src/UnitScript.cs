/*
 * Drives one unit. Start sets its stats by type, finds the tile beneath it, marks that tile and
 * registers with TurnControl. While an allied unit is the selected hex and still has its move, a
 * right click on a tile either moves it there or attacks the enemy on it, and either action spends
 * its turn. When damage takes hit points below zero, the unit frees its tile and fades out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UnitScript : MonoBehaviour {

		[SerializeField]
		UnitType unitType;

		[SerializeField]
		Alliance alliance;

		TileScript previousTile;
		TileScript onTile;

		float maxHitPoints;
		float hitPoints;
		float power;

		int moveDistances;

		int q;
		int r;

		bool selected;
		bool turn;

		public float GetMaxHitPoints {
				get { 
						return this.maxHitPoints;
				}
		}

		// Use this for initialization
		void Start () {

			
				switch (unitType) {
						case UnitType.Soldier:
								hitPoints = 100;
								power = 33.34f;
								moveDistances = 2;
								break;
						case UnitType.Scout:
								hitPoints = 50;
								power = 0;
					moveDistances = 2;
								break;
						case UnitType.Tank:
								hitPoints = 150;
								power = 66.67f;
					moveDistances = 1;
								break;
				default:
					break;
				}

				maxHitPoints = hitPoints;
				// A zero-length ray at the unit's own position hits the collider under it, which
				// is the tile it starts on.
				RaycastHit2D hit = Physics2D.Raycast (transform.position, Vector2.zero);
		if (hit) {
			ChangeHexPosition (hit.collider);
		}
				TurnControl.current.UnitInitialization (this, alliance);

				turn = true;
		}

		// Update is called once per frame
		void Update () {
				Selected ();

				if(selected && turn) {
						// Only allied units answer the right mouse button; the ray is cast from
						// the cursor's world point.
						if (Input.GetMouseButtonDown (1) && alliance ==Alliance.Ally) {

							RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
								if (hit) {
										BaseAction (hit);
								}
						}
				}
		}

	void BaseAction(RaycastHit2D hit) {
		TileScript tile = hit.collider.GetComponent<TileScript> ();
		Debug.Log (hit.collider.name);
		// Empty tiles within moveDistances are entered, an enemy is attacked only from an adjacent
		// hex, and any other content does nothing.
		if (tile.tileContent == TileContent.None && DistanceLimit(tile, moveDistances)){
			MoveAction (hit.transform.position);
		} else if (tile.tileContent == TileContent.Enemy && DistanceLimit(tile, 1)) {
			AttackAction(hit.collider.GetComponent<TileScript>().unitOnTile);
		}
	}

		void Selected () {
				bool wasSelected = selected;

				selected = TileScript.selectedq == q && TileScript.selectedr == r;
		
				// Hides only in the frame this unit stops being selected, so it does not undo
				// another's showing.
				if (selected) {
						ActionMenuScript.current.MoveMenu (false);
				} else if (wasSelected) {
						ActionMenuScript.current.MoveMenu (true);
				}
		}

		void ChangeHexPosition (Collider2D coll) {
				if (onTile != null) {
						previousTile = onTile;
						// The old tile is freed before the new one is claimed; the first call,
						// from Start, has no old tile.
						previousTile.tileContent = TileContent.None;

						previousTile.unitOnTile = null;
				}
				onTile = coll.GetComponent<TileScript> ();
				onTile.unitOnTile = this;
				if (alliance == Alliance.Ally) {
						onTile.tileContent = TileContent.Player;
				} else {
						onTile.tileContent = TileContent.Enemy;
				}

				q = onTile.q;
				r = onTile.r;

		}

		void MoveAction(Vector2 tilePosition) {
				
				transform.position = tilePosition;
				RaycastHit2D hit = Physics2D.Raycast (transform.position, Vector2.zero);
		
				if (hit) {
						ChangeHexPosition (hit.collider);
				}
				HexMap.current.ClearNeighbor (q, r);

				// Flips the sprite horizontally when the new tile lies to the right of the old
				// one.
				if (tilePosition.x > previousTile.transform.position.x) {
						transform.localScale = new Vector2 (-1, 1);
				} else {
						transform.localScale = new Vector2 (1, 1);
				}
				turn = false;
				TurnControl.current.ReduceTurn (alliance);
		}

	IEnumerator Waiter() {
		yield return new WaitForEndOfFrame ();
	}

		void AttackAction(UnitScript otherUnit) {
				// Damage is power percent of the target's maximum. A Tank deals 66.67 to a
				// Soldier, so two hits leave it below zero, and three Soldier hits on a Soldier
				// total 100.02.
				otherUnit.RecieveDamage (((power * 0.01f) * otherUnit.GetMaxHitPoints));
				turn = false;
				TurnControl.current.ReduceTurn (alliance);
		}

		public void RecieveDamage(float damage) {
				hitPoints -= damage;
				Debug.Log (hitPoints);
				if (hitPoints < 0) {
						Dead ();
				}
		}

		void Dead () {
				// Frees its tile, so it can be entered and is not attacked again.
				onTile.tileContent = TileContent.None;
				onTile.unitOnTile = null;
				StartCoroutine ("FadeOut");
		}

		IEnumerator FadeOut() {
			float alpha = this.GetComponent<Renderer> ().material.color.a;

			for (float x = alpha; x >= 0; x -= 0.025f) {
					Color tempColor = this.GetComponent<Renderer> ().material.color;
					tempColor.a = x;
					this.GetComponent<Renderer> ().material.color = tempColor;
					yield return null;
			}
		gameObject.SetActive (false);

			yield break;
		}

		bool DistanceLimit(TileScript targetTile, int limit) {
				// This is axial hex distance, half of |dq| + |dr| + |dq + dr| in integers; from
				// (0, 0) to (2, -1) it is (2 + 1 + 1) / 2 = 2.
				float distance = (
						Mathf.Abs(targetTile.q - q) + Mathf.Abs(targetTile.r - r) + Mathf.Abs(targetTile.q + targetTile.r - q - r))/2;
				Debug.Log(distance);
		
				return distance <= limit;
		}

		/// <summary>
		/// TurnControl calls this when the unit's side is refilled, so the unit may act again.
		/// </summary>
		public void ActivateTurn () {
				turn = true;
		}
}
