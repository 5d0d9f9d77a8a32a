/*
 * Each test starts a scene through the host and drives it with taps, waits and direct writes to
 * static fields such as xa.coinScore. It then asserts on positions, sprites, texts, PlayerPrefs
 * and camera controls. Wait counts are set to land before or after a fall or clip has finished.
 */
using System.Linq;
using Soomla;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, from the example host's start.</summary>
public class JobTests : Game
{
	[Fact]
	public void Bricks_drop_one_cell_and_slide_off_a_brick()
	{
		Start("Level 1");
		// After 14 frames brick1 is still mid-drop at y=2; 60 more frames let it settle one cell
		// lower at y=1.
		Wait(14);
		Assert.Equal(new Vector3(4, 2), At("brick1"));
		Wait(60);
		Assert.Equal(new Vector3(4, 1), At("brick1"));
		Assert.Equal(new Vector3(7, 1), At("brick3"));
	}

	[Fact]
	public void Push_checks_and_forced_moves()
	{
		Start("Level 1");
		Wait(60);
		brickControl brick2 = Get<brickControl>("brick2");
		Assert.True(brick2.checkRight());
		Assert.False(brick2.checkLeft());
		// forceMoveRight shifts brick1 one cell, from x=4 to x=5, within 20 frames.
		Get<brickControl>("brick1").forceMoveRight();
		Wait(20);
		Assert.Equal(new Vector3(5, 1), At("brick1"));
	}

