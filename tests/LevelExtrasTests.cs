using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// These tests drive a level through Fresh.Do commands. They check the options window, the camera
/// bounds, the tips, the debug overlay and the hidden level markers.
/// </summary>
public class LevelExtrasTests
{
    /// <summary>
    /// Runs the commands and returns where the main camera ends up, so each bound or move can be
    /// checked in one line.
    /// </summary>
    private static Vector3 CameraAfter(params string[] commands)
    {
        Fresh.Do(commands);
        return Camera.main.transform.position;
    }

    [Fact]
    public void OptionsPauseTakeEffectAndAreSaved()
    {
        // Options only pause once a wave has started, so a bug is on the field and can be shown
        // not to move.
        Fresh.Level();
        var paused = Fresh.Do("wait 1", "click WaveCaller(Clone)", "wait 1", "click OptionsButton", "show");
        Assert.Contains("OptionsWindow (0, 0, 0) window open", paused);
        Assert.DoesNotContain("HealthBar(Clone)", paused);
        // Time scale 0 is what freezes the bug, so one more second must leave it where it was.
        Assert.Equal(0, Time.timeScale);
        var bug = GameObject.Find("BugGreen(Clone)").transform.position;
        Fresh.Do("wait 1");
        Assert.Equal(bug, GameObject.Find("BugGreen(Clone)").transform.position);

        var chosen = Fresh.Do("click Fastest", "slide Volume 0.3", "click ShowFps", "show");
        Assert.EndsWith("toggle on", Fresh.Line(chosen, "Fastest"));
        Assert.EndsWith("toggle off", Fresh.Line(chosen, "Fantastic"));
        // "Fastest" is quality level 0; the previous toggle "Fantastic" must turn off, as in a
        // radio group.
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(0.3f, AudioListener.volume);

        var resumed = Fresh.Do("click Close", "wait 2", "show");
        // Closing the window puts time scale back to 1, and health bars show again.
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("HealthBar(Clone)", resumed);
        Assert.Matches("\"FPS :3[23]\"", Fresh.Line(resumed, "Fps"));
        Assert.Equal(0.3f, GameStats.Volume);
        Assert.Contains("Scene MainMenu", Fresh.Do("click OptionsButton", "click MainMenu", "wait 1", "show"));
    }

    [Fact]
    public void OptionsAreReadBackAfterARestart()
    {
        Fresh.Level();
        // Keep the prefs file so that the restarted host reads back the options saved before it.
        var path = PlayerPrefs.FilePath;
        Fresh.Do("click OptionsButton", "click Fast", "slide Volume 0.6", "click ShowFps", "click Close");
        PlayerPrefs.FilePath = path;
        Host.Start();
        var shown = Fresh.Do("click Play", "wait 1", "click Unlocked", "click Accept", "wait 1", "click OptionsButton", "show");
        Assert.EndsWith("toggle on", Fresh.Line(shown, "Fast"));
        Assert.Contains("slider 0.6", Fresh.Line(shown, "Volume"));
        Assert.EndsWith("toggle on", Fresh.Line(shown, "ShowFps"));
        // "Fast" maps to quality level 1, one above "Fastest".
        Assert.Equal(1, GameStats.QualityLevel);
        Assert.Equal(0.6f, AudioListener.volume);
        Fresh.Do("click Close");
        Assert.Equal(0.6f, GameStats.Volume);
    }

    [Fact]
    public void CameraMovesAndZooms()
    {
        Fresh.Level();
        // Dragging right moves the camera towards lower x.
        Assert.True(CameraAfter("drag 200 0").x < 20);
        var height = Camera.main.transform.position.y;
        // Pinching out raises the camera and scrolling lowers it, so each step is measured from
        // the height just before it.
        Assert.True(CameraAfter("pinch 400").y > height);
        height = Camera.main.transform.position.y;
        Assert.True(CameraAfter("scroll 1").y < height);
        var z = Camera.main.transform.position.z;
        // Holding the pointer at this spot for a second moves the camera along z.
        Assert.True(CameraAfter("mouse 1275 360", "wait 1").z > z);
    }

    [Fact]
    public void CameraStaysInsideTheTerrainOnEverySide()
    {
        Fresh.Level();
        // Huge drags hit the clamp, so x and z stay between 5 and 35 whatever the drag length.
        Assert.Equal(5, CameraAfter("drag 9000 0").x);
        Assert.Equal(35, CameraAfter("drag -9000 0").x);
        Assert.Equal(35, CameraAfter("drag 0 -9000").z);
        Assert.Equal(5, CameraAfter("drag 0 9000").z);
    }

    [Fact]
    public void TipsFollowTheFirstSteps()
    {
        Fresh.Level();
        // Each tip appears only after the step before it: spot, tower, turret, wave call.
        Assert.Contains("\"Click a tower spot\"", Fresh.Do("show"));
        Assert.Contains("\"Build a tower\"", Fresh.Do("click TowerSpot", "show"));
        Assert.Contains("\"Build a turret on it\"", Fresh.Do("click BtnWoodTower", "show"));
        Assert.Contains("\"Call the wave\"", Fresh.Do("click Button 1", "show"));
        Assert.DoesNotContain("\"Call the wave\"", Fresh.Do("click WaveCaller(Clone)", "show"));
    }

    [Fact]
    public void TipsIgnoreStepsOutOfOrder()
    {
        Fresh.Level();
        // A turret built by code, not through the menu, must not move the tips on.
        GameObject.Find("TowerSpot").GetComponent<TurretBuilder>().BuildTurret(Assets.Scripts.Enums.TurretTypeEnum.Machinegun);
        Assert.Contains("\"Click a tower spot\"", Fresh.Do("show"));
        // Doing the steps in the wrong order must skip all the build tips.
        Fresh.Do("click TowerSpot", "click WaveCaller(Clone)", "tap 1200 100", "click TowerSpot", "click BtnWoodTower");
        Assert.DoesNotContain("\"Build", Fresh.Do("show"));
    }

    [Fact]
    public void DebugTextShowsTheLastLogAndTheIndicatorThePointer()
    {
        Fresh.Level();
        Debug.Log("hello");
        // The debug text shows the last message with its log type appended.
        Assert.Contains("DebugText (0, 0, 0) \"helloLog\"", Fresh.Do("show"));
        // Blue after a click that lands on a UI button, red after a tap on open ground.
        Assert.Contains("DebugIndicator (0, 0, 0) image blue", Fresh.Do("click OptionsButton", "show"));
        Assert.Contains("DebugIndicator (0, 0, 0) image red", Fresh.Do("click Close", "tap 1200 100", "show"));
    }

    [Fact]
    public void WaypointsAndMarkersHideAndWaterIsHandedEachRender()
    {
        Fresh.Level();
        var shown = Fresh.Do("show");
        // Every waypoint and marker line in the dump has to end in "hidden".
        Assert.All(shown.Split('\n').Where(x => x.StartsWith("WayPoint") || x.StartsWith("Marker")), x => Assert.EndsWith("hidden", x));
        var water = GameObject.Find("Water");
        Assert.Same(GameObject.Find("WaterTile").transform, water.GetComponent<PlanarReflection>().RenderedTile);
        Assert.Same(GameObject.Find("WaterTile").transform, water.GetComponent<WaterBase>().RenderedTile);
    }
}
