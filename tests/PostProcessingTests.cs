/*
 * Unit-tests two post-processing pieces outside the game scene. The first is the example wheel
 * controller, which drives a rigidbody and a material property from the arrow keys. The second is
 * the material factory, with its per-shader cache and its disposal.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class PostProcessingTests
{
    [Fact]
    public void The_example_wheel_turns_under_the_arrow_keys_and_clamps_its_motion_amount()
    {
        // There is no Play base here, so the engine is reset directly and no scene is booted.
        Engine.Reset();
        var wheel = new GameObject("Wheel", typeof(Rigidbody), typeof(Renderer), typeof(ExampleWheelController));
        var renderer = wheel.GetComponent<Renderer>();
        renderer.material = new Material(null);
        wheel.GetComponent<ExampleWheelController>().acceleration = 100;
        wheel.GetComponent<ExampleWheelController>().motionVectorRenderer = renderer;
        Input.Hold(KeyCode.UpArrow, true);
        Engine.Run(0.5);
        // After half a second of Up the motion amount sits at 0.25 and the wheel spins negatively;
        // two seconds of Down flip it to -0.25 with a spin of 100, the acceleration set above.
        Assert.Equal(0.25f, renderer.material.GetFloat("_MotionAmount"));
        Assert.True(wheel.GetComponent<Rigidbody>().angularVelocity.x < -7);
        Input.Hold(KeyCode.UpArrow, false);
        Input.Hold(KeyCode.DownArrow, true);
        Engine.Run(2);
        Assert.Equal(-0.25f, renderer.material.GetFloat("_MotionAmount"));
        Assert.Equal(100f, wheel.GetComponent<Rigidbody>().angularVelocity.x, 3);
    }

    [Fact]
    public void The_material_factory_caches_one_material_per_shader_and_destroys_them_on_dispose()
    {
        Shader.Add("Hidden/Post FX/Bloom");
        var factory = new MaterialFactory();
        var bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        // Hidden/Post FX/Bloom yields the material name PostFX - Bloom, flagged so it is not saved
        // with the scene.
        Assert.Equal(("PostFX - Bloom", HideFlags.DontSave), (bloom.name, bloom.hideFlags));
        Assert.Equal("Shader not found (Missing)", Assert.Throws<ArgumentException>(() => factory.Get("Missing")).Message);
        factory.Dispose();
        // A Unity object tests false once destroyed, so this proves Dispose destroyed the cached
        // material, and the next Get builds a new one.
        Assert.False(bloom);
        Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
    }
}
