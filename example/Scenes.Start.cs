// The first scene ("start"): the install channel's registration, the network time and the level
// updates, pointed at the server option.
using UnityEngine;

public static partial class Scenes
{
    static void BuildStart()
    {
        Root("UI Root");
        Root("AsyncLoading").AddComponent<AsyncLoading>();
        Root("ChannelManager").AddComponent<ChannelManager>();
        Set(Root("NetTime").AddComponent<NetTime>(), "url", Server + "/time.asp");
        Set(Root("LevelDataDownloader").AddComponent<LevelDataDownloader>(), "downLoadPath", Server + "/levels/");
    }
}
