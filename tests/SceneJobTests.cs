/*
 * Loads sample scenes and drives them through CommandRunner, checking what their components show
 * after simulated time passes. One test feeds a colour to the picker and expects it on the cube's
 * material, its tester component and a UI image; the other samples tweened transforms at
 * one-second steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneJobTests : PlayerTest
{
    [Fact]
    public void PickedColourReachesTheCubeAndTheImage()
    {
        Load("picker");
        // A short wait lets the picker's starting red reach the cube and the image.
        Run("wait 0.1");
        Assert.Equal(Color.red, Get<MeshRenderer>("Cube").material.color);
        Assert.Equal(Color.red, Get<Image>("Image").color);

        // The colour is sent as four comma-separated components, red, green, blue and alpha.
        Run("send Picker CurrentColor 0,1,0,1");
        Assert.Equal(Color.green, Get<MeshRenderer>("Cube").material.color);
        Assert.Equal(Color.green, Get<ColorPickerTester>("Cube").Color);
        Assert.Equal(Color.green, Get<Image>("Image").color);
    }

    [Fact]
    public void TweenSamplesMoveTheirCubesBackAndForth()
    {
        Load("tweens");
        // At 1 s, 2 s and 3 s the cubes and the target must have reached set positions, rotation
        // and scale, with the target back at its first position by 3 s.
        Run("wait 1");
        AssertNear(new Vector3(-4, 2, 0), Find("CubeA").transform.position);
        AssertNear(new Vector3(0, 2, 0), Find("CubeB").transform.position);
        Transform target = Find("Target").transform;
        AssertNear(new Vector3(3, 2, 0), target.position);
        Assert.Equal(135, target.eulerAngles.y, 0);

        Run("wait 1");
        AssertNear(new Vector3(-2, 0, 0), Find("CubeA").transform.position);
        AssertNear(new Vector3(2, 0, 0), Find("CubeB").transform.position);
        AssertNear(new Vector3(4, 2, 0), target.position);
        Assert.Equal(0.2f, target.localScale.y, 2);

        Run("wait 1");
        Assert.Equal(1, target.localScale.y, 1);
        AssertNear(new Vector3(3, 2, 0), target.position);
    }

    /// <summary>
    /// The 0.15 margin leaves room for time being stepped in frames rather than landing exactly on
    /// each second.
    /// </summary>
    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.15f, "expected " + expected + ", was " + actual);
    }
}
