/*
 * Lays out the active bases for a level as a chain and places one reward object on each.
 * SetAllBase enables as many bases as the sub-level count and marks the last one as the boss. It
 * puts each later base 4.8 units from the previous stack point at an alternating random angle. It
 * spawns a gem on each base, or a chest on the boss base. GemList is filled in base order, and
 * AssignParent relies on that order to find the current pattern's gem.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BaseManager : MonoBehaviour
{
    public static BaseManager instance;
    public Base[] BaseArray;

    public List<GameObject> GemList = new List<GameObject>();

    public GameObject GemPrefab;
    public GameObject ChestPrefab;

    // Start is called before the first frame update
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void SetAllBase()
    {
        ClearAllGems();

        for (int i = 0; i < BaseArray.Length; i++)
        {
            if (i < LevelManager.instance.subLevelCount)
            {
                BaseArray[i].gameObject.SetActive(true);
                RockManager.instance.PickAndSetRock(BaseArray[i].transform);

                if (i == LevelManager.instance.subLevelCount - 1) //It's Boss Level
                {
                    BaseArray[i].BossLevelText.gameObject.SetActive(true);
                }
                else
                {
                    BaseArray[i].BossLevelText.gameObject.SetActive(false);
                }

                if (i > 0)
                {
                    // Even bases turn one way and odd ones the other, by 10 to 39 degrees, so the
                    // chain zigzags. For example, 25 stays 25 at base 2 and becomes -25 at base 3.
                    int _angle = Random.Range(10, 40);
                    _angle = (i % 2 == 0) ? _angle : -_angle;
                    Vector3 _previousPos = BaseArray[i - 1].StackPos.position;
                    // Both heights are forced to -2.5, so the offset and facing direction stay
                    // level.
                    _previousPos.y = -2.5f;
                    Vector3 _newPos = RandomCircle(_previousPos, 4.8f, _angle);
                    _newPos.y = -2.5f;
                    BaseArray[i].transform.position = _newPos;
                    // Each base faces along the step from the previous stack point.
                    BaseArray[i].transform.forward = _newPos - _previousPos;

                }

                GenerateGem(i);
            }
            else
            {
                BaseArray[i].gameObject.SetActive(false);
            }

        }

        RockManager.instance.SetEnvironmentRocks();
    }

    public void SetStaticCollider()
    {
        for (int i = 0; i < BaseArray.Length; i++)
        {
            // Only the current pattern's base keeps its static collider active.
            if (i == LevelManager.instance.currentPatternNo)
            {
                BaseArray[i].StaticCollider.gameObject.SetActive(true);
            }
            else
            {
                BaseArray[i].StaticCollider.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Offsets center on the XZ plane at ang degrees from +Z: at 30 degrees with radius 4.8, x
    /// grows by 2.4 and z by about 4.16.
    /// </summary>
    Vector3 RandomCircle(Vector3 center, float radius, float ang)
    {
        Vector3 pos;
        pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
        pos.y = center.y;
        pos.z = center.z + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
        return pos;
    }

    public void GenerateGem(int _index)
    {
        GameObject _gemBox = null;

        if (_index == LevelManager.instance.subLevelCount - 1) //It's Boss Level
        {
            _gemBox = Instantiate(ChestPrefab);
        }
        else
        {
            _gemBox = Instantiate(GemPrefab);
        }

        _gemBox.transform.parent = transform;
        _gemBox.transform.position = BaseArray[_index].StackPos.position;

        // Each reward object takes its pattern's reward hit value as its hit count.
        _gemBox.GetComponent<Gem>().hitCount = LevelManager.instance.RewardHitValuesArray[_index];

        GemList.Add(_gemBox);
    }

    void ClearAllGems()
    {
        for (int i = 0; i < GemList.Count; i++)
        {
            // Entries already destroyed test false, so they are skipped.
            if (GemList[i])
            {
                Destroy(GemList[i]);
            }
        }

        GemList.Clear();
    }


    public void AssignParent(Transform _parent)
    {
        // This relies on GemList being indexed the same as the patterns, with no gems removed in
        // between. The gem starts from its base again, so a tower rebuilt under it keeps it on top.
        GemList[LevelManager.instance.currentPatternNo].transform.position = BaseArray[LevelManager.instance.currentPatternNo].StackPos.position;
        GemList[LevelManager.instance.currentPatternNo].transform.parent = _parent;
        // After reparenting, the gem is lowered 0.55 units in the new parent's local space before
        // SetAnimPos runs.
        GemList[LevelManager.instance.currentPatternNo].transform.localPosition -= new Vector3(0, 0.55f, 0);
        GemList[LevelManager.instance.currentPatternNo].GetComponent<Gem>().SetAnimPos();
    }
}
