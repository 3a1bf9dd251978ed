/*
 * Checks the level-atmosphere components by building them on a level, stepping frames and reading
 * back positions, velocities, sprite alphas, sibling order and the fog shader's properties. Most
 * tests create their pieces inside the PlayLevel or Load callback, so the pieces exist when the
 * scene's first frame runs. The shared two-sprite array lets a test confirm that a component
 * picked one of the sprites it was handed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class AtmosphereTests : EngineTest
{
	static Sprite[] sprites = { new Sprite { name = "s0" }, new Sprite { name = "s1" } };

	/// <summary>
	/// Builds the glow prefab with the renderer, body and sprite list that the tests later read
	/// back from spawned glows.
	/// </summary>
	static RectTransform GlowPrefab()
	{
		GameObject glow = Engine.Prefab("Glow");
		glow.AddComponent<SpriteRenderer>();
		glow.AddComponent<Rigidbody2D>();
		glow.AddComponent<Glow>().sprites = sprites;
		return (RectTransform)glow.transform;
	}

	/// <summary>
	/// Counts the glows a level spawns, starting from a fresh engine so no glows from an earlier
	/// level are counted. The glowHax preference is set after Restart and before PlayLevel, so it
	/// is in place when the level loads.
	/// </summary>
	int Glows(int level, bool fog)
	{
		Restart();
		PlayerPrefs.SetInt("glowHax", 1);
		PlayLevel(level, () =>
		{
			Make("Glows").AddComponent<GlowManager>().glow = GlowPrefab();
			if (fog) Make("DarkFog");
		});
		return Object.FindObjectsOfType<Glow>().Length;
	}

	/// <summary>
	/// Gives the fog a 2 by 4 sprite. The fog test's expected scale of 2000 by 500 equals the 4000
	/// by 2000 screen size divided by these sprite sizes.
	/// </summary>
	static DarkFogManager Fog()
	{
		GameObject fog = Make("DarkFog");
		fog.AddComponent<SpriteRenderer>().sprite = new Sprite { bounds = new Bounds { size = new Vector3(2, 4, 1) } };
		return fog.AddComponent<DarkFogManager>();
	}

	[Fact]
	public void GlowsAreScatteredInsideTheCanvasAndGlowHaxAddsMore()
	{
		PlayLevel(1, () => Make("Glows").AddComponent<GlowManager>().glow = GlowPrefab());
		Glow[] glows = Object.FindObjectsOfType<Glow>();
		// Level 1 without the preference spawns three glows, each within ±1800 by ±900 and at z
		// −80.
		Assert.Equal(3, glows.Length);
		Assert.All(glows, g =>
		{
			Vector3 p = g.transform.position;
			Assert.InRange(p.x, -1800, 1800);
			Assert.InRange(p.y, -900, 900);
			Assert.Equal(-80, p.z);
		});

		// The count depends on the level, the preference and whether DarkFog exists: 50 on level
		// 40, 100 on level 41, and 31 on level 41 with fog present.
		Assert.Equal(50, Glows(40, false));
		Assert.Equal(100, Glows(41, false));
		Assert.Equal(31, Glows(41, true));
	}

	[Fact]
	public void AGlowDriftsTurnsBackInwardsPulsesAndLightsTheFog()
	{
		Glow glow = null;
		DarkFogManager fog = null;
		PlayLevel(1, () =>
		{
			fog = Fog();
			// Spawning near the top-right corner, at (1500, 600), lets the test check that the
			// first heading points down and left, toward the middle.
			glow = Object.Instantiate(GlowPrefab(), new Vector3(1500, 600, 0), Quaternion.identity).GetComponent<Glow>();
		});
		Engine.Frame();
		Assert.Contains(glow.GetComponent<SpriteRenderer>().sprite, sprites);
		Vector2 v = glow.GetComponent<Rigidbody2D>().velocity;
		// The speed is 10, and neither component is above zero beyond a 0.001 rounding tolerance.
		Assert.Equal(10, v.magnitude, 3);
		Assert.True(v.x <= 0.001f && v.y <= 0.001f);
		// The glow fills slot 1 of the fog's targets. Its vector (3500, 1600, 100) is its position
		// plus (2000, 1000), the same shift the lamp shows in the fog test.
		Assert.Equal(2, fog.GetComponent<SpriteRenderer>().sharedMaterial.GetInt("_NumTargets"));
		Assert.Equal(new Vector3(3500, 1600, 100), fog.GetComponent<SpriteRenderer>().sharedMaterial.GetVector("_Targets1"));

		// Moving the glow to the opposite corner and running 180 frames (three seconds at 1/60 s)
		// must turn its velocity up and right. The loop also records the alpha over a whole pulse.
		glow.transform.position = new Vector3(-1500, -600, 0);
		float low = 1, high = 0;
		for (int i = 0; i < 180; i++)
		{
			Engine.Frame();
			low = Math.Min(low, glow.GetComponent<SpriteRenderer>().color.a);
			high = Math.Max(high, glow.GetComponent<SpriteRenderer>().color.a);
		}
		v = glow.GetComponent<Rigidbody2D>().velocity;
		Assert.True(v.x >= -0.001f && v.y >= -0.001f);
		// The alpha swings between about 0.5 and 1, checked to one decimal place.
		Assert.Equal(0.5f, low, 1);
		Assert.Equal(1, high, 1);
	}

	[Fact]
	public void TheFogCoversTheCanvasAndHandsItsLightsToTheShader()
	{
		DarkFogManager fog = null;
		PlayLevel(1, () => fog = Fog());
		Material shader = fog.GetComponent<SpriteRenderer>().sharedMaterial;
		Assert.Equal(2000, fog.transform.localScale.x);
		Assert.Equal(500, fog.transform.localScale.y);
		Assert.Equal(4000, shader.GetInt("_ScreenSizeX"));
		Assert.Equal(2000, shader.GetInt("_ScreenSizeY"));
		// Slot 0 already holds an entry before any light source is added.
		Assert.Equal(new Vector3(1500, 700, 5500), shader.GetVector("_Targets0"));

		// The lamp at (10, 20), with luminance raised to 300, lands in slot 1 as (2010, 1020,
		// 300). That is its position plus half the 4000 by 2000 screen, and the later luminance
		// replaces the 100 given when it was added.
		GameObject lamp = Make("lamp", null, 10, 20);
		fog.addLightSource(lamp, 100);
		fog.setSourceLuminance(lamp, 300);
		Engine.Frame();
		Assert.Equal(new Vector3(2010, 1020, 300), shader.GetVector("_Targets1"));
		fog.removeLightSource(lamp);
		// After the lamp is removed, forty sources are added, yet the shader is told of only 32
		// targets.
		for (int i = 0; i < 40; i++) fog.addLightSource(Make("light" + i), 1);
		Engine.Frame();
		Assert.Equal(32, shader.GetInt("_NumTargets"));

		// Standard error is captured around the null add so the logged message can be checked. It
		// is then restored to the real stream so later output still reaches the console.
		var log = new StringWriter();
		Console.SetError(log);
		fog.addLightSource(null, 1);
		Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
		Assert.Contains("Can't add null as a light source!", log.ToString());
	}

	[Fact]
	public void EyesPeepFromTheEdgesAndGoAgain()
	{
		PlayLevel(1, () =>
		{
			GameObject eyes = Engine.Prefab("Eyes");
			eyes.AddComponent<SpriteRenderer>();
			eyes.AddComponent<Eyes>().sprites = sprites;
			Make("EyeManager").AddComponent<EyeManager>().eyes = (RectTransform)eyes.transform;
		});
		// Three one-second frames and one more give the manager time to spawn eyes. The first one
		// found must lie between the ±1805 by ±830 rectangle and the ±1950 by ±990 one, outside
		// the inner rectangle on at least one side.
		Frames(3, 1f);
		Engine.Frame();
		Eyes first = Object.FindObjectsOfType<Eyes>()[0];
		Vector3 p = first.transform.position;
		Assert.True(p.y >= 830 || p.y < -830 || p.x < -1805 || p.x >= 1805);
		Assert.InRange(p.x, -1950, 1950);
		Assert.InRange(p.y, -990, 990);
		Assert.Equal(1, p.z);
		Assert.Contains(first.GetComponent<SpriteRenderer>().sprite, sprites);
		// Six more seconds must destroy it; Assert.False relies on Object's bool conversion being
		// false once the object is destroyed.
		Frames(6, 1f);
		Assert.False(first);
	}

	[Fact]
	public void AFlowerPatchPlantsALayoutOfItsTypeAndAFlowerWiltsWhenTouched()
	{
		GameObject patch = null;
		PlayLevel(1, () =>
		{
			patch = Make("Patch", null, 100, 200);
			patch.AddComponent<SpriteRenderer>();
			FlowerPatch flowers = patch.AddComponent<FlowerPatch>();
			flowers.typeOfFlower = FlowerPatch.flowerType.cool;
			foreach (string name in new[] { "either", "cool", "warm" })
			{
				GameObject flower = Engine.Prefab(name);
				flower.AddComponent<SpriteRenderer>();
				flower.AddComponent<Flower>().flowerType = sprites;
				RectTransform t = (RectTransform)flower.transform;
				if (name == "either") flowers.flower = t; else if (name == "cool") flowers.flowerCool = t; else flowers.flowerWarm = t;
			}
		});
		Engine.Frame();
		Flower[] planted = Object.FindObjectsOfType<Flower>();
		// The layout size is one of 6, 17, 1 or 3, and every planted flower must be a clone of the
		// cool prefab chosen by typeOfFlower. One flower sits on the patch's own position, and the
		// patch itself ends inactive and unrendered.
		Assert.Contains(planted.Length, new[] { 6, 17, 1, 3 });
		Assert.All(planted, f => Assert.Equal("cool(Clone)", f.name));
		Assert.All(planted, f => Assert.Equal(1, f.transform.position.z));
		Assert.Contains(planted, f => f.transform.position.x == 100 && f.transform.position.y == 200);
		Assert.False(patch.activeSelf);
		Assert.False(patch.GetComponent<SpriteRenderer>().enabled);

		// Touching a flower with the egg's collider, then 3.1 seconds of frames, must leave it
		// brown: about 0.17 red, 0.23 green and no blue, checked to one decimal place.
		planted[0].gameObject.SendMessage("OnTriggerEnter2D", Get<Collider2D>("Egg"));
		Frames(31, 0.1f);
		Color brown = planted[0].GetComponent<SpriteRenderer>().color;
		Assert.Equal(1 - 1 / 1.2f, brown.r, 1);
		Assert.Equal(1 - 1 / 1.3f, brown.g, 1);
		Assert.Equal(0, brown.b, 1);
	}

	[Fact]
	public void PulsesSwingBetweenTheirBounds()
	{
		Transperancy sprite = null;
		TransperancyIMAGE image = null;
		starGlow star = null;
		Load("level_1", () =>
		{
			GameObject a = Make("a");
			a.AddComponent<SpriteRenderer>();
			sprite = a.AddComponent<Transperancy>();
			sprite.minimum = 0.2f;
			sprite.maximum = 0.8f;
			GameObject b = Make("b");
			b.AddComponent<Image>();
			image = b.AddComponent<TransperancyIMAGE>();
			image.minimum = 0.4f;
			GameObject c = Make("c");
			c.AddComponent<SpriteRenderer>();
			star = c.AddComponent<starGlow>();
			star.minAlpha = 0.3f;
			star.maxAlpha = 0.9f;
		});
		float[] low = { 1, 1, 1 }, high = { 0, 0, 0 };
		// 600 frames at 1/60 s give ten seconds, and the first 60 frames are skipped so only
		// settled alphas count. The expected bounds are the set minimum and maximum; the image,
		// whose maximum is not set, reaches 1.
		for (int i = 0; i < 600; i++)
		{
			Engine.Frame();
			if (i < 60) continue;
			float[] alpha = { sprite.GetComponent<SpriteRenderer>().color.a, image.GetComponent<Image>().color.a, star.GetComponent<SpriteRenderer>().color.a };
			for (int k = 0; k < 3; k++)
			{
				low[k] = Math.Min(low[k], alpha[k]);
				high[k] = Math.Max(high[k], alpha[k]);
			}
		}
		Assert.Equal(new[] { 0.2f, 0.4f, 0.3f }, low.Select(x => (float)Math.Round(x, 1)));
		Assert.Equal(new[] { 0.8f, 1f, 0.9f }, high.Select(x => (float)Math.Round(x, 1)));
	}

	[Fact]
	public void TheTutorialHandSlidesHidesAndStartsAgain()
	{
		MoveHand hand = null;
		Load("level_1", () =>
		{
			GameObject g = Make("Hand", null, 5, 5);
			g.AddComponent<SpriteRenderer>();
			hand = g.AddComponent<MoveHand>();
			hand.startX = 5;
			hand.startY = 5;
			hand.finishY = 30;
		});
		// Five 0.1 s frames carry the hand from (5, 5) to (32, 35). One more frame hides it, and
		// three after that it shows again at its start.
		Frames(5, 0.1f);
		Assert.Equal(5 + 27, hand.transform.position.x, 3);
		Assert.Equal(5 + 30, hand.transform.position.y, 3);
		Engine.Frame(0.1f);
		Assert.False(hand.GetComponent<SpriteRenderer>().enabled);
		Frames(3, 0.1f);
		Assert.True(hand.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(new Vector3(5, 5, 0), hand.transform.position);
	}

	[Fact]
	public void BramblesAndMenusPutTheirTaggedSiblingsInOrder()
	{
		GameObject bramble = null, wall = null, behind = null, scenery = null, background = null, button = null, menu = null;
		Load("level_1", () =>
		{
			// Canvas children start as wall 0, behind 1, Brambles 2, fillers 3 to 22 and scenery
			// 23. After one frame the tagged ones must sit at 8, 9, 10 and 20.
			Transform canvas = Make("Canvas").transform;
			(wall = Make("wall", canvas)).tag = "ExteriorWall";
			(behind = Make("behind", canvas)).tag = "BehindBramble";
			bramble = Make("Brambles", canvas);
			bramble.AddComponent<Brambles>();
			for (int i = 0; i < 20; i++) Make("filler", canvas);
			(scenery = Make("scenery", canvas)).tag = "Scenery";
			// Under UI, background, button and menu start at 0, 1 and 2, ahead of three fillers.
			// RenderOrder must leave menu at 1, button at 2 and background last, at 5.
			Transform ui = Make("UI").transform;
			(background = Make("background", ui)).tag = "Background";
			(button = Make("button", ui)).tag = "Button";
			(menu = Make("menu", ui)).tag = "Menu";
			for (int i = 0; i < 3; i++) Make("filler", ui);
			ui.gameObject.AddComponent<RenderOrder>();
		});
		Engine.Frame();
		Assert.Equal(new[] { 8, 9, 10, 20 }, new[] { wall, behind, bramble, scenery }.Select(g => g.transform.GetSiblingIndex()));
		Assert.Equal(new[] { 1, 2, 5 }, new[] { menu, button, background }.Select(g => g.transform.GetSiblingIndex()));
	}
}
