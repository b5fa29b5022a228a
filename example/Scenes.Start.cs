// The first scene ("start"). The issues that need it fill it in.
using UnityEngine;

public static partial class Scenes
{
    static void BuildStart()
    {
        Root("UI Root");
    }
}
