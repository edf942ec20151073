/*
 * Counts whose turn it is and how many moves each side has left. Units register through
 * UnitInitialization and spend a move with ReduceTurn. Each frame, once the side to move has fewer
 * than one move left, Change refills that side's count, reactivates its units and hands the turn
 * over. EnemyAuto then spends the enemy's moves in that same frame, so an enemy turn ends on the
 * next frame.
 */
using UnityEngine;

public class TurnControl : MonoBehaviour {
	public static TurnControl current;

		Alliance activeTurn;

		[SerializeField]
		int maximumUnit = 5;

		/// <summary>
		/// The active counts are the live units per side and the size of each refill; the current
		/// counts are the moves left this turn.
		/// </summary>
		int activePlayerUnit = 3;
		int activeEnemyUnit = 3;

		int currentPlayerUnit = 3;
		int currentEnemyUnit = 3;

		UnitScript[] playerUnits;
		UnitScript[] enemyUnits;

		int playerId;
		int enemyId;

		bool redundancyControl;

		public Alliance GetActiveTurn {
				get { 
						return this.activeTurn;
				}
		}

		void Awake() {
				current = this;
				activeTurn = Alliance.Ally;

				playerUnits = new UnitScript[maximumUnit];
				enemyUnits = new UnitScript[maximumUnit];

		}

		void Update() {
				ChangeTurn ();

				if(redundancyControl) {
						EnemyAuto();
				}
		}

		/// <summary>
		/// Each side may register at most maximumUnit units, one array slot each, in registration
		/// order.
		/// </summary>
		public void UnitInitialization(UnitScript unit, Alliance alliance) {
				if(alliance == Alliance.Ally) {
						playerUnits[playerId] = unit;
						playerId ++;
				} else {
						enemyUnits[enemyId] = unit;
						enemyId ++;
				}
		}

		public void ReduceTurn (Alliance alliance) {
				if (alliance == Alliance.Ally) {
						currentPlayerUnit--;
				} else {
						currentEnemyUnit --;
				}
		}

		public void RepelnishTurn (Alliance alliance) {
				if(alliance == Alliance.Ally) {
						currentPlayerUnit = activePlayerUnit;

						// This reactivates the first activePlayerUnit registered units, so at
						// least that many must have registered.
						for (int i = 0; i < activePlayerUnit; i++) {
								Debug.Log("s");
								playerUnits[i].ActivateTurn();
						}
				} else {
						currentEnemyUnit = activeEnemyUnit;

						for (int i = 0; i < activeEnemyUnit; i++) {
								enemyUnits[i].ActivateTurn();

					
				}
		}
		}

		public void IncreaseUnit(Alliance alliance) {
				if (alliance == Alliance.Ally) {
						currentPlayerUnit++;
						activePlayerUnit ++;
				} else {
						currentEnemyUnit ++;
						activeEnemyUnit ++;
				}
		}

		public void DecreaseUnit(Alliance alliance) {
				if (alliance == Alliance.Ally) {
						currentPlayerUnit--;
						activePlayerUnit --;
				} else {
						currentEnemyUnit --;
						activeEnemyUnit --;
				}
		}
	
		void ChangeTurn() {
				if(activeTurn == Alliance.Ally) {
						Change (currentPlayerUnit);
				} else {
						Change (currentEnemyUnit);
				}
		}

		/// <summary>
		/// If Ally has 0 moves left, for example, Ally is refilled to activePlayerUnit and the turn
		/// passes to Enemy.
		/// </summary>
		void Change (int currenUnit) {
				if (currenUnit < 1) {
						RepelnishTurn (activeTurn);
						activeTurn = activeTurn == Alliance.Ally ? Alliance.Enemy : Alliance.Ally;

						Debug.Log(Alliance.Ally.ToString());

						redundancyControl = true;
				}
		}

		void EnemyAuto() {
				for (int i = 0; i < activeEnemyUnit; i++) {
			ReduceTurn(Alliance.Enemy);
				}
				redundancyControl = false;
		}


}
