/*
 * Drives scene `editor` through host commands and checks three designer tools by reading objects
 * by path with Find and Get. The ring designer builds rings, toggles parts on clicks and saves
 * numbered presets. It also loads a stored preset and clears it. The rotation designer turns
 * loaded rings by per-ring settings and saves those settings. Each test begins with Load("editor")
 * and runs one command script before asserting.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DesignerTests : PlayerTest
{
    [Fact]
    public void RingDesignerTogglesSegmentsAndSavesNumberedPresets()
    {
        // Two rings of 36 parts each. Part 35 of ring 1 is clicked once and part 4 twice, so part
        // 4 ends where it started. Saving twice gives Double_0 and then Double_1, and PlayerPrefs
        // "Number" ends at 2.
        Load("editor");
        Run("type CircleGenerator/RingInput 2", "send CircleGenerator GenerateRings", "wait 0.1",
            "send CircleGenerator/RingParent/1/35/Part ClickOnMe",
            "send CircleGenerator/RingParent/1/4/Part ClickOnMe", "send CircleGenerator/RingParent/1/4/Part ClickOnMe",
            "send CircleGenerator GenerateDesignPresets", "send CircleGenerator GenerateDesignPresets");

        Assert.Equal(2, Find("CircleGenerator/RingParent").transform.childCount);
        Assert.Equal(36, Find("CircleGenerator/RingParent/1").transform.childCount);
        // Double_0 records the first save: ring 1 part 35 set to 1 by its single click, part 4
        // back to 0, and ring 0 left at 0.
        PresetPattern saved = Get<PresetPattern>("Double_0");
        Assert.Equal(2, saved.RingList.Count);
        Assert.Equal(1, saved.RingList[1].partArray[35]);
        Assert.Equal(0, saved.RingList[1].partArray[4]);
        Assert.Equal(0, saved.RingList[0].partArray[35]);
        Assert.NotNull(Find("Double_1"));
        Assert.Equal(2, PlayerPrefs.GetInt("Number", 0));
    }

    [Fact]
    public void RingDesignerLoadsAPresetAndClears()
    {
        Load("editor");
        // Loading preset 3 builds three rings. In it, part 0 of ring 0 is lit and part 5 is dim.
        Run("type CircleGenerator/LoadPatternInput 3", "send CircleGenerator LoadRing", "wait 0.1");

        Assert.Equal(3, Find("CircleGenerator/RingParent").transform.childCount);
        PartElement_Editor lit = Get<PartElement_Editor>("CircleGenerator/RingParent/0/0/Part");
        PartElement_Editor dim = Get<PartElement_Editor>("CircleGenerator/RingParent/0/5/Part");
        // The casts give both arguments type Color, so Assert.Equal compares two Colors.
        Assert.Equal((Color)lit.highLightColor, lit.GetComponent<Image>().color);
        Assert.Equal((Color)dim.dimColor, dim.GetComponent<Image>().color);

        // ClearAll removes every ring and also empties the load input's text.
        Run("send CircleGenerator ClearAll", "wait 0.1");
        Assert.Equal(0, Find("CircleGenerator/RingParent").transform.childCount);
        Assert.Equal("", Get<InputField>("CircleGenerator/LoadPatternInput").text);
    }

    [Fact]
    public void RotationDesignerSpinsTheRingsAndSavesTheirSettings()
    {
        Load("editor");
        // Preset 2 gives two rings and one rotate-input row per ring.
        Run("type CircleRotator/LoadPatternInput 2", "send CircleRotator LoadRing", "wait 0.1");
        Assert.Equal(2, Find("CircleRotator/RingParent").transform.childCount);
        Assert.Equal(2, Find("CircleRotator/RotateInputParent").transform.childCount);

        // The "[1]" path picks the second RotateInput(Clone) row, the one for ring 1; it gets
        // rotation type 3 and duration 100 before a 0.25 s spin.
        Run("type CircleRotator/RotateInputParent/RotateInput(Clone)[1]/RotationTypeInput 3",
            "type CircleRotator/RotateInputParent/RotateInput(Clone)[1]/DurationInput 100",
            "send CircleRotator Rotate", "wait 0.25", "send CircleRotator SaveToPreset");

        float turn = Find("CircleRotator/RingParent/1").transform.localEulerAngles.y;
        // DeltaAngle maps the yaw into -180..180, so a turn either way counts: 350 degrees reads
        // as -10.
        Assert.True(Mathf.Abs(Mathf.DeltaAngle(0, turn)) > 10, "ring 1 turned " + turn);
        PresetPattern saved = Get<PresetPattern>("0");
        Assert.Equal(3, saved.RingList[1].rotationType);
        Assert.Equal(100, saved.RingList[1].rotationDuration);
        Assert.Equal(3, Get<CircleRotatetor_Editor>("CircleRotator").presetsDesignArray[2].GetComponent<PresetPattern>().RingList[1].rotationType);

        Run("send CircleRotator ClearAll", "wait 0.1");
        Assert.Equal(0, Find("CircleRotator/RingParent").transform.childCount);
        Assert.Equal(0, Find("CircleRotator/RotateInputParent").transform.childCount);
    }
}
