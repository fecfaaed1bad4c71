/*
 * Works out challenge targets and coin rewards from two saved levels, score and distance, each
 * starting at 1 in PlayerPrefs. Targets grow by a fixed step per level with no upper limit.
 * Rewards also grow per level but are capped at a maximum.
 */
using UnityEngine;

public class ChallengeManager : MonoBehaviour
{
    private const int StartScore = 20;
    private const int IncreaseScore = 10;
    private const int StartScoreCoin = 20;
    private const int IncreaseScoreCoin = 10;
    private const int MaxScoreCoin = 100;
    private const int StartDistance = 20;
    private const int IncreaseDistance = 500;
    private const int StartDistanceCoin = 20;
    private const int IncreaseDistanceCoin = 10;
    private const int MaxDistanceCoin = 100;

    public static int ScoreLevel
    {
        get
        {
            return PlayerPrefs.GetInt("ScoreLevel", 1);
        }
        set
        {
            PlayerPrefs.SetInt("ScoreLevel", value);
        }
    }

    public static int DistanceLevel
    {
        get
        {
            return PlayerPrefs.GetInt("DistanceLevel", 1);
        }
        set
        {
            PlayerPrefs.SetInt("DistanceLevel", value);
        }
    }

    public static int GetScoreLevelValue()
    {
        // The target rises by a fixed step per level: level 1 needs 20, and level 4 needs 20 +
        // 10*3 = 50.
        return StartScore + IncreaseScore * (ScoreLevel - 1);
    }

    public static int GetScoreCoin()
    {
        int coin = StartScoreCoin + IncreaseScoreCoin * (ScoreLevel - 1);
        // The reward rises by 10 per level from 20 and reaches the cap of 100 at level 9; level 12
        // would give 20 + 10*11 = 130, which is cut to 100.
        return coin > MaxScoreCoin ? MaxScoreCoin : coin;
    }

    public static int GetDistanceLevelValue()
    {
        // The distance target rises by 500 per level, so level 3 needs 20 + 500*2 = 1020.
        return StartDistance + IncreaseDistance * (DistanceLevel - 1);
    }

    public static int GetDistanceCoin()
    {
        int coin = StartDistanceCoin + IncreaseDistanceCoin * (DistanceLevel - 1);
        return coin > MaxDistanceCoin ? MaxDistanceCoin : coin;
    }
}
