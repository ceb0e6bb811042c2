/*
 * Unit tests for the on-screen controls. The first two build bare objects under the stub engine
 * instead of a scene, after Engine.Reset clears objects left by earlier tests. They check a button
 * pad's one-frame press and held flags, and a joystick's normalized, clamped input and pointer id.
 * The last test starts the game and checks the frame-time label after a short run.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ControlsTests
{
    [Fact]
    public void ButtonPadPressLastsOneFrameAndHoldUntilRelease()
    {
        Engine.Reset();
        GameObject pad = new GameObject("ButtonPad");
        // The pad's children are its buttons in order, so B2 becomes child index 1.
        new GameObject("B1").transform.parent = pad.transform;
        new GameObject("B2").transform.parent = pad.transform;
        ButtonPad buttons = pad.AddComponent<ButtonPad>();

        // The press flag lasts only until the next frame step, while the held flag stays set until
        // the pointer-up call.
        buttons.Button2_OnPinterDown();
        Assert.True(buttons.Button2Pressed);
        Engine.Step(0.1f);
        Assert.False(buttons.Button2Pressed);
        Assert.True(buttons.Button2Held);
        buttons.Button2_OnPointerUp();
        Assert.False(buttons.Button2Held);

        buttons.EnableButton(2, false);
        // EnableButton counts from 1: button 2 hides child index 1 and leaves index 0 active.
        Assert.False(pad.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(pad.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void JoystickReadsTheOffsetAndClampsItToLengthOne()
    {
        Engine.Reset();
        GameObject stick = new GameObject("Joystick");
        Joystick joystick = stick.AddComponent<Joystick>();
        Image bg = new GameObject("bg").AddComponent<Image>(), knob = new GameObject("knob").AddComponent<Image>();
        bg.rectTransform.sizeDelta = new Vector2(200, 200);
        bg.rectTransform.position = new Vector2(100, 100);
        // bgImg and knobImg are non-public, so the test sets them by reflection.
        typeof(Joystick).GetField("bgImg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(joystick, bg);
        typeof(Joystick).GetField("knobImg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(joystick, knob);

        // The stub turns screen point (150,100) less the rect position (100,100) into local
        // (50,0). Against the 200-wide background the expected input is (0.5,0), with the knob
        // moved to (40,0).
        joystick.OnPointerDown(new PointerEventData { position = new Vector2(150, 100), pointerId = 3 });
        Assert.Equal(new Vector2(0.5f, 0), joystick.Input);
        Assert.Equal(new Vector2(40, 0), knob.rectTransform.anchoredPosition);
        Assert.Equal(3, joystick.PointerId);

        // Local (0,300) lies far past the background's edge, and the input is clamped to length
        // one, (0,1).
        joystick.OnDrag(new PointerEventData { position = new Vector2(100, 400), pointerId = 3 });
        Assert.Equal(new Vector2(0, 1), joystick.Input);

        // Release resets the input to zero and the pointer id to -1, even though the event carries
        // no position or id.
        joystick.OnPointerUp(new PointerEventData());
        Assert.Equal(Vector2.zero, joystick.Input);
        Assert.Equal(-1, joystick.PointerId);
    }

    [Fact]
    public void FpsDisplayShowsTheSmoothedFrameTime()
    {
        Game.Start();
        Game.Run("click Level1", "wait 0.1");
        Assert.Contains("19.0 ms (53 fps)", Engine.Labels);
    }
}
