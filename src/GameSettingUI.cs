using UnityEngine;

/// <summary>
/// The settings panel's switches: music and sound (AudioManager keeps them in PlayerPrefs) and the
/// refraction effect (ContainerWidgets keeps it), each label showing its state.
/// </summary>
public class GameSettingUI : MonoBehaviour
{
    /// <summary>
    /// Whether the refraction effect (flowing water, ice masks) is on. On by default, as a first
    /// launch on OpenGL ES 3 or higher turns the effect on without setting it.
    /// </summary>
    public static bool refractOn = true;

    [SerializeField]
    UILabel labelMusic, labelSound, labelRefract;

    void Update()
    {
        labelMusic.text = "音乐：" + OnOff(AudioManager.Instance.MusicVolume > 0);
        labelSound.text = "音效：" + OnOff(AudioManager.Instance.SoundVolume > 0);
        labelRefract.text = "折射特效：" + OnOff(refractOn);
    }

    static string OnOff(bool on)
    {
        return on ? "开" : "关";
    }

    public void ToggleMusic()
    {
        if (AudioManager.Instance.MusicVolume > 0)
            AudioManager.Instance.TurnMusicOff();
        else
            AudioManager.Instance.TurnMusicOn();
    }

    public void ToggleSound()
    {
        if (AudioManager.Instance.SoundVolume > 0)
            AudioManager.Instance.TurnSoundOff();
        else
            AudioManager.Instance.TurnSoundOn();
    }

    /// <summary>
    /// ToggleRefract also turns the mask of the new kind on; it stays on only if a mask was on.
    /// </summary>
    public void ToggleRefract()
    {
        bool masked = ContainerWidgets.Instance.isMaskOn;
        ContainerWidgets.Instance.ToggleRefract(!refractOn);
        if (!masked)
            ContainerWidgets.Instance.ToggleMaskFalse();
    }
}
