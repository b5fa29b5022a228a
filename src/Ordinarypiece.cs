/// <summary>
/// Base of the coloured fish with a goal of their own (bomb fish, bubble fish).
/// </summary>
public class Ordinarypiece : PieceDefinition
{
}
