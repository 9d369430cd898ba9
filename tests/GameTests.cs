/*
 * Drives the game with the same text commands as the host program, then checks the active scene,
 * script fields and the sound lines captured from the console. Start and ToLevels bring a fresh
 * run to the menu or to level select. Run and Until play frames, and Point and Brush move the
 * pointer in screen pixels over named objects. Tests run one at a time because the engine, input,
 * time, prefs and console output are static and shared.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's program on a PlayerPrefs file of its own and plays it through the stand-in.
public class GameTests
{
	readonly StringWriter output = new();

	public GameTests()
	{
		// Game.Start reloads PlayerPrefs, which reads this variable on each access, so each test
		// instance gets a new, empty save file.
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt"));
		Console.SetOut(output);
	}

	// Starts the program, on a save that holds these keys where some are given.
	static void Start(params (string key, int value)[] saved)
	{
		Game.Start();
		// Keys are written only after a first Start, which drops any prefs cached from an earlier
		// test's file. The second Start reloads them, as a relaunch would.
		foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
		if (saved.Length > 0) Game.Start();
	}

	static void ToLevels(params (string key, int value)[] saved)
	{
		// With saved_pernah_story set, play opens level select instead of the story, as the menu
		// test shows.
		Start(saved.Append(("saved_pernah_story", 1)).ToArray());
		// 55 frames pass the one-second splash. After the click, one frame applies the load at its
		// end, and the next frame starts the new scene's scripts.
		Run("frames 55", "click play", "frames 2");
		Assert.Equal("pilih_level", Scene);
	}

	static void Run(params string[] lines)
	{
		foreach (var line in lines) Game.Run(line);
	}

	static void Until(Func<bool> done)
	{
		for (int frame = 0; !done(); frame++)
		{
			// Gives up after 3000 frames, which is 60 s of game time.
			Assert.True(frame < 3000);
			Run("frames 1");
		}
	}

	static void Point(string name)
	{
		// Maps a world point to the viewport and then to 1280 x 720 pixels, the reverse of
		// ScreenToWorldPoint. For example, pegangan_atas at (7, -2) gives about (1144, 216).
		var point = Camera.main.WorldToViewportPoint(GameObject.Find(name).transform.position);
		Run($"mouse {point.x * 1280} {point.y * 720}");
	}

	static void Brush(params string[] areas)
	{
		foreach (var area in areas)
		{
			Point(area);
			// Each area gets 60 frames, or 1.2 s, against the max_waktu of 1 set in Stages.
			Run("frames 60");
		}
	}

	// Puts a copy of the eating game's food with this tag at a world point, as its spawner would.
	static void Serve(string tag, float x, float y) =>
		UnityEngine.Object.Instantiate(Get<mkn_control>("Control_Makan").obj_makanan.First(f => f.tag == tag), new Vector3(x, y), new Quaternion());

	static string Scene => SceneManager.GetActiveScene().name;
	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static game_control Control => Get<game_control>("game_control");
	string[] Sounds() => output.ToString().Split('\n').Where(l => l.StartsWith("sound: ")).Select(l => l[7..].Trim()).ToArray();

	[Fact]
	public void Splash_opens_the_menu_after_its_time_with_the_music_on()
	{
		Start();
		// 45 frames are 0.9 s, short of the splash time; 10 more frames pass it.
		Run("frames 45");
		Assert.Equal("splash", Scene);
		Run("frames 10");
		Assert.Equal("main_menu", Scene);
		Assert.Equal("music", Sounds()[0]);
	}

	[Fact]
	public void Save_is_loaded_at_start_kept_across_scenes_and_wiped_by_Delete()
	{
		Start();
		Run("frames 1");
		Assert.Equal(1, Control.Level_terbuka);
		Start(("saved_level", 3), ("saved_star1", 2));
		Run("frames 1");
		var control = Control;
		Assert.Equal((3, 2), (control.Level_terbuka, control.bintang[1]));
		// The same game_control object is found after the menu loads, and Delete wipes the save
		// while the menu stays.
		Run("frames 55", "key Delete", "frames 1");
		Assert.Same(control, Control);
		Assert.Equal("main_menu", Scene);
		Assert.Equal(-1, PlayerPrefs.GetInt("saved_level", -1));
		Assert.Contains("saved_game was deleted", output.ToString());
	}

	[Fact]
	public void Game_control_averages_the_round_stars_and_computes_the_trophy_level()
	{
		Start(("saved_star0", 3), ("saved_star1", 3), ("saved_star2", 3), ("saved_star3", 2), ("saved_star4", 2));
		Run("frames 1");
		var control = Control;
		control.Level_dipilih = 3;
		// Level 3's stage results of 3 and 2 are expected to come out as 2.
		control.bintang_lv3_temp = new[] { 3, 2 };
		Run("frames 1");
		control.Level_dipilih = 5;
		control.bintang_lv5_temp = new[] { 3, 3, 0, 0, 3 };
		Run("frames 1");
		Assert.Equal((2, 2, 2), (control.bintang_lv3, control.bintang_lv5, control.piala));
	}

	[Fact]
	public void Main_menu_cycles_its_icon_opens_the_story_only_the_first_time_and_exits()
	{
		Start();
		Run("frames 55", "click belajar");
		var menu = Get<main_menu>("main_menu");
		Assert.Equal(("icon0", true), (menu.target_icon.sprite.name, menu._isBelajar));
		Run("click play", "frames 1");
		Assert.Equal("story", Scene);
		// Start keeps the save file, so the second launch shows the next icon and play skips the
		// story.
		Start();
		Run("frames 55");
		Assert.Equal("icon1", Get<main_menu>("main_menu").target_icon.sprite.name);
		Run("click play", "frames 1");
		Assert.Equal("pilih_level", Scene);
		Start();
		Run("frames 55", "click exit");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void Sounds_play_for_the_menu_its_buttons_each_story_page_and_every_activation()
	{
		Start();
		Run("frames 55", "click play", "frames 2", "click next1");
		var page = GameObject.Find("page2");
		Run("click next2");
		// Making page2 active again sends OnEnable to its PlaySoundOnActive, which gives the last
		// sound in the list.
		page.SetActive(true);
		Assert.Equal(new[] { "music", "menu", "click", "story1", "page", "story2", "story3", "page" }, Sounds());
	}

	[Fact]
	public void Story_page_animation_eases_over_one_second()
	{
		Start();
		Run("frames 55", "click play", "frames 2", "click next1", "frames 25");
		var animator = Get<Animator>("story");
		Assert.Equal("page2", animator.state);
		// 25 frames are 0.5 s, half of the animation. 30 more frames pass the full second, so time
		// stops at 1.
		Assert.Equal(0.707f, animator.time, 3);
		Run("frames 30");
		Assert.Equal(1f, animator.time);
	}

	[Fact]
	public void Level_select_opens_islands_up_to_the_unlocked_level_with_their_stars()
	{
		ToLevels(("saved_level", 2), ("saved_star0", 2));
		Assert.Equal(new[] { true, true, false, false, false }, Enumerable.Range(1, 5).Select(n => Get<Button>("pulau" + n).interactable));
		var star = GameObject.FindGameObjectsWithTag("bintang").Single();
		// R rebuilds the stars; with saved_star0 at 2, the new star is a bintang2 copy.
		Run("key R", "frames 1");
		var rebuilt = GameObject.FindGameObjectsWithTag("bintang").Single();
		Assert.Equal(("bintang2(Clone)", false), (rebuilt.name, rebuilt == star));
		Assert.Null(GameObject.Find("tombol_tropi"));
		// Island 3 is beyond saved_level 2, so its button is not interactable and the click does
		// nothing.
		Run("click pulau3", "frames 1");
		Assert.Equal("pilih_level", Scene);
		Run("click pulau2", "frames 1");
		Assert.Equal(("sikat", 2), (Scene, Control.Level_dipilih));
	}

	[Fact]
	public void Trophy_button_shows_with_a_level_5_star_and_its_panel_plays_the_trophy_level()
	{
		ToLevels(("saved_star0", 2), ("saved_star1", 2), ("saved_star2", 2), ("saved_star3", 2), ("saved_star4", 2));
		Run("click tombol_tropi", "frames 2");
		var trophy = Get<tropi_control>("tropi");
		Assert.Equal("in", Get<Animator>("tropi").state);
		Run("frames 55");
		// Five levels with 2 stars each lead to the tropi_2piala state and the second curve.
		Assert.Equal("tropi_2piala", Get<Animator>("tropi").state);
		Assert.Same(trophy.kurvPiala2, trophy.ta.mykurv);
		Run("click tutup", "frames 1");
		Assert.Null(GameObject.Find("tropi"));
	}

	[Fact]
	public void Escape_goes_back_from_level_select_and_quits_on_the_menu()
	{
		ToLevels();
		Run("key Escape", "frames 1");
		Assert.Equal("main_menu", Scene);
		Run("frames 1", "key Escape", "frames 1");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void Eating_scores_and_heals_on_good_food_hurts_on_bad_and_ends_with_stars_for_the_health_left()
	{
		ToLevels();
		Run("click pulau1", "frames 2");
		var game = Get<mkn_control>("Control_Makan");
		Serve("makanan_jahat", 0, 0);
		Run("frames 1");
		Assert.Equal((90f, 0f), (game.kesehatan_now, game.skor));
		Serve("makanan_baik", 0, 0);
		Run("frames 1");
		Assert.Equal((95f, 10f), (game.kesehatan_now, game.skor));
		Serve("makanan_baik", 5, 3);
		// Screen point (1000, 576) is viewport (0.78125, 0.8), which is world (5, 3), where the
		// food was served. Pressing and releasing there removes the food with no change to health
		// or score.
		Run("mouse 1000 576", "down", "frames 1", "up", "frames 1");
		Assert.Empty(GameObject.FindGameObjectsWithTag("makanan_baik"));
		Assert.Equal((95f, 10f), (game.kesehatan_now, game.skor));
		Until(() => GameObject.Find("scoring") != null);
		var health = game.kesehatan_now;
		var stars = health > 90 ? 3 : health > 75 ? 2 : health > 50 ? 1 : 0;
		Assert.Equal(stars, Get<score_board>("scoring").bintang);
		Assert.Equal(stars > 0 ? "win" : "lose", Sounds().Last());
	}

	[Fact]
	public void Eating_pauses_on_P_resumes_on_O_and_leaves_on_Escape()
	{
		ToLevels();
		Run("click pulau1", "frames 2");
		var game = Get<mkn_control>("Control_Makan");
		Run("key P", "frames 1");
		Serve("makanan_jahat", 0, 0);
		// With time scale 0 the frame skips FixedUpdate and the trigger checks, so the bad food
		// touching char costs no health.
		Run("frames 5");
		Assert.Equal((0f, 100f), (Time.timeScale, game.kesehatan_now));
		// Two frames let O restore the time scale and then let the trigger take 10 from 100.
		Run("key O", "frames 2");
		Assert.Equal((1f, 90f), (Time.timeScale, game.kesehatan_now));
		Run("key P", "frames 1", "key Escape", "frames 1");
		Assert.Equal(("main_menu", 1f), (Scene, Time.timeScale));
	}

	[Fact]
	public void Next_saves_the_best_stars_and_unlocks_only_from_the_newest_level_with_stars()
	{
		ToLevels();
		// The results 0, 2, 1 and 3 come in turn: 0 unlocks nothing, 2 unlocks level 2, 1 keeps
		// the saved 2, and 3 replaces it. After the first round this gives Math.Max(stars, 2).
		foreach (var stars in new[] { 0, 2, 1, 3 })
		{
			Run("click pulau1", "frames 2");
			// Zero health ends the round in the next frame, and the stars are then set by hand.
			Get<mkn_control>("Control_Makan").kesehatan_now = 0;
			Run("frames 1");
			Get<score_board>("scoring").bintang = stars;
			Run("click next", "frames 2");
			Assert.Equal("pilih_level", Scene);
			Assert.Equal(stars == 0 ? (1, 0) : (2, Math.Max(stars, 2)), (Control.Level_terbuka, Control.bintang[0]));
		}
		Start();
		Run("frames 55", "click play", "frames 2");
		// A relaunch reads level 2 and 3 stars back from the save, and the time scale is back at
		// 1.
		Assert.Equal((2, 1f), (Control.Level_terbuka, Time.timeScale));
		Assert.NotNull(GameObject.Find("bintang3(Clone)"));
	}

	[Fact]
	public void Viewport_helpers_pin_char_at_the_centre_and_read_the_spawner_on_a_screen_edge()
	{
		ToLevels();
		Run("click pulau1", "frames 2");
		var character = GameObject.Find("char").transform;
		character.position = new Vector3(3, 3);
		Run("frames 1");
		// view_to_world puts char back at viewport (0.5, 0.5), which is world (0, 0).
		Assert.Equal((0f, 0f), (character.position.x, character.position.y));
		var edge = Get<world_to_view>("spawner").pos_awal;
		Assert.True(new[] { edge.x, 1 - edge.x, edge.y, 1 - edge.y }.Min() < 1e-4);
	}

	[Fact]
	public void Brushing_every_area_in_time_ends_the_stage_with_its_stars()
	{
		ToLevels(("saved_level", 2));
		Run("click pulau2", "frames 2");
		Brush("gigi0", "gigi1", "gigi2");
		Assert.Equal(0, Get<SpriteRenderer>("kuman").color.a);
		Assert.Equal("30\"/ 30\"", Get<Text>("teks_kesehatan").text);
		Assert.Equal(3, Get<score_board>("scoring").bintang);
		Assert.Null(GameObject.Find("obj_lose"));
	}

	[Fact]
	public void Running_out_of_brushing_time_shows_the_lose_screen_with_no_stars()
	{
		ToLevels(("saved_level", 2));
		Run("click pulau2", "frames 2");
		// Only one of the three areas is brushed, so the 20 s given run out after about 1000
		// frames.
		Brush("gigi0");
		Until(() => GameObject.Find("obj_lose") != null);
		Run("frames 2");
		Assert.Equal(0, Get<score_board>("scoring").bintang);
		Assert.Equal("0\"", Get<Text>("teks_waktu").text);
		Run("key Escape", "frames 1");
		Assert.Equal(("main_menu", 1f), (Scene, Time.timeScale));
	}

	[Fact]
	public void Level_3_hands_its_first_stage_over_to_the_second_and_shows_their_average()
	{
		ToLevels(("saved_level", 3));
		Run("click pulau3", "frames 2");
		Brush("gigi0", "gigi1", "gigi2");
		Assert.NotNull(GameObject.Find("lv3_1"));
		Assert.Null(GameObject.Find("scoring"));
		// 400 frames, or 8 s of game time, pass before the second stage is brushed.
		Run("frames 400");
		Brush("gigi0", "gigi1");
		Assert.Equal(new[] { 3, 2 }, Control.bintang_lv3_temp);
		Assert.Equal(2, Get<score_board>("scoring").bintang);
	}

	[Fact]
	public void Handles_drag_vertically_the_upper_snaps_back_and_its_tip_records_the_end_touched_first()
	{
		ToLevels(("saved_level", 2));
		Run("click pulau2", "frames 2");
		var upper = GameObject.Find("pegangan_atas").transform;
		var tip = Get<skt_ujung>("ujung_atas");
		foreach (var (y, end) in new[] { (0f, 1), (-4f, 2) })
		{
			Point("pegangan_atas");
			// Screen y 360 is world y 0, and 72 pixels are one unit, so the handle moves to y. At
			// y 0 its tip at (7, 1) meets atas_awal; at y -4 the tip at (7, -3) meets atas_akhir.
			// The pointer's world x of about 3.6 leaves the handle at x 7.
			Run("down", "frames 1", $"mouse 900 {360 + 72 * y}", "frames 2");
			Assert.Equal((7f, y, end), (upper.position.x, (float)Math.Round(upper.position.y, 3), tip.gerak_Dari_awal));
			Run("up", "frames 2");
			Assert.Equal((7f, -2f, 0), (upper.position.x, upper.position.y, tip.gerak_Dari_awal));
		}
		var lower = GameObject.Find("pegangan_bawah").transform;
		Point("pegangan_bawah");
		// Pixel y 288 is world y -1, and the lower handle stays there after release.
		Run("down", "frames 1", "mouse 100 288", "frames 1", "up", "frames 2");
		Assert.Equal((-7f, -1f), (lower.position.x, (float)Math.Round(lower.position.y, 3)));
	}

	[Fact]
	public void Level_5_eats_then_brushes_four_rounds_and_saves_their_average()
	{
		ToLevels(("saved_level", 5));
		Run("click pulau5", "frames 2");
		// The eating game ends by handing over to the brushing part, which brings Control_Sikat
		// into the live hierarchy.
		Until(() => GameObject.Find("Control_Sikat") != null);
		Assert.Null(GameObject.Find("scoring"));
		Assert.Null(GameObject.Find("Control_Makan"));
		// Four rounds of two areas cover lv5_1 to lv5_4.
		for (int round = 1; round <= 4; round++) Brush("gigi0", "gigi1");
		Assert.Equal(new[] { 3, 3, 3, 3 }, Control.bintang_lv5_temp.Skip(1));
		var stars = Get<score_board>("scoring").bintang;
		Assert.Equal((Control.bintang_lv5_temp[0] + 9) / 4, stars);
		Run("click next", "frames 2");
		Assert.Equal(stars, Control.bintang[4]);
		Assert.NotNull(GameObject.Find("tombol_tropi"));
	}

	[Fact]
	public void Level_5_eating_with_50_health_or_less_shows_the_results_at_once()
	{
		ToLevels(("saved_level", 5));
		Run("click pulau5", "frames 1");
		var eating = Get<mkn_control>("Control_Makan");
		// After one frame the scene is loaded but its scripts have not started, so these values
		// are in place before they run.
		eating.kesehatan_awal = 50;
		eating.jumlah_makanan = new[] { 0, 0, 0 };
		Until(() => GameObject.Find("scoring") != null);
		Assert.Null(GameObject.Find("Control_Sikat"));
		Assert.Equal("lose", Sounds().Last());
	}
}
