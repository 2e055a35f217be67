/*
 * Keeps a pool of small rocks that are attached to bases one at a time, plus one randomly chosen
 * environment rock placed behind the last base. ResetRocks refills the pool, and each
 * PickAndSetRock removes the rock it places, so a rock is used at most once per reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class RockManager : MonoBehaviour {

    public static RockManager instance;

    public List<Transform> RockList = new List<Transform>();

    public Transform[] RockSmallArray;
    public Transform[] EnvironmentRockArray;

	// Use this for initialization
	void Start () {
		
		if(instance == null)
        {
            instance = this;
        }
	}


    public void ResetRocks()
    {
        RockList.Clear();
        for (int i = 0; i < RockSmallArray.Length; i++)
        {
            RockSmallArray[i].parent = transform;
            RockSmallArray[i].gameObject.SetActive(false);

            RockList.Add(RockSmallArray[i]);
        }
    }

    public void SetEnvironmentRocks()
    {
        // Integer Random.Range excludes the upper bound, so any index can be chosen, and only that
        // rock stays active.
        int chosenRock = Random.Range(0, EnvironmentRockArray.Length);

        for (int i = 0; i < EnvironmentRockArray.Length; i++)
        {
            if(i == chosenRock)
            {
                EnvironmentRockArray[i].forward = BaseManager.instance.BaseArray[LevelManager.instance.subLevelCount - 1].transform.forward;
                Vector3 _oldPos = EnvironmentRockArray[i].position;
                // Places the rock 20 units behind the last base along that base's forward
                // direction; the next line restores the rock's own height.
                EnvironmentRockArray[i].position = BaseManager.instance.BaseArray[LevelManager.instance.subLevelCount - 1].transform.position - EnvironmentRockArray[i].forward * 20f;
                EnvironmentRockArray[i].position = new Vector3(EnvironmentRockArray[i].position.x, _oldPos.y, EnvironmentRockArray[i].position.z);
                EnvironmentRockArray[i].gameObject.SetActive(true);
            }
            else
            {
                EnvironmentRockArray[i].gameObject.SetActive(false);
            }
        }
    }

    public void PickAndSetRock(Transform _base)
    {
        // The pool must not be empty, or RockList[0] below throws.
        int chosenRock = Random.Range(0, RockList.Count);

        RockList[chosenRock].parent = _base;
        RockList[chosenRock].localPosition = new Vector3(0, -1.99f, 7.99f);
        RockList[chosenRock].forward = _base.forward;
        RockList[chosenRock].gameObject.SetActive(true);
        RockList.RemoveAt(chosenRock);
    }
}