	[Fact]
	public void Level_start_counts_coins_and_Escape_pauses_after_the_map()
	{
		Start("_main");
		Tap("btnLevels", "1");
		Assert.Equal(3, xa.needCoin);
		xa.coinScore = 1;
		// Escape inside a level finishes and pauses it, freezing time with timeScale 0, instead of
		// quitting as Escape does on the map in RuleTests.
		Tap("escape");
		Assert.True(xa.levelFinished);
		Assert.True(xa.isPause);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Application.quitCalled);
	}

	[Fact]
	public void Exit_opens_once_the_level_is_finished()
	{
		Start("Level 1");
		Assert.Equal("exit_closed", Sprite("exit"));
		xa.coinScore = 1;
		// Two frames let the exit swap to its open sprite after a coin is scored.
		Wait(2);
		Assert.Equal("exit_open", Sprite("exit"));
	}

	[Fact]
	public void Coin_counter_shows_collected_of_needed()
	{
		Start("Level 1");
		xa.coinScore = 2;
		Wait(1);
		Assert.Equal("2/3", Text("score"));
	}

	[Fact]
	public void Heading_shows_the_scene_name()
	{
		Start("Level 2");
		Assert.Equal("Level 2", Text("heading"));
	}

	[Fact]
	public void Camera_follows_past_the_dead_zone_and_a_drag_pulls_the_view()
	{
		Start("Level 1");
		Find("Player").transform.position = new Vector3(5, 1);
		Wait(300);
		// The camera settles at x=3 with the player at x=5, two units short. A 48-pixel drag to
		// the right then moves it one unit left, to x=2.
		Assert.Equal(3, Camera.main.transform.position.x, 2);
		Tap("drag 400 240 448 240");
		Assert.Equal(2, Camera.main.transform.position.x, 3);
		Start("_main");
		Tap("drag 400 240 400 288");
		Assert.Equal(-1, Camera.main.transform.position.y, 3);
	}

	[Fact]
	public void Dpad_sets_the_direction_for_a_frame_and_releases_a_drag()
	{
		Start("Level 1");
		Tap("drag 400 240 448 240");
		Assert.True(Cam.cameraLock);
		// Setting Input.tapped and calling Engine.Frame simulates one frame with the left pad
		// pressed; the direction flag lasts that frame only, and the drag lock is released.
		Input.tapped = Find("dpad_left");
		Engine.Frame();
		Assert.True(xa.isLeft);
		Assert.False(Cam.cameraLock);
		Engine.Frame();
		Assert.False(xa.isLeft);
	}

	[Fact]
	public void Pause_dialog_shows_the_stars_earned_and_closes_again()
	{
		Start("Level 1");
		// Two coins of three earn two stars, so only the two-star sprite shows; the dpad hides
		// while the dialog is up.
		xa.coinScore = 2;
		Tap("btnPause");
		Assert.True(Cam.resDialog.activeSelf);
		Assert.False(Cam.dpad.activeSelf);
		Assert.True(Cam.twoStarSprite.activeSelf);
		Assert.False(Cam.threeStarSprite.activeSelf);
		Assert.False(Cam.textLose.activeSelf);
		Tap("btnPause");
		Assert.False(Cam.resDialog.activeSelf);
		Assert.True(Cam.dpad.activeSelf);
	}

	[Fact]
	public void Play_resumes_a_paused_level()
	{
		Start("Level 1");
		Wait(60);
		Tap("btnPause", "btnPlay");
		Assert.Equal(new Vector3(4, 1), At("brick1"));
		Assert.False(xa.isPause);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Level 1", Application.loadedLevelName);
	}

	[Fact]
	public void Restart_and_map_save_the_stars_under_the_scene_name()
	{
		Start("Level 1");
		xa.coinScore = 3;
		// Three coins of three save 3 under the key "Level 1"; restart then zeroes the coin score
		// and unpauses.
		Tap("btnPause", "btnRestart");
		Assert.Equal(3, PlayerPrefs.GetInt("Level 1"));
		Assert.Equal(0, xa.coinScore);
		Assert.False(xa.isPause);
		Tap("btnPause", "btnMap");
		Assert.Equal("_main", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("Level 1"));
	}

	[Fact]
	public void Sound_switch_toggles_music_and_icons_and_the_music_survives_loads()
	{
		Start("Level 1");
		GameObject music = Find("music");
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		Tap("btnPause", "btnSound");
		Assert.False(sceneManager.soundState);
		Assert.True(Cam.soundOff.activeSelf);
		Assert.False(Cam.soundOn.activeSelf);
		Assert.False(music.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundState"));
		Tap("btnMap");
		Assert.Same(music, Find("music"));
		Assert.True(MapCam.soundOff.activeSelf);
		Tap("btnSound");
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundState"));
	}

	[Fact]
	public void Store_window_opens_and_closes_restoring_the_controls()
	{
		Start("_main");
		Tap("btnCart");
		Assert.True(MapCam.storeWindow.activeSelf);
		Assert.False(MapCam.btnStart.activeSelf);
		Assert.False(MapCam.storeWindow_btnMenu.activeSelf);
		Tap("btnClose");
		Assert.False(MapCam.storeWindow.activeSelf);
		Assert.True(MapCam.btnStart.activeSelf);
		Assert.True(MapCam.cart.activeSelf);
		Start("Level 1");
		// In a level the store opens from the pause dialog, which it replaces; closing it brings
		// back the dpad rather than the dialog.
		Tap("btnPause", "btnCart");
		Assert.True(Cam.storeWindow.activeSelf);
		Assert.False(Cam.resDialog.activeSelf);
		Tap("btnClose");
		Assert.False(Cam.storeWindow.activeSelf);
		Assert.True(Cam.dpad.activeSelf);
	}

	[Fact]
	public void Rate_opens_the_store_page()
	{
		Start("Level 1");
		Tap("btnPause", "btnRate");
		Assert.StartsWith("market://details?id=", Application.openedURL);
	}

	[Fact]
	public void Ad_spacing_moves_the_HUD_unless_no_ads_is_owned()
	{
		Start("Level 1");
		// With ads possible the HUD counter sits 25 pixels lower; owning no_ads through the pref
		// moves btnPause back to offset 0.
		Assert.Equal(-25, Get<tk2dCameraAnchor>("counter").AnchorOffsetPixels.y);
		PlayerPrefs.SetInt("no_ads", 1);
		Cam.CheckAds();
		Assert.Equal(0, Get<tk2dCameraAnchor>("btnPause").AnchorOffsetPixels.y);
		Start("_main");
		StoreInventory.GiveItem("no_ads666", 1);
		// The store item is taken back in finally so the shared inventory does not carry into
		// later tests.
		try { MapCam.CheckAds(); }
		finally { StoreInventory.TakeItem("no_ads666", 1); }
		Assert.Equal(0, MapCam.spriteCounter.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels.y);
	}

	[Fact]
	public void Analytics_logs_the_opened_scene()
	{
		Start("_main");
		Assert.Equal(new[] { "_main" }, GoogleAnalytics.instance.screens);
	}

	[Fact]
	public void Button_click_is_heard_only_with_sound_on()
	{
		Start("Level 1");
		Tap("btnPause");
		Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
		sceneManager.soundState = false;
		// Thirty frames let the first click sound end, so the second check sees a silent source
		// rather than the old click.
		Wait(30);
		Tap("btnPause");
		Assert.False(Camera.main.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void Start_button_plays_the_intro_then_shows_the_HUD_and_total()
	{
		Start("Level 1");
		xa.coinScore = 3;
		// Three coins saved at the map make the total shown after the intro read "3"; the logo is
		// gone by 70 frames.
		Tap("btnPause", "btnMap", "btnStart");
		Assert.True(MapCam.spriteLogo.activeSelf);
		Wait(70);
		Assert.False(MapCam.spriteLogo.activeSelf);
		Assert.True(MapCam.dpad.activeSelf);
		Assert.True(MapCam.coinCounter.activeSelf);
		Assert.Equal("3", Text("scoreText"));
	}

	[Fact]
	public void Doors_open_at_their_thresholds_and_show_saved_stars()
	{
		Start("Level 1");
		xa.coinScore = 2;
		// Two saved stars open door 2 but not door 3, whose need text reads 4; star_on_2 exists
		// and star_on_3 does not.
		Tap("btnPause", "btnMap", "btnStart");
		Assert.Equal("door_open", Sprite("door 2"));
		Assert.True(Find("door 2").GetComponent<LevelDoorControl>().isOpen);
		Assert.Equal("door_closed", Sprite("door 3"));
		Assert.Equal("4", Text("needtext"));
		Assert.NotNull(Find("star_on_2"));
		Assert.Null(Find("star_on_3"));
	}

	[Fact]
	public void Zone_paging_plays_the_switch_and_remembers_the_zone()
	{
		Start("SelectLevel");
		Tap("arrowRight");
		Animation paging = Find("zones").GetComponent<Animation>();
		// Paging right plays switch1-2 forward; the left arrow is absent until the clip has run
		// for 30 frames, and zone 2 is saved.
		Assert.True(paging.IsPlaying("switch1-2"));
		Assert.Equal(1, paging["switch1-2"].speed);
		Assert.Null(Find("arrowLeft"));
		Wait(30);
		Assert.NotNull(Find("arrowLeft"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentZone"));
	}

	[Fact]
	public void Level_cases_open_only_unlocked_levels()
	{
		Start("SelectLevel");
		// Level 1 is open with a grey number since it has no saved result; level 2 is locked
		// because its pref is 0; case 3 shows neither lock nor number.
		Assert.False(Get<levelCase>("1").spriteLock.activeSelf);
		Assert.Equal(Color.gray, Get<levelCase>("1").textNumber.GetComponent<tk2dTextMesh>().color);
		Assert.True(Get<levelCase>("2").spriteLock.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Level 2"));
		Assert.False(Get<levelCase>("3").spriteLock.activeSelf || Get<levelCase>("3").textNumber.activeSelf);
		Tap("2");
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Tap("1");
		Assert.Equal("Level 1", Application.loadedLevelName);
	}

	[Fact]
	public void Main_menu_opens_the_level_select()
	{
		Start("_main");
		Tap("btnLevels");
		Assert.Equal("SelectLevel", Application.loadedLevelName);
	}

	[Fact]
	public void Inapp_buttons_point_at_the_inapp_controller()
	{
		// Engine.Reset clears the world so the object tagged inappcontroller is the only
		// candidate; after one frame the button targets it.
		Engine.Reset();
		GameObject controller = new GameObject("store") { tag = "inappcontroller" };
		GameObject buy = new GameObject("buy");
		buy.AddComponent<tk2dButton>();
		buy.AddComponent<inapp_setup>();
		Engine.Frame();
		Assert.Same(controller, buy.GetComponent<tk2dButton>().targetObject);
	}

	[Fact]
	public void Debug_no_ads_buttons_set_clear_and_delete_the_pref()
	{
		Start("Level 1");
		AdMobPluginControl ads = new GameObject("ads") { tag = "ads" }.AddComponent<AdMobPluginControl>();
		new GameObject("debug").AddComponent<testInApp>();
		// Input.guiClick simulates a GUI click at a screen point; the three points set no_ads to 1
		// (hiding the banner and the HUD offset), set it to 0, and delete it.
		Input.guiClick = new Vector2(20, 320);
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("no_ads"));
		Assert.False(ads.bannerShown);
		Assert.Equal(0, Get<tk2dCameraAnchor>("counter").AnchorOffsetPixels.y);
		Input.guiClick = new Vector2(20, 210);
		Engine.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("no_ads"));
		Input.guiClick = new Vector2(20, 430);
		Engine.Frame();
		Assert.False(PlayerPrefs.HasKey("no_ads"));
	}

	[Fact]
	public void Reload_builds_the_current_scene_again()
	{
		Start("Level 1");
		Wait(60);
		GameObject reload = new GameObject("reload");
		reload.AddComponent<tk2dDemoReloadController>();
		// Reload rebuilds Level 1, so brick1 is back at its start cell (4,3), and the reload
		// object is destroyed, which Unity's == null reports.
		reload.SendMessage("Reload");
		Engine.Frame();
		Assert.Equal(new Vector3(4, 3), At("brick1"));
		Assert.True(reload == null);
	}
}
