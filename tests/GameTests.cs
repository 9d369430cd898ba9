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
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt"));
		Console.SetOut(output);
	}

	// Starts the program, on a save that holds these keys where some are given.
	static void Start(params (string key, int value)[] saved)
	{
		Game.Start();
		foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
		if (saved.Length > 0) Game.Start();
	}

	static void ToLevels(params (string key, int value)[] saved)
	{
		Start(saved.Append(("saved_pernah_story", 1)).ToArray());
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
			Assert.True(frame < 3000);
			Run("frames 1");
		}
	}

	static void Point(string name)
	{
		var point = Camera.main.WorldToViewportPoint(GameObject.Find(name).transform.position);
		Run($"mouse {point.x * 1280} {point.y * 720}");
	}

	static void Brush(params string[] areas)
	{
		foreach (var area in areas)
		{
			Point(area);
			Run("frames 60");
		}
	}

	static string Scene => SceneManager.GetActiveScene().name;
	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static game_control Control => Get<game_control>("game_control");
	string[] Sounds() => output.ToString().Split('\n').Where(l => l.StartsWith("sound: ")).Select(l => l[7..].Trim()).ToArray();

	[Fact]
	public void Splash_opens_the_menu_after_its_time_with_the_music_on()
	{
		Start();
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
		Assert.Equal(0.707f, animator.time, 3);
		Run("frames 30");
		Assert.Equal(1f, animator.time);
	}

	[Fact]
	public void Level_select_opens_islands_up_to_the_unlocked_level_with_their_stars()
	{
		ToLevels(("saved_level", 2), ("saved_star0", 2));
		Assert.Equal(new[] { true, true, false, false, false }, Enumerable.Range(1, 5).Select(n => Get<Button>("pulau" + n).interactable));
		Run("key R", "frames 1");
		Assert.Equal("bintang2(Clone)", GameObject.FindGameObjectsWithTag("bintang").Single().name);
		Assert.Null(GameObject.Find("tombol_tropi"));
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
}
