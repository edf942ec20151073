/*
 * Plays the game through the program's level builder and frame loop and checks splash timing, fog,
 * selection, the action menu, movement, attacks, turns and the object pool. Each test builds its
 * level afresh, which clears the engine's static lists; that shared state is why parallel test
 * runs are off.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	static void BuildGame () {
		Levels.Build (2);
		Engine.Run (1);
	}

	static void Click (int button, int q, int r) {
		Levels.Press (button, q, r);
		Engine.Run (1);
	}

	/// <summary>Selects the unit on one tile and right-clicks another.</summary>
	static void Act (int q, int r, int toQ, int toR) {
		Click (0, q, r);
		Click (1, toQ, toR);
	}

	static TileScript Tile (int q, int r) {
		return HexMap.current.GetTilesContent [q + " " + r].GetComponent<TileScript> ();
	}

	static float Fog (int q, int r) {
		return Tile (q, r).GetComponent<Renderer> ().material.color.a;
	}

	[Fact]
	public void SplashLevelsLoadTheNextLevelAfterThreeSeconds () {
		Levels.Build (0);
		// 2.9 seconds rounds to 174 frames and 0.2 more makes 186, so the level switch is checked
		// on either side of frame 180, three seconds in.
		Engine.Run (2.9f);
		Assert.Equal (0, Application.loadedLevel);
		Engine.Run (0.2f);
		Assert.Equal (1, Application.loadedLevel);

		Levels.Build (1);
		Engine.Run (3.1f);
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void HeadquartersMarkTheirTilesAndTheAllyOneClearsTheFogAroundIt () {
		BuildGame ();
		Assert.Equal (TileContent.PlayerHQ, Tile (-2, 0).tileContent);
		Assert.Equal (TileContent.EnemyHQ, Tile (2, 0).tileContent);
		Assert.True (Fog (-2, 0) < 0.05f && Fog (-1, -1) < 0.05f && Fog (-2, 1) < 0.05f);
		// Tiles far from the ally HQ keep the 0.75 alpha Levels gives every tile.
		Assert.Equal (0.75f, Fog (2, -2));

		HexMap.current.Refog (-2, 0);
		Engine.Run (1);
		Assert.True (Fog (-1, 0) > 0.7f && Fog (-2, 0) > 0.7f);

		// An HQ whose Start runs before the Start of its tile keeps its mark.
		Levels.Build (2);
		// The HQ object is created before its tile, so its script comes first in the engine's
		// script order and its Start runs first.
		new GameObject ("Late HQ").AddComponent<BuildingScript> ().q = 3;
		GameObject tile = new GameObject ("3 0");
		tile.transform.parent = GameObject.Find ("Tiles").transform;
		tile.AddComponent<Renderer> ();
		tile.AddComponent<TileScript> ().q = 3;
		Engine.Run (1);
		Assert.Equal (TileContent.PlayerHQ, Tile (3, 0).tileContent);
	}

	[Fact]
	public void ALeftClickSelectsTheTile () {
		BuildGame ();
		Click (0, 1, 1);
		Assert.Equal ((1, 1), (TileScript.selectedq, TileScript.selectedr));
		Assert.Equal (Tile (1, 1).transform.position, TileScript.selectedTile.position);
	}

	[Fact]
	public void TheActionMenuIsShownWhileTheSelectedTileHoldsAUnitOrAnHeadquarters () {
		BuildGame ();
		Click (0, 0, 0);
		// Clicking the empty middle tile leaves the menu three units below menuSpot, where
		// MenuShown, which compares y exactly, is false.
		Assert.Equal (Levels.menuSpot.y - 3, ActionMenuScript.current.transform.position.y);
		Click (0, -1, 0);
		Assert.True (Levels.MenuShown);
		Click (0, 2, 0);
		Assert.True (Levels.MenuShown);
		Click (0, 0, 0);
		Assert.False (Levels.MenuShown);
	}

	[Fact]
	public void AnAllyUnitMovesOnceOntoAnEmptyTileWithinItsDistance () {
		BuildGame ();
		// Neither move happens: 1 1 is two tiles away in axial distance, (2 + 0 + 2) / 2, and -2 1
		// holds the ally scout.
		Act (-1, 1, 1, 1);
		Act (-1, 1, -2, 1);
		Assert.Equal (TileContent.Player, Tile (-1, 1).tileContent);
		Assert.Equal (TileContent.None, Tile (1, 1).tileContent);

		Act (-1, 0, 0, 0);
		UnitScript soldier = Tile (0, 0).unitOnTile;
		Assert.Equal ("Ally Soldier", soldier.name);
		Assert.Equal (TileContent.Player, Tile (0, 0).tileContent);
		Assert.Equal (TileContent.None, Tile (-1, 0).tileContent);
		Assert.Null (Tile (-1, 0).unitOnTile);
		Assert.True (Fog (1, 0) < 0.05f);
		Assert.Equal (-1, soldier.transform.localScale.x);

		Act (0, 0, 0, 1);
		Assert.Equal (TileContent.None, Tile (0, 1).tileContent);
	}

	[Fact]
	public void AttacksDealPowerPercentOfMaximumHitPointsUntilTheTargetDies () {
		StringWriter log = new StringWriter ();
		// Console output is captured to find the hit points printed after the first attack.
		Console.SetOut (log);
		BuildGame ();
		Act (-1, 0, 0, 0);
		Act (-1, 1, 0, 1);
		Act (-2, 1, -2, 2);

		UnitScript enemySoldier = Tile (1, 0).unitOnTile;
		Act (0, 0, 1, 0);
		Assert.Contains ("66.66", log.ToString ());
		Assert.True (enemySoldier.gameObject.activeInHierarchy);
		Act (0, 1, 1, 0);
		Assert.False (enemySoldier.gameObject.activeInHierarchy);
		Assert.Equal (TileContent.None, Tile (1, 0).tileContent);
		Assert.Null (Tile (1, 0).unitOnTile);
	}

	[Fact]
	public void TheTurnPassesToTheEnemyAndBackOnceEveryAllyUnitHasActed () {
		BuildGame ();
		Act (-1, 0, 0, 0);
		Act (-2, 1, -2, 2);
		Click (0, -1, 1);
		// Frames run one at a time after the last ally acts: the enemy turn is expected after the
		// second, the ally turn after the third.
		Levels.Press (1, 0, 1);
		Engine.Frame ();
		Engine.Frame ();
		Assert.Equal (Alliance.Enemy, TurnControl.current.GetActiveTurn);
		Engine.Frame ();
		Assert.Equal (Alliance.Ally, TurnControl.current.GetActiveTurn);

		Act (0, 0, 1, 1);
		Assert.Equal (TileContent.Player, Tile (1, 1).tileContent);
	}

	[Fact]
	public void ThePoolHandsOutItsInactiveCopiesOfATypeUntilAllAreInUse () {
		BuildGame ();
		int unit = (int)SpriteType.Unit;
		GameObject first = ObjectPool.current.GetPooledObject (unit);
		Assert.Equal ("Unit(Clone)", first.name);
		Assert.False (first.activeInHierarchy);
		first.SetActive (true);
		Assert.NotSame (first, ObjectPool.current.GetPooledObject (unit));

		// Four more active copies make five in use, after which the pool gives null for units but
		// still has tiles.
		for (int i = 1; i < 5; i++) {
			ObjectPool.current.GetPooledObject (unit).SetActive (true);
		}
		Assert.Null (ObjectPool.current.GetPooledObject (unit));
		Assert.NotNull (ObjectPool.current.GetPooledObject ((int)SpriteType.Tile));
	}
}
