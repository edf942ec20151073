/*
 * Shared enumerations for pool sprite types, unit kinds, sides and what occupies a tile.
 */
using UnityEngine;

	public enum SpriteType {
			Tile,
			Unit
	}

public enum UnitType {
	Soldier,
	Scout,
	Tank 
	}

	public enum Alliance {
			Ally,
			Enemy
	}

	public enum TileContent {
		None,
		PlayerHQ,
		EnemyHQ,
		Player,
		Enemy
}
