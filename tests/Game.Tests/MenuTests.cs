/*
 * Checks the menu scene's decorations and buttons: the rotators, the randomly tinted lights, a
 * material tint, texture scrolling, rotation against a twist gesture, and the buttons that rebuild
 * the scene or quit. The constructor sets the static TwistDegrees to 0 so one test's twist does
 * not leak into the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one scene per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    public MenuTests()
    {
        Lean.LeanTouch.TwistDegrees = 0;
        Host.Start("http://127.0.0.1:9/", "menu");
    }

    [Fact]
    public void RotatorsTurnSixtyDegreesASecondOfFrameTime()
    {
        Host.Step("frames 59");

        // 60 frames of one degree each, one more than the 59 stepped.
        Assert.Equal(60f, Find<RotateForward>().transform.eulerAngles.z, 2);
        Assert.Equal(60f, Find<RotateRight>().transform.eulerAngles.x, 2);
        Quaternion uniform = Quaternion.identity;
        // RotateUniform is compared with 60 compounded one-degree Euler turns, component by
        // component to three decimals.
        for (int i = 0; i < 60; i++) uniform = uniform * Quaternion.Euler(1, 1, 1);
        Quaternion turned = Find<RotateUniform>().transform.rotation;
        Assert.Equal(uniform.x, turned.x, 3);
        Assert.Equal(uniform.y, turned.y, 3);
        Assert.Equal(uniform.z, turned.z, 3);
    }

    [Fact]
    public void LightsAreTintedWithOneChannelFullAtStart()
    {
        // Thirty seeds cover many random tints; each scene load lets the lights choose again after
        // one frame.
        for (int seed = 0; seed < 30; seed++)
        {
            Random.InitState(seed);
            Engine.LoadScene("menu");
            Engine.Frame();
            Light strong = Find<colorjs>().GetComponent<Light>(), soft = Find<colorjs1>().GetComponent<Light>();
            AssertTint(strong.color, 0.1f, 1f);
            Assert.InRange(strong.intensity, 0f, 7f);
            // Intensity is a whole number from 0 to 7.
            Assert.Equal(System.Math.Floor(strong.intensity), strong.intensity);
            AssertTint(soft.color, 0.5f, 0.7f);
        }
    }

    /// <summary>
    /// A tint has at least one channel at exactly 1, and its other channels lie within min..max.
    /// </summary>
    static void AssertTint(Color c, float min, float max)
    {
        float[] channels = { c.r, c.g, c.b };
        Assert.Contains(1f, channels);
        foreach (float other in channels.Where(v => v != 1f)) Assert.InRange(other, min, max);
    }

    [Fact]
    public void ColortimeTintsItsOwnMaterialAndRim()
    {
        Engine.LoadScene("menu");
        Renderer renderer = Find<colortime>().GetComponent<Renderer>();
        Material shared = renderer.sharedMaterial;
        Engine.Frame();

        Material own = renderer.sharedMaterial;
        // After one frame the renderer holds its own material and the shared one is left
        // untouched.
        Assert.NotSame(shared, own);
        Assert.Equal("planet: ", shared.ToString());
        AssertTint(own.color, 0.5f, 0.7f);
        // The rim colour matches the main tint.
        Assert.Equal(own.color, own.GetColor("_RimColor"));
    }

    [Fact]
    public void BlackholeScrollsByVersnellerEachFrame()
    {
        Host.Step("frames 9");

        // 1 plus ten steps of 0.006, one step more than the nine frames stepped.
        Assert.Equal(1f + 10 * 0.006f, Find<Blackhole>().rend.material.GetTextureOffset("_MainTex").y, 4);
    }

    [Fact]
    public void SimpleRotateScaleTurnsAgainstTheTwist()
    {
        Host.Step("Lean.LeanTouch.TwistDegrees 10");
        Host.Step("frames 2");

        // 330 is three turns of −10 degrees against the 10-degree twist, wrapped into 0..360.
        Assert.Equal(330f, Find<SimpleRotateScale>().transform.eulerAngles.z, 2);
    }

    [Fact]
    public void MenuButtonsRebuildTheSceneOrQuit()
    {
        RotateForward first = Find<RotateForward>();
        Host.Step("MainMenu.GotoScene menu");
        RotateForward second = Find<RotateForward>();
        Host.Step("ButtonNextLevel.NextLevelButton 0");

        // Both earlier scenes were destroyed, and the rotator in the fresh scene has turned one
        // degree.
        Assert.False(first);
        Assert.False(second);
        Assert.Equal(1f, Find<RotateForward>().transform.eulerAngles.z, 2);
        Host.Step("click Exit");
        Assert.True(Engine.quit);
    }
}
