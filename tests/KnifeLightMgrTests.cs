/*
 * Checks the light manager against the stub Unity: each test builds and starts a scene through
 * Program, drives sliders, the toggle, buttons or the mouse, and reads back labels, colours, trail
 * times and active flags. Settings persist in PlayerPrefs.txt, so fresh starts delete it first.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class KnifeLightMgrTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test starts from first-launch
    /// defaults on a new scene.
    /// </summary>
    KnifeLightMgr mgr = Start(true);

    /// <summary>
    /// With fresh false the saved file is kept, so a second Start reloads whatever the previous
    /// manager stored, as SettingsSurviveRestart relies on.
    /// </summary>
    static KnifeLightMgr Start(bool fresh)
    {
        if (fresh) File.Delete("PlayerPrefs.txt");
        var mgr = Program.MakeScene();
        Program.Send(mgr, "Start");
        return mgr;
    }

    Color Trail => mgr.trailKnifeLight.sharedMaterial.GetColor("_Color");
    bool HeatWave => mgr.trailHeatWave.gameObject.activeSelf;

    [Fact]
    public void StartRestoresFirstLaunchDefaults()
    {
        // 51 is 0.2 times 255, so the label shows the default colour on the 0 to 255 slider scale
        // that sliderRed uses below.
        Assert.Equal("51", mgr.textBlue.text);
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f), Trail);
        Assert.Equal(0.33f, mgr.trailHeatWave.time);
        Assert.True(HeatWave);
    }

    [Fact]
    public void ColourSliderSetsLabelSwatchAndMaterial()
    {
        mgr.sliderRed.value = 200;
        Assert.Equal("200", mgr.textRed.text);
        Assert.Equal(new Color(200 / 255f, 0.2f, 0.2f), Trail);
        Assert.Equal(Trail, mgr.imageColor.color);
    }

    [Fact]
    public void TrailTimeSliderSetsBothTrailsInHundredths()
    {
        mgr.sliderTrailTime.value = 50;
        Assert.Equal("50", mgr.textTrailTime.text);
        Assert.Equal(0.5f, mgr.trailKnifeLight.time);
        Assert.Equal(0.5f, mgr.trailHeatWave.time);
    }

    [Fact]
    public void ToggleHidesAndShowsHeatWave()
    {
        mgr.toggleIsHeatWave.isOn = false;
        Assert.False(HeatWave);
        mgr.toggleIsHeatWave.isOn = true;
        Assert.True(HeatWave);
    }

    [Fact]
    public void MenuButtonTogglesAndCloseButtonHidesPanel()
    {
        mgr.btnMenu.onClick.Invoke();
        Assert.True(mgr.panelMenu.activeSelf);
        mgr.btnMenu.onClick.Invoke();
        Assert.False(mgr.panelMenu.activeSelf);
        mgr.btnMenu.onClick.Invoke();
        mgr.btnClose.onClick.Invoke();
        Assert.False(mgr.panelMenu.activeSelf);
    }

    [Fact]
    public void PointFollowsMouseOverTheSurfaceOnly()
    {
        // x 10 lies on the 800-wide surface; x 5000 misses it, so the point must keep the first
        // pass's position, 0.1 in front of the face at z 10.
        foreach (var x in new[] { 10, 5000 })
        {
            Input.mousePosition = new(x, 20, 0);
            Program.Send(mgr, "Update");
            Assert.Equal(new Vector3(10, 20, 10 - 0.1f), mgr.point.transform.position);
        }
    }

    [Fact]
    public void SettingsSurviveRestart()
    {
        mgr.sliderRed.value = 200;
        mgr.sliderTrailTime.value = 80;
        mgr.toggleIsHeatWave.isOn = false;
        mgr = Start(false);
        Assert.Equal(200 / 255f, Trail.r);
        Assert.Equal(0.8f, mgr.trailHeatWave.time);
        Assert.False(HeatWave);
    }
}
