/*
 * Round-trips sample match data through MultiPlayerManager's pairs of pack and unpack methods:
 * down results, vector paths, score lists and the game-state table. Each test loads the main menu
 * first, because the manager is reached only through its static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MatchDataTests
{
	MultiPlayerManager Manager()
	{
		Game.Start("02_MainMenu_scene");
		return MultiPlayerManager.instance;
	}

	[Fact]
	public void DownResultsGoToAStringAndBack()
	{
		var m = Manager();
		var downs = new List<Hashtable> { new Hashtable { { "result", "+12 Yards" }, { "powerups", "FIRE" } }, new Hashtable { { "result", "OUT OF BOUNDS" }, { "powerups", "NONE" } } };
		string text = m.serializeDowns(downs);
		// Within a down, the result and powerups are joined by "|", and downs are joined by "&" in
		// list order.
		Assert.Equal("+12 Yards|FIRE&OUT OF BOUNDS|NONE", text);
		var back = m.splitDownResults(text);
		Assert.Equal(2, back.Count);
		Assert.Equal("OUT OF BOUNDS", back[1]["result"]);
		Assert.Equal("FIRE", back[0]["powerups"]);
		// Empty text splits into no downs, and an empty list packs to empty text, so neither side
		// needs a special marker.
		Assert.Empty(m.splitDownResults(string.Empty));
		Assert.Equal(string.Empty, m.serializeDowns(new List<Hashtable>()));
	}

	[Fact]
	public void VectorsAndScoresAreReadBackFromTheirStrings()
	{
		var m = Manager();
		var path = new[] { new Vector3(1.5f, 3, 90), new Vector3(-2, 3, 101.25f) };
		Vector3[] back = m.stringToVector3Array(m.vector3ArrayToString(path));
		Assert.Equal(2, back.Length);
		Assert.Equal(101.25f, back[1].z);
		Assert.Equal(-2f, m.stringToVector3("-2|3|101.25").x);
		// Each score record is player_id|player_number|score, and records are split on "&"; the
		// numeric fields come back as numbers, not strings.
		var scores = m.stringToScores("me|1|13&them|2|6");
		Assert.Equal("them", scores[1]["player_id"]);
		Assert.Equal(13, scores[0]["score"]);
		Assert.Equal(2, scores[1]["player_number"]);
	}

	[Fact]
	public void GameStatePayloadKeepsStringsNumbersAndTables()
	{
		var m = Manager();
		var payload = new Hashtable { { "match_id", "m1" }, { "quarter", 3 }, { "previous_round_payload", new Hashtable { { "down_results", "TOUCHDOWN|NONE" } } } };
		Hashtable back = m.deserializeGameState(m.serializeGameState(payload));
		Assert.Equal("m1", back["match_id"]);
		// The quarter comes back as the double 3.0, not the int 3, so integer types are not kept
		// through the round trip.
		Assert.Equal(3.0, back["quarter"]);
		Assert.Equal("TOUCHDOWN|NONE", ((Hashtable)back["previous_round_payload"])["down_results"]);
	}
}
