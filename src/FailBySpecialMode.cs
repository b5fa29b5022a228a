/// <summary>
/// What ended a level other than running out of moves or time.
/// </summary>
public enum FailBySpecialMode
{
    Bomb, Insect, Virus
}
