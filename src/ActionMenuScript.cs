/*
 * Keeps one action menu, reachable through the static current set in Awake, that starts hidden and
 * is snapped by MoveMenu between its scene position and a spot three units lower; selection checks
 * in units and buildings call MoveMenu every frame.
 */
using UnityEngine;
using System.Collections;

public class ActionMenuScript : MonoBehaviour {
		public static ActionMenuScript current;

		Vector2 bestViewPosition;
		Vector2 hiddenPosition;

		bool hidden;

		void Awake () {
			current = this;
		}

		// Use this for initialization
		void Start () {
				bestViewPosition = this.transform.position;
				// A start at (2, 1), for example, hides at (2, -2).
				hiddenPosition = new Vector2 (bestViewPosition.x, bestViewPosition.y - 3f);
				this.transform.position = hiddenPosition;
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		public void MoveMenu(bool hide) {
				if (hide) {
						this.transform.position = hiddenPosition;
				} else {
						this.transform.position = bestViewPosition;
				}
		}

		IEnumerator TweenMenu () {


				for (float i = 0; i < Vector2.Distance(bestViewPosition, hiddenPosition); i += 0.1f) {
						if (hidden) {
							
			          transform.Translate (0, -0.1f , 0);
						} else {
								transform.Translate (0, 0.1f, 0);
						}

						yield return null;
				}
		}
}
