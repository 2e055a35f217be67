/*
 * Checks helpers and components that need no loaded scene: colour conversion between RGB and HSV,
 * two shuffles, the ring mesh builder, coin price lookup and the choice of rotation pattern. Each
 * test gets the fresh PlayerPrefs and captured console set up by PlayerTest, and tests that add
 * GameObjects first call Engine.LoadScene with an empty action so the objects have a scene to live
 * in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : PlayerTest
{
    [Fact]
    public void HsvConversionsGoBothWays()
    {
        HsvColor green = HSVUtil.ConvertRgbToHsv(Color.green);
        Assert.Equal(120, green.H, 3);
        Assert.Equal(1, green.S, 3);
        Assert.Equal(1, green.V, 3);
        Assert.Equal(240, HSVUtil.ConvertRgbToHsv(Color.blue).H, 3);
        Assert.Equal(0, HSVUtil.ConvertRgbToHsv(Color.red).H, 3);
        Assert.Equal(0, HSVUtil.ConvertRgbToHsv(new Color(0.5f, 0.5f, 0.5f)).S, 3);

        Assert.Equal(Color.green, HSVUtil.ConvertHsvToRgb(120, 1, 1, 1));
        // Hue 360 must come back as red, so the hue wraps around instead of running past the last
        // sector.
        Assert.Equal(Color.red, HSVUtil.ConvertHsvToRgb(360, 1, 1, 1));
        // With saturation 0 the hue has no effect and every channel equals V, while alpha passes
        // through unchanged.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.3f), HSVUtil.ConvertHsvToRgb(200, 0, 0.5f, 0.3f));

        // A colour off the primaries, sent there and back, must match within two decimals.
        HsvColor teal = HSVUtil.ConvertRgbToHsv(new Color(0.2f, 0.6f, 0.4f));
        Color back = HSVUtil.ConvertHsvToRgb(teal.H, teal.S, teal.V, 1);
        Assert.Equal(0.2f, back.r, 2);
        Assert.Equal(0.6f, back.g, 2);
        Assert.Equal(0.4f, back.b, 2);
    }

    [Fact]
    public void ShufflesKeepTheItemsAndTheUnityOneFollowsTheSeed()
    {
        int[] items = Enumerable.Range(0, 20).ToArray();
        int[] shuffled = (int[])items.Clone();
        ShuffleManager.Shuffle(shuffled);
        // The unseeded shuffle is checked only for keeping the same twenty items.
        Assert.Equal(items, shuffled.OrderBy(i => i));

        int[] first = (int[])items.Clone();
        int[] second = (int[])items.Clone();
        // Seeding Unity's generator with 14 twice must give the same order both times, and that
        // order must differ from the input.
        Random.InitState(14);
        ShuffleManager.ShuffleUnity(first);
        Random.InitState(14);
        ShuffleManager.ShuffleUnity(second);
        Assert.Equal(first, second);
        Assert.NotEqual(items, first);
        Assert.Equal(items, first.OrderBy(i => i));
    }

    [Fact]
    public void RingGeometryCutsItsSliceAway()
    {
        Engine.LoadScene(() => { });
        RingObject ring = new GameObject("Ring").AddComponent<RingObject>();

        // With a third argument of 0 some vertex lies past 300 degrees, so the ring goes all the
        // way round; with 90, every vertex stays at or below 270 degrees and radii stay within
        // 0.01 of 3.9 to 4.3 in the XZ plane.
        ring.baseObjects(3.9f, 4.3f, 0);
        Mesh full = ring.GetComponent<MeshFilter>().sharedMesh;
        int fullCount = full.vertices.Length;
        Assert.Contains(full.vertices, v => Angle(v) > 300);

        ring.baseObjects(3.9f, 4.3f, 90);
        Mesh cut = ring.GetComponent<MeshFilter>().sharedMesh;
        Assert.True(cut.vertices.Length < fullCount);
        Assert.All(cut.vertices, v => Assert.True(Angle(v) <= 270.01f, "vertex in the cut slice at " + Angle(v)));
        Assert.All(cut.vertices, v => Assert.InRange(new Vector2(v.x, v.z).magnitude, 3.89f, 4.31f));
        Assert.All(cut.triangles, t => Assert.InRange(t, 0, cut.vertices.Length - 1));

        // With face normals and a fourth argument, every triangle must keep a non-zero area.
        ring._normalType = RingObject.NormalsType.Face;
        ring.baseObjects(3.9f, 4.3f, 90, 0.5f);
        Mesh faces = ring.GetComponent<MeshFilter>().sharedMesh;
        Vector3[] v = faces.vertices;
        int[] t = faces.triangles;
        for (int i = 0; i < t.Length; i += 3)
        {
            Assert.True(Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]).magnitude > 1e-5f, "flat triangle " + i / 3);
        }
    }

    /// <summary>
    /// Maps Atan2 into 0 to 360 degrees, e.g. -90 becomes 270, while values just below zero such as
    /// -0.005 stay put so a vertex on the +X axis is not read as 360.
    /// </summary>
    static float Angle(Vector3 v)
    {
        float angle = Mathf.Atan2(v.z, v.x) * Mathf.Rad2Deg;
        return angle < -0.01f ? angle + 360 : angle;
    }

    /// <summary>
    /// Strings are indexed from 0, so 0 is the first price and 6 is past the end giving an empty
    /// string; integers are indexed from 1, so 6 is the last price and 0 gives 0.
    /// </summary>
    [Fact]
    public void CoinPricesTakeZeroBasedAndOneBasedIndexes()
    {
        Assert.Equal("10000Coins", Module.getCoinPriceStr(0));
        Assert.Equal("200000Coins", Module.getCoinPriceStr(5));
        Assert.Equal("", Module.getCoinPriceStr(6));
        Assert.Equal(10000, Module.getCoinPriceInt(1));
        Assert.Equal(200000, Module.getCoinPriceInt(6));
        Assert.Equal(0, Module.getCoinPriceInt(0));
    }

    /// <summary>
    /// Tier 4 at level 5 must never use RotateType11, while level 2 may pick any of three patterns,
    /// so those cases run ten times to sample a choice that can change between calls.
    /// </summary>
    [Fact]
    public void RotationPatternFollowsTheTierUnlessTheTutorialDecides()
    {
        Engine.LoadScene(() => { });
        Assert.True(StartRing(1, 4).IsInvoking("RotateType11"));
        Assert.True(StartRing(5, 0).IsInvoking("RotateType11"));
        for (int i = 0; i < 10; i++)
        {
            Assert.False(StartRing(5, 4).IsInvoking("RotateType11"));
            RotateRing_Editor tutorial = StartRing(2, 4);
            Assert.True(tutorial.IsInvoking("RotateType11") || tutorial.IsInvoking("RotateType21") || tutorial.IsInvoking("RotateType22"));
        }
    }

    static RotateRing_Editor StartRing(int level, int tier)
    {
        // The level reaches the ring only through the CurrentLevel preference, so it is written
        // before the component starts rotating.
        PlayerPrefs.SetInt("CurrentLevel", level);
        RotateRing_Editor ring = new GameObject("Ring").AddComponent<RotateRing_Editor>();
        ring.StartRotatation(tier, 100);
        return ring;
    }
}
