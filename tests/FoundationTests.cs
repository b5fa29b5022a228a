/*
 * Builds a ContainerCenterMessage by hand under an empty UI root and drives it with the engine's
 * frame loop. The test checks that a timed message opens at full scale and hides itself after its
 * delay, scaling back to zero and clearing ContainerWidgets.CenterMessageShowing. It also checks
 * that this still happens with the time scale at zero.
 */
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>The game's components run frame by frame.</summary>
public class FoundationTests
{
    [Fact]
    public void CenterMessageHidesItselfAfterItsDelayThroughItsTweenScale()
    {
        // Statics are reset on a new data folder, and the AudioManager prefab is put in the scene
        // before the widget is built.
        Harness.Restart(Harness.NewDataFolder());
        Object.Instantiate(Scenes.Prefab("AudioManager"));
        GameObject root = new GameObject("UI Root");
        GameObject box = Scenes.Obj("CenterMessage", root, false);
        ContainerCenterMessage message = box.AddComponent<ContainerCenterMessage>();
        // The private titleObjects field is set by name to an empty array, so TitleItem.None has
        // no title objects to switch.
        Scenes.Set(message, "titleObjects", new GameObject[0]);
        message.labelContent = Scenes.Label("Content", box);
        message.labelSure = Scenes.Label("Label", Scenes.Obj("Sure", box));
        message.labelCancel = Scenes.Label("Label", Scenes.Obj("Cancel", box));
        message.tweenscale = box.AddComponent<TweenScale>();
        message.tweenscale.from = Vector3.zero;
        message.tweenscale.duration = 0.2f;
        message.eventTrigger = box.AddComponent<UIEventTrigger>();
        message.mcollider = box.AddComponent<BoxCollider>();
        // One step lets the added components run their start before Show is called.
        Engine.Step();

        // The 1f argument is the delay. At 0.5 s the message is still up at full scale, and by 1.5
        // s it has hidden.
        message.Show(TitleItem.None, "hello", null, null, null, null, 1f, false);
        Engine.Run(0.5f);
        Assert.True(box.activeSelf);
        Assert.Equal(Vector3.one, box.transform.localScale);
        Assert.True(ContainerWidgets.CenterMessageShowing);

        Engine.Run(1f);
        Assert.False(box.activeSelf);
        Assert.Equal(Vector3.zero, box.transform.localScale);
        Assert.False(ContainerWidgets.CenterMessageShowing);

        // The delay runs in real time, also while the game is paused at time scale zero.
        Time.timeScale = 0;
        message.Show(TitleItem.None, "paused", null, null, null, null, 1f, false);
        Engine.Run(1.5f);
        Assert.False(ContainerWidgets.CenterMessageShowing);
        Time.timeScale = 1;
    }
}
