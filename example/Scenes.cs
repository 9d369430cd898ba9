/*
 * Register maps each scene name to a builder that Engine.Load runs. Each builder makes objects
 * with Make and attaches scripts with Add, whose callback fills their inspector fields as soon as
 * the component is added. Levels share building blocks: Board makes the results board, Eating the
 * eating game, Brushing the brush and handles, and Stages a chain of brushing stages that ends on
 * the board. The makan_sikat scene joins them, and its eating game hands over to a hidden brushing
 * part instead of the board.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builds each scene's objects in code, with the inspector values that the scripts read; sprites and clips are blank
// placeholders that carry only a name.
static class Scenes
{
	public static void Register()
	{
		Engine.scenes["splash"] = Splash;
		Engine.scenes["main_menu"] = MainMenu;
		Engine.scenes["story"] = Story;
		Engine.scenes["pilih_level"] = LevelSelect;
		// Level 1 eats with no next part, so the eating game ends on the results board.
		Engine.scenes["makan"] = () => Eating(Board("makan"), 1, null);
		Engine.scenes["sikat"] = () =>
		{
			var results = Board("sikat");
			var part = Make("sikat_part");
			// Serves levels 2 to 4 with one brushing part and three chains: lv2 with one stage of
			// 3 areas, lv3 with stages of 3 and 2 areas, and lv4 with one stage of 4. obj_skt_lv
			// holds each chain's first stage, in that order.
			Brushing(results, part).obj_skt_lv = new[] { Stages(part, results.board, "lv2", 0, 3)[0], Stages(part, results.board, "lv3", 0, 3, 2)[0], Stages(part, results.board, "lv4", 0, 4)[0] };
		};
		Engine.scenes["makan_sikat"] = () =>
		{
			var results = Board("makan_sikat");
			var part = Make("sikat_part");
			// Level 5 chains four stages of 2 areas named lv5_1 to lv5_4, because first is 1. The
			// part is hidden and its first stage is switched on. While the parent is hidden this
			// only sets the stage's flag and wakes nothing, so the stage shows once the part is
			// made active.
			var stages = Brushing(results, part).obj_skt_lv = Stages(part, results.board, "lv5", 1, 2, 2, 2, 2);
			part.SetActive(false);
			stages[0].SetActive(true);
			Eating(results, 5, part);
		};
	}

	/// <summary>
	/// New objects start as roots, so SetParent(null) leaves them at root level. The position is
	/// set after parenting, so it is local to the parent. On a new object SetActive(true) changes
	/// nothing, and SetActive(false) only clears its flag.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
	{
		var obj = new GameObject(name) { tag = tag };
		obj.transform.SetParent(parent?.transform);
		obj.transform.localPosition = new Vector3(x, y);
		obj.SetActive(active);
		return obj;
	}

	/// <summary>
	/// AddComponent sends no message here, so set fills the fields before the component's Awake,
	/// which comes with the next frame or an activation.
	/// </summary>
	static T Add<T>(GameObject obj, Action<T> set = null) where T : Component, new()
	{
		var component = obj.AddComponent<T>();
		set?.Invoke(component);
		return component;
	}

	static GameObject Click(string name, GameObject parent, Action onClick)
	{
		var obj = Make(name, parent);
		Add<Button>(obj).onClick.AddListener(onClick);
		return obj;
	}

	static void Collider(GameObject obj, float radius) => Add<Collider2D>(obj, c => c.radius = radius);

	static T[] Named<T>(params string[] names) where T : UnityEngine.Object, new() => names.Select(n => new T { name = n }).ToArray();

	static void Splash()
	{
		var control = Make("game_control");
		Add<game_control>(control);
		Add<SoundManager>(control, s =>
		{
			s.backgroundMusicClipsArray = Named<AudioClip>("music");
			s.backgroundMusicSource = Add<AudioSource>(control);
			s.SFXSounds = Named<AudioClip>("menu", "click", "page", "sfx3", "sfx4", "story1", "story2", "story3", "lose", "win");
			s.SFXAudioSource = Add<AudioSource>(control);
		}).PlayMusic();
		Add<splash>(Make("splash"), s =>
		{
			// One second of game time, which is 50 frames of 0.02 s, passes before main_menu is
			// loaded.
			s.set_time_to_change = 1;
			s.next_scene = "main_menu";
		});
	}

	static void MainMenu()
	{
		var navigation = Add<Navigation>(Make("navigation"));
		var menu = Add<main_menu>(Make("main_menu"), m =>
		{
			m.target_icon = Add<Image>(Make("icon"));
			m.icon = Named<Sprite>("icon0", "icon1", "icon2");
		});
		Click("play", null, () => { navigation.ButtonSoundPlay(1); menu.play_masagi(); });
		Click("exit", null, () => { navigation.ButtonSoundPlay(1); menu.exit(); });
		Click("belajar", null, () => menu.keBelajar(true));
		var back = Make("kembali");
		Add<Button>(back, b => b.interactable = false);
		Add<kembali_button>(back);
	}

	static void Story()
	{
		var navigation = Add<Navigation>(Make("navigation"), n => n.storyScene = 1);
		var book = Make("story");
		Add<Animator>(book);
		var tween = Add<story>(book);
		var pages = new[] { Make("page1"), Make("page2", active: false), Make("page3", active: false) };
		Add<PlaySoundOnActive>(pages[1], p => { p.nv = navigation; p.numberPlay = 2; });
		for (int i = 0; i < 2; i++)
		{
			// Each iteration deconstructs its own pair, so every listener closes over its own
			// shown and next pages. The button name uses i at once.
			var (shown, next) = (pages[i], pages[i + 1]);
			Click("next" + (i + 1), shown, () =>
			{
				shown.SetActive(false);
				next.SetActive(true);
				navigation.ButtonStory();
				tween.play_tweenanimasi(next.name);
			});
		}
		Click("finish", pages[2], () => SceneManager.LoadScene("pilih_level"));
	}

	static void LevelSelect()
	{
		var control = Add<level_control>(Make("level_control"));
		var prefabs = Make("prefabs", active: false);
		// The star prefabs sit under an inactive parent, so they stay out of Find and
		// FindGameObjectsWithTag, which see only live objects. Only their copies are found.
		control.obj_bintang = new[] { "bintang1", "bintang2", "bintang3" }.Select(n => Make(n, prefabs, tag: "bintang")).ToArray();
		// Island n loads levels[n - 1]: island 1 eats, islands 2 to 4 brush, and island 5 does
		// both.
		var levels = new[] { "makan", "sikat", "sikat", "sikat", "makan_sikat" };
		control.obj_pulau = Enumerable.Range(1, 5).Select(level => Click("pulau" + level, null, () =>
		{
			control.Pilih_Level(level);
			control.Go_Scene(levels[level - 1]);
		})).ToArray();
		control.obj_btn_tropi = Click("tombol_tropi", null, control.doTropi);
		var trophy = control.obj_tropi = Make("tropi", active: false);
		Add<Animator>(trophy);
		Add<tween_anim>(trophy, t => t.duration = 1);
		Add<tropi_control>(trophy, t =>
		{
			t.kurvAwal = AnimationCurve.Linear(0, 0, 1, 1);
			t.kurvPiala1 = AnimationCurve.Linear(0, 0, 1, 1);
			t.kurvPiala2 = AnimationCurve.Linear(0, 0, 1, 1);
			t.kurvPiala3 = AnimationCurve.Linear(0, 0, 1, 1);
		});
		Click("tutup", trophy, control.deTropi);
		Add<kembali_button>(Click("kembali", null, () => control.Go_Scene("main_menu")));
	}

	// The results board that ends a level: its star animation and the Next and Replay buttons.
	static (GameObject board, score_board score) Board(string replay)
	{
		var board = Make("obj_win", active: false);
		var scoring = Make("scoring", board);
		var score = Add<score_board>(scoring, s => s.anim_bintang = Add<Animator>(scoring));
		Click("next", board, () => { score.set_time_scale(1); score.increase_level(); score.next(); });
		// Replay reloads the scene name given to Board, so each level's board replays its own
		// scene.
		Click("replay", board, () => { score.set_time_scale(1); score.load_lv(replay); });
		return (board, score);
	}

	// The eating game; with a next part it hands over to that part instead of the results when enough health is left.
	static void Eating((GameObject board, score_board score) results, int level, GameObject next)
	{
		var part = Make("makan");
		var prefabs = Make("prefabs", part, active: false);
		GameObject Food(string name, string tag)
		{
			var food = Make(name, prefabs, tag: tag);
			Add<mkn_makanan>(food);
			Collider(food, .4f);
			return food;
		}
		var spawner = Make("spawner", part);
		Add<mkn_spawner>(spawner);
		Add<world_to_view>(spawner);
		var character = Make("char", part, tag: "ujung");
		Add<mkn_char>(character);
		Collider(character, 1);
		Add<view_to_world>(character, v => v.pos = new Vector2(.5f, .5f));
		Add<mkn_control>(Make("Control_Makan", part), c =>
		{
			c.level_dipilih = level;
			c.kecepatan_jatuh = new[] { 3f, 3f, 3f, 3f, 3.5f };
			c.intensitas = new[] { 1.5f, 1.5f, 1.5f, 1.5f, 1.2f };
			c.penambahan_kecepatan_now = .1f;
			c.penambahan_intensitas_now = 1.05f;
			c.obj_makanan = new[] { Food("apel", "makanan_baik"), Food("sayur", "makanan_baik"), Food("permen", "makanan_jahat") };
			c.jumlah_makanan = new[] { 3, 2, 2 };
			c.end_time = 6;
			c.kesehatan_awal = 100;
			c.pengurangan_kesehatan = 10;
			c.penambahan_kesehatan = 5;
			c.penambahan_skor = 10;
			c.kenaikan_penambahan_skor = 1;
			c.spawner = spawner.transform;
			c.H_bar = Make("health_bar", part);
			Add<Image>(c.H_bar);
			c.icon_image = Add<Image>(Make("icon", part));
			c.health_text = Add<Text>(Make("health_text", part));
			c.eff = Make("efek", part);
			c.anim_ef = Add<Animator>(c.eff);
			c.obj_win = results.board;
			// With a next part, is_next is set and obj_next is that part. obj_hide_next is the
			// eating part itself.
			c.is_next = next != null;
			c.obj_next = next;
			c.obj_hide_next = part;
		});
	}

	// The brush, the two handles with their tips and end markers, and the bar and texts of the brushing game.
	static skt_control Brushing((GameObject board, score_board score) results, GameObject part)
	{
		// The upper handle starts on its home marker at (7, -2), with its tip one unit above it.
		// The start marker sits at y 1 and the end marker at y -3. With radii of 0.3, the tip
		// overlaps the start marker when the handle is at y 0 and the end marker when the handle
		// is at y -4.
		var brush = Make("sikat", part);
		Add<Animator>(Make("sikat_tubuh", brush));
		Collider(Make("ujung_sikat", brush, tag: "ujung"), .3f);
		var home = Make("asal", part, 7, -2);
		var upper = Make("pegangan_atas", part, 7, -2);
		Add<skt_pegangan>(upper, p => p.asal = home.transform);
		Collider(upper, .5f);
		var tip = Make("ujung_atas", upper, 0, 1, "ujung");
		Add<skt_ujung>(tip);
		Collider(tip, .3f);
		Collider(Make("atas_awal", part, 7, 1), .3f);
		Collider(Make("atas_akhir", part, 7, -3), .3f);
		var lower = Make("pegangan_bawah", part, -7, -2);
		Add<skt_pegangan_b>(lower);
		Collider(lower, .5f);
		Add<skt_ujung_b>(Make("ujung_bawah", lower, 0, 1));
		// bar gets its RectTransform before SetParent, because AddComponent swaps a transform
		// through the root list, which holds the object only while it is a root.
		var bar = new GameObject("bar");
		var barTransform = bar.AddComponent<RectTransform>();
		barTransform.SetParent(part.transform);
		return Add<skt_control>(Make("Control_Sikat", part), c =>
		{
			c.variasi_kuman = Named<Sprite>("kuman0", "kuman1", "kuman2");
			c.trans_bar = barTransform;
			c.image_bar = Add<Image>(bar);
			c.image_icon_gigi = Add<Image>(Make("icon_gigi", part));
			c.teks_kesehatan = Add<Text>(Make("teks_kesehatan", part));
			c.teks_waktu = Add<Text>(Make("teks_waktu", part));
			c.obj_lose = Make("obj_lose", active: false);
			c.scr = results.score;
		});
	}

	// A chain of brushing stages, inactive until opened: each hands over to the next, the last to the results board.
	static GameObject[] Stages(GameObject part, GameObject board, string name, int first, params int[] areas)
	{
		// Stages are built from last to first so that obj_next can point at the next stage, which
		// is already built. The callbacks run inside Add, so they read the current s and i. Names
		// count up from name_first, for example lv3_0 and lv3_1. Areas sit 3 units apart, starting
		// at x -4.5, so three areas land at -4.5, -1.5 and 1.5.
		var stages = new GameObject[areas.Length];
		for (int s = areas.Length - 1; s >= 0; s--)
		{
			var stage = stages[s] = Make(name + "_" + (first + s), part, active: false);
			Add<skt_skt>(stage, k =>
			{
				k.set_wkt_diberikan = 20;
				k.set_wkt_max_display = 30;
				k.ada_lanjutannya = s < areas.Length - 1;
				k.obj_next = k.ada_lanjutannya ? stages[s + 1] : board;
				k.urutan = first + s;
			});
			for (int i = 0; i < areas[s]; i++)
			{
				var area = Make("gigi" + i, stage, -4.5f + 3 * i, 2, "bagian");
				Add<SpriteRenderer>(area);
				Add<SpriteRenderer>(Make("kuman", area));
				Add<skt_bagian_gigi>(area, g =>
				{
					g.max_waktu = 1;
					g.sub_bagian = i;
					g.ukuran_kuman = .5f;
				});
				Collider(area, 1);
			}
		}
		return stages;
	}
}
