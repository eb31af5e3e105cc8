/*
 * Builds small scenes of bare GameObjects by hand, without booting the game. They check the debug
 * overlays, the grid and circle deployers, the viewport camera, the object pool and the helper
 * classes. Parent and Layout create a set of named children and read their positions back as a
 * name-sorted string. SetFlags writes a private [Flags] enum field through reflection.
 * Engine.RunFrame(s) advance time one frame at a time, and the frame counts assume 60 frames per
 * second, as the FPS label shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The debug overlays, layout and pooling parts, helpers, and the rules under them.</summary>
public class PartsTests : GameTest
{
    /// <summary>A parent holding children of these names, in this order.</summary>
    static GameObject Parent(params string[] names)
    {
        var parent = new GameObject("Parent");
        // Children are created in argument order, so deployers see them in that order, while
        // Layout sorts them by name.
        foreach (var n in names) Scenes.Obj(n, parent);
        return parent;
    }

    /// <summary>The children's x,y in name order.</summary>
    static string Layout(GameObject parent, bool world = false)
    {
        // Invariant formatting with at most two decimals prints 1.50 as 1.5 and 0 as 0.
        return string.Join(" ", parent.GetChildren().OrderBy(c => c.name).Select(c =>
        {
            var p = world ? c.transform.position : c.transform.localPosition;
            return FormattableString.Invariant($"{p.x:0.##},{p.y:0.##}");
        }));
    }

    /// <summary>Sets a private [Flags] enum field from its bits, as the inspector would.</summary>
    static void SetFlags(object target, string field, int bits)
    {
        // Enum.ToObject turns the raw bits into the field's own enum type, since a plain int
        // cannot be assigned to it.
        Scenes.Set(target, field, Enum.ToObject(target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).FieldType, bits));
    }

    [Fact]
    public void J24_DebugOverlays()
    {
        new GameObject("FPS").AddComponent<FPSUI>();
        Time.timeScale = 0.5f;
        // The label reads 60.00 after 25 frames at time scale 0.5, so the time scale does not slow
        // it.
        Engine.RunFrames(25);
        Assert.Equal(new[] { "FPS : 60.00" }, Engine.GUILabels);

        foreach (bool iPad in new[] { false, true })
        {
            if (iPad) Screen.SetResolution(768, 1024, true);
            var root = new GameObject("AdRegionViewer");
            // The root stays inactive until every field is set, so the viewer applies them when it
            // is activated.
            root.SetActive(false);
            var viewer = root.AddComponent<AdRegionViewer>();
            var samples = new[] { "_topBanner", "_bottomBanner", "_topBigBanner", "_topRectangle", "_bottomRectangle", "_titleIcon", "_helpIcon" }
                .Select(f => { var go = Scenes.Obj(f, root); Scenes.Obj("Image", go, typeof(Image)); Scenes.Set(viewer, f, go); return go; }).ToArray();
            // Banner bits 5 = 1 + 4 select the first and third banners, 2 selects the second
            // rectangle and 1 the first icon, which gives the asserted pattern; on the 768×1024
            // screen every sample is scaled to 0.5.
            SetFlags(viewer, "_bannerType", 5);
            SetFlags(viewer, "_rectangleType", 2);
            SetFlags(viewer, "_iconType", 1);
            Scenes.Set(viewer, "_color", new Color(1f, 0f, 0f));
            root.SetActive(true);
            Assert.Equal(new[] { true, false, true, false, true, true, false }, samples.Select(s => s.activeSelf));
            Assert.All(samples, s => Assert.Equal(Vector3.one * (iPad ? 0.5f : 1f), s.transform.localScale));
            Assert.All(samples, s => Assert.Equal(new Color(1f, 0f, 0f), s.GetComponentInChildren<Image>(true).color));
        }
    }

    [Fact]
    public void J25_LayoutAndPooling()
    {
        var grid = Parent("0", "1", "2", "3");
        grid.AddComponent<GridDeployer>().Deploy();
        // Four children at unit spacing, centred on 0.
        Assert.Equal("-1.5,0 -0.5,0 0.5,0 1.5,0", Layout(grid));

        var circle = Parent("d", "c", "b", "a");
        circle.transform.position = new Vector3(1, 1, 0);
        Scenes.Add<CircleDeployer>(circle, "_radius", 2f).Deploy();
        // With radius 2 around (1,1), the first child d goes left to (−1,1), c goes below, b to
        // the right and a on top.
        Assert.Equal("1,3 3,1 1,-1 -1,1", Layout(circle, true));

        var main = new GameObject("Main Camera", typeof(Camera));
        main.tag = "MainCamera";
        main.transform.position = new Vector3(0, 0, -10);
        var viewport = new GameObject("Viewport", typeof(Camera)).AddComponent<UIViewport>();
        viewport.topLeft = new GameObject("TL").transform;
        viewport.topLeft.position = new Vector3(-1, 2, 0);
        viewport.bottomRight = new GameObject("BR").transform;
        viewport.bottomRight.position = new Vector3(1, -1, 0);
        viewport.fullSize = 10f;
        Engine.RunFrame();
        var cam = viewport.GetComponent<Camera>();
        // 1136 px over fullSize 10 gives 113.6 px per unit. TL (−1,2) and BR (1,−1) around the
        // camera at 0 span 2 by 3 units, so the rect starts 1 unit left of and below the centre of
        // the 640×1136 screen.
        float unit = 1136f / 10f;
        Assert.Equal(new[] { (320 - unit) / 640f, (568 - unit) / 1136f, 2 * unit / 640f, 3 * unit / 1136f }.Select(v => Math.Round(v, 4)),
            new[] { cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height }.Select(v => Math.Round(v, 4)));
        Assert.Equal(3f, cam.orthographicSize, 3);

        Scenes.Register();
        var pool = new GameObject("Pool").AddComponent<RecyclingObjectPool>();
        // The new pool already holds an inactive SampleCube.
        Assert.False(pool.transform.Find("SampleCube").gameObject.activeSelf);
        var first = pool.Get(RecyclingObjectName.SAMPLE_CUBE);
        var second = pool.Get(RecyclingObjectName.SAMPLE_CUBE);
        Assert.NotSame(first, second);
        Assert.True(first.activeSelf && first.GetComponent<RecyclingObject>() != null);
        pool.Release(first);
        pool.Release(second);
        Assert.False(first.activeSelf);
        // Released objects are handed out again in release order without new ones being made: the
        // template plus two objects leaves 3 children.
        Assert.Same(first, pool.Get(RecyclingObjectName.SAMPLE_CUBE));
        Assert.Same(second, pool.Get(RecyclingObjectName.SAMPLE_CUBE));
        Assert.Equal(3, pool.transform.childCount);
    }

    [Fact]
    public void J26_Helpers()
    {
        // GetAim gives the angle in degrees from the first point to the second: straight up is 90
        // and left is 180. GetDirection of the offset (0,3,4) normalises to (0,0.6,0.8).
        Assert.Equal(90f, VectorCalculator.GetAim(new Vector2(1, 1), new Vector2(1, 3)), 3);
        Assert.Equal(180f, VectorCalculator.GetAim(Vector2.zero, new Vector2(-2, 0)), 3);
        Assert.Equal(new Vector3(0, 0.6f, 0.8f).ToString(), VectorCalculator.GetDirection(Vector3.one, new Vector3(1, 4, 5)).ToString());

        // The string has 200 lowercase letters and more than ten distinct ones.
        var random = StringUtility.GenerateRandomString(200);
        Assert.Equal(200, random.Length);
        Assert.All(random, c => Assert.InRange(c, 'a', 'z'));
        Assert.True(random.Distinct().Count() > 10);

        Assert.Equal(5, DictionaryExtensions.GetValueOrDefault(new Dictionary<string, int> { { "a", 5 } }, "a", 1));
        Assert.Equal(1, DictionaryExtensions.GetValueOrDefault(new Dictionary<string, int>(), "a", 1));
        // A null dictionary yields the default, just as a missing key does.
        Assert.Equal(1, DictionaryExtensions.GetValueOrDefault((Dictionary<string, int>)null, "a", 1));

        // HasFlag needs every bit of the flag, a zero flag is always contained, and a flag of
        // another enum type throws.
        Assert.True(EnumExtensions.HasFlag(GameType.Mini | GameType.LevelSelect, GameType.LevelSelect));
        Assert.False(EnumExtensions.HasFlag(GameType.Mini, GameType.ModeSelect | GameType.Mini));
        Assert.True(EnumExtensions.HasFlag(GameType.Mini, (GameType)0));
        Assert.Throws<ArgumentException>(() => EnumExtensions.HasFlag(GameType.Mini, ShareLocation.Title));

        Assert.Null(PhysicsExtentsion.RaycastAndDraw(new Ray(Vector3.zero, new Vector3(0, 0, 1)), 10f, ~0).collider);

        var excel = ScriptableObject.CreateInstance<ExcelData>();
        // A column is read from every row, and a row without that index throws rather than being
        // skipped.
        Assert.Empty(excel.GetColumnDataList(3));
        excel.RowDataList.Add(new ExcelData.RowData { DataList = { "a", "b" } });
        excel.RowDataList.Add(new ExcelData.RowData { DataList = { "c", "d" } });
        Assert.Equal(new[] { "b", "d" }, excel.GetColumnDataList(1));
        excel.RowDataList.Add(new ExcelData.RowData());
        Assert.Throws<ArgumentOutOfRangeException>(() => excel.GetColumnDataList(1));

        var host = new GameObject("Host").AddComponent<RecyclingObject>();
        var log = new List<string>();
        // DelayMethod returns the coroutine unstarted, so 40 frames log nothing. Once it is
        // started, 0.5 s at 60 fps is 30 frames: 29 frames are too few and 31 are enough.
        var routine = host.DelayMethod(0.5f, (a, b) => log.Add(a + b), "x", 1);
        Engine.RunFrames(40);
        Assert.Empty(log);
        host.StartCoroutine(routine);
        Engine.RunFrames(29);
        Assert.Empty(log);
        Engine.RunFrames(2);
        Assert.Equal(new[] { "x1" }, log);
        host.StartCoroutine(host.DelayMethod(0.1f, () => log.Add("paused")));
        // At time scale 0, the 0.1 s delay never elapses in 30 frames.
        Time.timeScale = 0f;
        Engine.RunFrames(30);
        Assert.Single(log);
    }

    // ------------------------------------------------------------------ rules

    [Theory]
    [InlineData(5, 2, GridDeployer.PivotType.Center, GridDeployer.PivotType.Center, "-0.5,-1 0.5,-1 -0.5,0 0.5,0 -0.5,1")]
    [InlineData(5, 2, GridDeployer.PivotType.First, GridDeployer.PivotType.First, "0,0 1,0 0,1 1,1 0,2")]
    [InlineData(2, 3, GridDeployer.PivotType.Center, GridDeployer.PivotType.First, "-0.5,0 0.5,0")]
    public void GridDeployer_LimitAndPivots(int count, int limit, GridDeployer.PivotType previous, GridDeployer.PivotType next, string layout)
    {
        // The column count is min(count, limit). Five items with limit 2 make three rows, and the
        // single last item still sits in the first column. Two items with limit 3 make one centred
        // row of two.
        var grid = Parent(Enumerable.Range(0, count).Select(i => i.ToString()).ToArray());
        var deployer = Scenes.Add<GridDeployer>(grid, "_limit", limit);
        deployer.PreviousPivot = previous;
        deployer.NextPivot = next;
        deployer.Deploy();
        Assert.Equal(layout, Layout(grid));
    }

    [Fact]
    public void ProbabilityCalclator_EdgesAndWeights()
    {
        UnityEngine.Random.InitState(7);
        var draws = Enumerable.Range(0, 4000);
        // draws is enumerated again by each call, so every check makes 4000 fresh draws from the
        // seeded generator.
        Assert.DoesNotContain(draws, _ => ProbabilityCalclator.DetectFromPercent(0));
        Assert.All(draws, _ => Assert.True(ProbabilityCalclator.DetectFromPercent(100)));
        // 12.5 % of 4000 expects 500 and 0.5 % expects 20; the ranges leave room for chance.
        Assert.InRange(draws.Count(_ => ProbabilityCalclator.DetectFromPercent(12.5f)), 400, 600);
        Assert.InRange(draws.Count(_ => ProbabilityCalclator.DetectFromPercent(0.5f)), 5, 40);
        // With weights 0, 1 and 3, 'one' expects 1000 of the 4000 picks, and 'never' is never
        // picked.
        var weights = new Dictionary<string, int> { { "never", 0 }, { "one", 1 }, { "three", 3 } };
        var picks = draws.Select(_ => ProbabilityCalclator.DetermineFromDict(weights)).ToList();
        Assert.DoesNotContain("never", picks);
        Assert.InRange(picks.Count(p => p == "one"), 850, 1150);
        Assert.Equal(4000, picks.Count(p => p == "one" || p == "three"));
    }
}
