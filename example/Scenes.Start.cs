// The first scene ("start"): the install channel's registration, the network time and the level
// updates, pointed at the server option; the screen's width, the AudioManager, the logo whose end
// goes on to the map, and the loading screen kept across loads.
using UnityEngine;

public static partial class Scenes
{
    static void BuildStart()
    {
        GameObject loading = Root("AsyncLoading");
        AsyncLoading loader = loading.AddComponent<AsyncLoading>();
        GameObject window = Obj("Window", loading, false);
        Set(Set(Set(loader, "window", window), "label", Label("Label", window)), "labelTip", Label("Tip", window));
        ForceToResolution force = Root("ForceToResolution").AddComponent<ForceToResolution>();
        force.maxWidth = 640;
        force.Async = loader;
        Set(Root("SingleTonManger").AddComponent<SingleTonManger>(), "audioManger", Prefab("AudioManager"));
        GameObject logo = Obj("Logo", Root("UI Root"), false);
        logo.AddComponent<UISprite>();
        LogoAnimation anim = logo.AddComponent<LogoAnimation>();
        anim.spriteLogo = Obj("Frames", logo).AddComponent<UISprite>();
        anim.spriteText = Obj("Text", logo).AddComponent<UISprite>();
        anim.spriteText.alpha = 0;
        anim.prefixName = "logo_";
        anim.indexTo = 9;
        anim.defaultInterval = 0.1f;
        anim.specialInterval = new float[0];
        anim.textDelay = 0.2f;
        anim.textInterval = anim.hideInterval = 0.5f;
        anim.logoDelay = 1f;
        Set(Root("SceneManager").AddComponent<SceneManager>(), "logo", logo);
        Root("ChannelManager").AddComponent<ChannelManager>();
        Set(Root("NetTime").AddComponent<NetTime>(), "url", Server + "/time.asp");
        Set(Root("LevelDataDownloader").AddComponent<LevelDataDownloader>(), "downLoadPath", Server + "/levels/");
    }
}
