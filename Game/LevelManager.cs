using UnityEngine;

/// <summary>
/// Builds a level's stages from the stored level number: which preset pattern each stage plays,
/// how many pieces its tower has and how many hits its gem or chest takes.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    public GameObject[] presetsDesignArray;

    public int subLevelCount;
    public int currentPatternNo;

    public int[] HitValuesArray;
    public int[] RewardHitValuesArray;
    public PresetPattern[] SelectedPatterns;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void CreateNewLevel()
    {
        int _level = PlayerPrefs.GetInt("CurrentLevel", 1);

        // Three stages at level 1, one more every five levels, never more than the scene has bases.
        subLevelCount = Mathf.Min(3 + (_level - 1) / 5, BaseManager.instance.BaseArray.Length);
        currentPatternNo = 0;

        ClearPatterns();

        SelectedPatterns = new PresetPattern[subLevelCount];
        HitValuesArray = new int[subLevelCount];
        RewardHitValuesArray = new int[subLevelCount];

        for (int i = 0; i < subLevelCount; i++)
        {
            // A copy, because RingsManager zeroes the pattern's cells as it builds the rings.
            GameObject _pattern = Instantiate(presetsDesignArray[Random.Range(0, presetsDesignArray.Length)]);
            _pattern.transform.parent = transform;
            SelectedPatterns[i] = _pattern.GetComponent<PresetPattern>();

            HitValuesArray[i] = SelectedPatterns[i].HitCounter + (_level - 1) / 2;

            // The last stage's chest takes more hits than a gem.
            RewardHitValuesArray[i] = (i == subLevelCount - 1) ? 6 : 3;
        }
    }

    void ClearPatterns()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Moves on to the next stage; true once the last stage is done, which then stays current.
    /// </summary>
    public bool CheckLevelClear()
    {
        if (currentPatternNo >= subLevelCount - 1)
        {
            return true;
        }

        currentPatternNo++;
        return false;
    }
}
