/// <summary>
/// A treasure (slotNum: Treasure1..3): matches and powers leave it; it is collected when it reaches
/// the right-hand column.
/// </summary>
public class TreasurePiece : PieceDefinition
{
    public override PieceDefinition chanceToSpawnThis(int x, int y)
    {
        if (RandomType.Instance.pieceType != PieceType.Treasure || !wc.canSpawnTreasure())
            return null;
        RandomType.Instance.pieceType = PieceType.Blue;
        return this;
    }

    public override int skinToUseDuringSpawn(int x, int y)
    {
        for (int i = 0; i < wc.numOfTreasures.Length; i++)
        {
            if (wc.treasures[i] + wc.treasureList[i].Count < wc.numOfTreasures[i])
                return i;
        }
        return 0;
    }

    public override void onPieceCreated(GamePiece gp)
    {
        wc.treasureList[gp.slotNum].Add(gp);
    }
}
