// A debug scene ("webservice"): the web-service test panel, whose OnGUI buttons and fields the
// `gui` and `guitype` commands reach.
public static partial class Scenes
{
    static void BuildWebService()
    {
        Root("Test_webService_match3").AddComponent<Test_webService_match3>();
    }
}
