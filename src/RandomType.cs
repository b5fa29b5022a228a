using UnityEngine;
using System.Collections.Generic;

public class RandomType
{
    public PieceType pieceType;

    public static RandomType Instance;

    private LevelData levelData
    {
        get
        {
            return Auxfun.gm.levelData;
        }
    }

    /// <summary>
    /// 随机生成一个类型 
    /// </summary>
    /// <param name="y"></param>
    /// <param name="skin"></param>
    public void RandomSpecialPiece(int y, List<PieceType> skin)
    {
        float total = 0f;
        for (int i = 0; i < skin.Count; i++)
        {
            total += levelData[skin[i]].ChanceOfRows[y];
        }
        float sum = 0f;
        // When every chance in the row is zero the range is still [0, 1], and no entry matches.
        // When the total is below 1, roll can land past the last bucket. In both cases pieceType
        // keeps its previous value. Example: chances 0.2 and 0.3 give a total of 0.5 but roll in
        // [0, 1], so about half the calls pick nothing.
        float roll = UnityEngine.Random.Range(0, Mathf.Max(total, 1));
        for (int i = 0; i < skin.Count; i++)
        {
            if (levelData[skin[i]].ChanceOfRows[y] == 0)
            {
                continue;
            }
            float leftNum = sum;
            sum += levelData[skin[i]].ChanceOfRows[y];
            if (roll >= leftNum && roll < sum)
            {
                pieceType = skin[i];
                return;
            }
        }
    }

    public bool RandomSpecialPiece(int y, PieceType pieceType)
    {
        if (levelData[pieceType] == null)
        {
            return false;
        }
        float value = UnityEngine.Random.Range(0f, 1f);
        // ChanceOfRows[y] is read here as a plain probability, so 0 never hits and any value of 1
        // or more almost always hits.
        if (value < levelData[pieceType].ChanceOfRows[y])
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 随机产生行列的基础类型
    /// </summary>
    /// <param name="y"></param>
    /// <returns></returns>
    public int RandomNormalPiece(int y, List<PieceType> skin)
    {
        float total = 0f;
        for (int i = 0; i < skin.Count; i++)
        {
            total += levelData[skin[i]].ChanceOfRows[y];
        }

        float sum = 0;
        // Random.Range with floats includes the upper bound, so roll can equal total and miss every
        // bucket.
        float roll = UnityEngine.Random.Range(0, total);
        for (int i = 0; i < skin.Count; i++)
        {
            if (levelData[skin[i]].ChanceOfRows[y] == 0)
            {
                continue;
            }
            float leftNum = sum;
            sum += levelData[skin[i]].ChanceOfRows[y];
            if (roll >= leftNum && roll < sum)
            {
                return i;
            }
        }

        // Uniform fallback, used when no bucket matched (all chances zero, or roll == total).
        return UnityEngine.Random.Range(0, skin.Count);
    }

    /// <summary>
    /// 随机输出数组的下标，输出小于数组长度的下标，数组的每个值是概率下标，数组总值不一定等于1
    /// 比如（0.1，0.1，0.1，0.1，0.1，0.1，0.1），总数等于0.7，加起来有可能没有数组长度大，因为每个数组值都小于1，但数组总值大于1时，只会输出小于数据长度的数字
    /// 
    /// </summary>
    /// <param name="random"></param>
    /// <returns></returns>
    public int RandomIndex(float[] random)
    {
        float total = 0f;
        for (int i = 0; i < random.Length; i++)
        {
            total += random[i];
        }

        float sum = 0;
        // Example: seven weights of 0.1 give a total of 0.7; roll = 0.25 falls in [0.2, 0.3) and
        // returns index 2.
        float roll = UnityEngine.Random.Range(0, total);
        for (int i = 0; i < random.Length; i++)
        {
            if (random[i] == 0)
            {
                continue;
            }
            float leftNum = sum;
            sum += random[i];
            if (roll >= leftNum && roll < sum)
            {
                return i;
            }
        }

        return UnityEngine.Random.Range(0, random.Length);
    }
}
