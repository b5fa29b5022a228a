// A debug scene ("debug"): the debug panels, kept across loads (TestlH's pay way and payment buttons,
// MyDebug's on-screen log with Close/Min/Max, TestScriptOfTs' unlock levels), then the map under
// them, whose store and channels the buttons use. The `gui` command presses their buttons.
using UnityEngine;
using UnityHost;

public static partial class Scenes
{
    static void BuildDebug()
    {
        GameObject go = Root("Debug");
        go.AddComponent<TestlH>();
        go.AddComponent<MyDebug>();
        go.AddComponent<TestScriptOfTs>();
        Engine.LoadScene("main");
    }
}
