/*
 * The tests set up edge cases directly: extra cells through Host.Cell, reserved cells through xa,
 * PlayerPrefs and store balances. Each test checks the branch that case takes, and shared state is
 * put back in finally blocks.
 */
using System;
using Soomla;
using Soomla.PrineviaStore;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests : Game
{
	[Fact]
	public void Falling_brick_drops_onto_the_player_but_a_resting_one_stays_on_an_enemy()
	{
		Start("Level 1");
		GameObject falling = Host.Cell("falling", "brick", 1, 3);
		falling.AddComponent<brickControl>();
		Host.Cell("enemy", "enemy", 5, 1);
		GameObject resting = Host.Cell("resting", "brick", 5, 2);
		resting.AddComponent<brickControl>();
		Wait(20);
		// Within 20 frames the placed brick has dropped below y=2 and xa.checkPos reports (1,1) as
		// not free; by 60 frames it rests there.
		Assert.True(falling.transform.position.y < 2);
		Assert.False(xa.checkPos(new Vector3(1, 1)));
		Wait(40);
		Assert.Equal(new Vector3(1, 1), falling.transform.position);
		Assert.Equal(new Vector3(5, 2), resting.transform.position);
	}

	[Fact]
	public void Reserved_cell_holds_a_brick_until_it_is_freed()
	{
		Start("Level 1");
		Wait(14);
		// At frame 14 brick1 is above (4,1); reserving that cell holds it at y=2 until removePos
		// frees the cell.
		xa.addPos(new Vector3(4, 1));
		Wait(30);
		Assert.Equal(new Vector3(4, 2), At("brick1"));
		xa.removePos(new Vector3(4, 1));
		Wait(30);
		Assert.Equal(new Vector3(4, 1), At("brick1"));
	}

	[Fact]
	public void Push_check_refuses_an_enemy_and_a_reserved_cell()
	{
		Start("Level 1");
		Wait(60);
		brickControl brick = Get<brickControl>("brick1");
		Host.Cell("enemy", "enemy", 5, 1);
		Assert.False(brick.checkRight());
		Assert.True(brick.checkLeft());
		xa.addPos(new Vector3(3, 1));
		// Reserving (3,1) makes the left push fail, just as the enemy blocks the right.
		Assert.False(brick.checkLeft());
	}

	[Fact]
	public void Stars_are_rounded_thirds_and_no_coins_give_all_three()
	{
		Start("Level 1");
		xa.needCoin = 10;
		// With needCoin 10 a star is earned per rounded third: 3 coins give one star (10/3 ≈ 3.3
		// rounds to 3), 7 give two (6.7 rounds to 7), 10 give three. A need of zero awards the
		// stars outright.
		foreach (int[] c in new[] { new[] { 2, 0 }, new[] { 3, 1 }, new[] { 6, 1 }, new[] { 7, 2 }, new[] { 9, 2 }, new[] { 10, 3 } })
		{
			xa.coinScore = c[0];
			Engine.Frame();
			Assert.Equal(c[1], (xa.oneStar ? 1 : 0) + (xa.twoStar ? 1 : 0) + (xa.threeStar ? 1 : 0));
		}
		xa.needCoin = 0;
		xa.coinScore = 0;
		Engine.Frame();
		Assert.True(xa.oneStar && xa.threeStar);
	}

	[Fact]
	public void Escape_on_the_map_quits()
	{
		Start("_main");
		Tap("escape");
		Assert.True(Application.quitCalled);
	}

	[Fact]
	public void Saved_result_is_the_best_and_a_first_play_saves_zero()
	{
		Start("Level 2");
		Tap("btnPause", "btnRestart");
		Assert.True(PlayerPrefs.HasKey("Level 2"));
		// A first play with no coins still writes the key with 0; a later lower score of 1 leaves
		// the best, 2.
		Assert.Equal(0, PlayerPrefs.GetInt("Level 2"));
		xa.coinScore = 2;
		Tap("btnPause", "btnRestart");
		xa.coinScore = 1;
		Tap("btnPause", "btnRestart");
		Assert.Equal(2, PlayerPrefs.GetInt("Level 2"));
	}

	[Fact]
	public void Play_after_a_loss_restarts_and_after_a_win_goes_to_the_next_level_or_the_map()
	{
		Start("Level 1");
		Wait(60);
		xa.alive = false;
		Tap("btnPause");
		Assert.True(Cam.textLose.activeSelf);
		Tap("btnPlay");
		// After a loss Play restarts the level, so brick1 is falling from its start height again.
		Assert.True(At("brick1").y > 2.5f);
		Assert.True(xa.alive);
		xa.levelComplete = true;
		Tap("btnPause");
		Assert.True(Cam.textFin.activeSelf);
		Assert.False(Cam.textPause.activeSelf);
		Tap("btnPlay");
		Assert.Equal("Level 2", Application.loadedLevelName);
		xa.levelComplete = true;
		Tap("btnPause", "btnPlay");
		Assert.Equal("_main", Application.loadedLevelName);
	}

	static string WinLevel10(Action owned)
	{
		Start("_main");
		Engine.AddScene("Level 10", Host.Level);
		Engine.AddScene("Level 11", Host.Level);
		Engine.Load("Level 10");
		// One frame runs Level 10 before the callback changes ownership.
		Engine.Frame();
		owned();
		xa.levelComplete = true;
		Tap("btnPause", "btnPlay");
		return Application.loadedLevelName;
	}

	[Fact]
	public void Level_10_goes_on_to_11_only_with_the_no_ads_pref()
	{
		// Owning the store item alone does not unlock Level 11; only the no_ads pref set to 1
		// does.
		try { Assert.Equal("_main", WinLevel10(() => StoreInventory.GiveItem("no_ads666", 1))); }
		finally { StoreInventory.TakeItem("no_ads666", 1); }
		Assert.Equal("_main", WinLevel10(() => PlayerPrefs.SetInt("no_ads", 0)));
		Assert.Equal("Level 11", WinLevel10(() => PlayerPrefs.SetInt("no_ads", 1)));
	}

	[Fact]
	public void Doors_count_the_store_balance_and_light_the_saved_stars()
	{
		Start("Level 1");
		xa.coinScore = 3;
		Tap("btnPause", "btnMap");
		PrineviaLocalStoreInfo.CurrencyBalance = 1;
		try { Tap("btnStart"); }
		finally { PrineviaLocalStoreInfo.CurrencyBalance = 0; }
		// Three saved stars plus a store balance of 1 open door 3, whose need text read 4 in
		// JobTests; the balance is reset in finally.
		Assert.True(Find("door 3").GetComponent<LevelDoorControl>().isOpen);
		Assert.Null(Find("needtext"));
		Assert.NotNull(Find("star_on_3"));
	}

	[Fact]
	public void Zones_wrap_at_the_ends_and_going_back_plays_the_clip_reversed()
	{
		Start("SelectLevel");
		selectLevelControl zones = Get<selectLevelControl>("zones");
		Animation paging = zones.GetComponent<Animation>();
		zones.go_left();
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentZone"));
		Assert.False(zones.SelectZone(3, 2));
		Wait(40);
		zones.go_right();
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentZone"));
		Assert.True(paging.IsPlaying("switch1-3"));
		// Going right from zone 3 wraps to 1 and plays switch1-3 at speed -1, the clip run
		// backwards.
		Assert.Equal(-1, paging["switch1-3"].speed);
	}

	[Fact]
	public void Level_cases_show_their_saved_state()
	{
		Start("SelectLevel");
		PlayerPrefs.SetInt("Level 1", 2);
		foreach (int state in new[] { 1, 2 })
		{
			PlayerPrefs.SetInt("Level 2", state);
			Application.LoadLevel("SelectLevel");
			Wait(2);
			Assert.False(Get<levelCase>("2").locked);
			// Saved state 1 shows a grey number and 2 a white one; the scene is reloaded each time
			// so the cases read the new pref.
			Assert.Equal(state == 1 ? Color.gray : Color.white, Get<levelCase>("2").textNumber.GetComponent<tk2dTextMesh>().color);
		}
		Assert.Equal(Color.white, Get<levelCase>("1").textNumber.GetComponent<tk2dTextMesh>().color);
	}

	[Fact]
	public void Music_plays_the_songs_in_turn_and_wraps_to_the_first()
	{
		Start("_main");
		AudioSource music = Get<AudioSource>("music");
		sceneManager.currentSong = 1;
		music.Stop();
		Wait(1);
		// Stopping the source lets the next song start; from currentSong 1 the order is song1 then
		// song2.
		Assert.Equal("song1", music.clip.name);
		music.Stop();
		Wait(1);
		Assert.Equal("song2", music.clip.name);
	}
}
