using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
				StartCoroutine ("Splashes");
		}
		
		// Update is called once per frame
		void Update () {
	
		}


		IEnumerator Splashes () {
				yield return new WaitForSeconds(3);
				// Loads scene index 1 after a three-second wait.
				Application.LoadLevel(1);
		}
}
