/*
 * Checks two post-processing parts apart from the game: the material cache in MaterialFactory, and
 * the wheel example that writes a motion amount into its renderer's material. The assembly
 * attribute below turns off xUnit's parallel runs, since the engine's object list and held input
 * are static and tests running at once would disturb each other.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PostFxTests
{
    [Fact]
    public void MaterialFactoryCachesOneNamedMaterialPerShaderUntilDisposed()
    {
        var factory = new MaterialFactory();
        var color = factory.Get("Unlit/Color");

        Assert.Same(color, factory.Get("Unlit/Color"));
        Assert.Equal("PostFX - Color", color.name);
        Assert.Equal("PostFX - Standard", factory.Get("Standard").name);
        // A missing shader throws on every call, so the failure is not cached.
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));

        factory.Dispose();
        Assert.True(color == null);
        Assert.NotSame(color, factory.Get("Unlit/Color"));
    }

    [Fact]
    public void ArrowKeysSpinTheWheelAndSetItsClampedMotionAmount()
    {
        var wheel = new GameObject("Wheel");
        wheel.AddComponent<Rigidbody>();
        var renderer = wheel.AddComponent<Renderer>();
        renderer.material = new Material(Shader.Find("Standard"));
        var controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 1f;
        controller.motionVectorRenderer = renderer;
        int motionAmount = Shader.PropertyToID("_MotionAmount");

        Frames("UpArrow", 10);
        Assert.Equal(0.1f, renderer.material.GetFloat(motionAmount), 4);
        Frames("UpArrow", 30);
        Assert.Equal(0.25f, renderer.material.GetFloat(motionAmount));
        Frames("DownArrow", 60);
        Assert.Equal(-0.2f, renderer.material.GetFloat(motionAmount), 4);
        // Destroys the wheel so it does not stay in the engine's static object list and keep
        // running in later tests.
        UnityEngine.Object.Destroy(wheel);
    }

    static void Frames(string key, int count)
    {
        Input.Hold(new Dictionary<string, float> { [key] = 1f });
        for (int i = 0; i < count; i++)
            Engine.Frame(0.02f);
    }
}
