/*
 * Builds and drives the rings for the current pattern as children of this object. GenerateRings
 * clears the old children and, for each ring in the pattern, creates a full flat ring. For each
 * run of set cells in that ring's 36-cell part array it adds an arc piece with colliders, then
 * attaches a RingElement to move the ring. The pause, unpause and lowering calls loop over every
 * child and need a RingElement on each. instance is set in Start, so it is null to callers that
 * run earlier.
 */
using UnityEngine;
using DG.Tweening;

public class RingsManager : MonoBehaviour {

    public static RingsManager instance;

    public GameObject BorderPartPrefab;
    public GameObject ColliderPrefab;
    public Material RingParentMat;

	// Use this for initialization
	void Start () {
		
		if(instance == null)
        {
            instance = this;
        }
	}

    /// <summary>
    /// Only the first child is destroyed.
    /// </summary>
    public void ClearParts()
    {
        Destroy(transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount stays fixed while this loop runs
    /// and every child is reached.
    /// </summary>
    public void ClearRings()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Kills running tweens on the transform before starting a new one. x and y then grow from 0.1
    /// to 1 over 0.5 s with an overshoot, while z stays 1.
    /// </summary>
    public void ScaleUpRing()
    {
        transform.DOKill();
        transform.localScale = new Vector3(.1f, .1f, 1);
        transform.DOScale(new Vector3(1, 1, 1), .5f).SetEase(Ease.OutBack);
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public void GenerateRings()
    {
        ClearRings();
        // In this mode the last sub-level gets no rings, only the clearing above.
        if(GameManager.instance.isV15AB && LevelManager.instance.currentPatternNo == LevelManager.instance.subLevelCount - 1)
        {
            return;
        }

        PresetPattern _pattern = LevelManager.instance.SelectedPatterns[LevelManager.instance.currentPatternNo];

        for (int i = 0; i < _pattern.RingList.Count; i++)
        {
            // Main ring object
            GameObject ringObject = Instantiate(BorderPartPrefab);
            ringObject.transform.parent = transform;
            ringObject.transform.localPosition = new Vector3(0, -.1f, 0);
            ringObject.name = _pattern.name;

            // Scripts
            RingObject ringScript = ringObject.GetComponent<RingObject>();
            // Ring i gets inner radius 3.9 + 0.6i and an outer radius 0.4 larger, leaving 0.2
            // between rings, e.g. ring 2 spans 5.1 to 5.5; slice 0 and height 0 make a full, flat
            // ring.
            ringScript.baseObjects(3.9f + i * .6f, 4.3f + i * .6f, 0, 0);
            ringObject.GetComponent<MeshRenderer>().material = RingParentMat;

            //set gaps
            for (int gapCount = 0; gapCount < _pattern.RingList[i].partArray.Length; gapCount++)
            {
                int sizeCount = 0;
                // A set cell starts a run, which grows both ways around the 36 cells, wrapping
                // between 0 and 35. Each cell found is cleared in the pattern's own array so the
                // outer loop does not build it again, and those zeros stay in the pattern.
                if (_pattern.RingList[i].partArray[gapCount] == 1)
                {
                    _pattern.RingList[i].partArray[gapCount] = 0;
                    sizeCount++;
                    int n1 = gapCount - 1;
                    int n2 = gapCount + 1;
                    if (n1 < 0)
                        n1 = 35;
                    if (n2 > 35)
                        n2 = 0;

                    while(_pattern.RingList[i].partArray[n1] == 1)
                    {
                        _pattern.RingList[i].partArray[n1] = 0;
                        sizeCount++;
                        n1--;
                        if(n1 < 0)
                        {
                            n1 = 35;
                        }
                        // Stops the walk after more than 36 cells, a full circle.
                        if(sizeCount > 36)
                        {
                            break;
                        }
                    }
                    while (_pattern.RingList[i].partArray[n2] == 1)
                    {
                        _pattern.RingList[i].partArray[n2] = 0;
                        sizeCount++;
                        n2++;
                        if (n2 > 35)
                        {
                            n2 = 0;
                        }
                        if (sizeCount > 36)
                        {
                            break;
                        }
                    }

                    float _innerRadius = 3.9f + i * .6f;
                    // Each cell is 10 degrees, so the piece keeps sizeCount * 10 degrees of arc,
                    // e.g. a 3-cell run gives slice 330 and a 30-degree piece.
                    int _size = 360 - sizeCount * 10;
                    GameObject part = Instantiate(BorderPartPrefab);
                    part.transform.parent = ringObject.transform;
                    part.transform.localPosition = Vector3.zero;
                    // Cell-sized steps with a 5 degree offset from the run's first cell, the one after
                    // n1 (a run wrapping from 35 to 0 starts before gapCount), e.g. cell 4 gives -45 degrees.
                    part.transform.localEulerAngles = new Vector3(0, -((n1 + 1) % 36) * 10 - 5, 0);
                    RingObject partScript = part.GetComponent<RingObject>();
                    // The 3-argument overload keeps the prefab's height, unlike the flat ring
                    // built above.
                    partScript.baseObjects(_innerRadius, _innerRadius + .4f, _size);

                    if (GameManager.instance.isV15AB)
                    {
                        // Puts one collider on each cell's centre, at -m * 10 - 5 degrees from the
                        // piece's start and inner radius + 0.2, mid-band. m = -1 and m = sizeCount
                        // add one more just past each end.
                        for (int m = -1; m < sizeCount + 1; m++)
                        {
                            GameObject collider = Instantiate(ColliderPrefab);
                            collider.transform.parent = partScript.transform;
                            collider.transform.localPosition = Vector3.zero;

                            collider.transform.GetChild(0).localPosition = new Vector3(_innerRadius + .2f, .25f, 0);
                            collider.transform.localEulerAngles = new Vector3(0, -m * 10 - 5, 0);

                            // nearmiss part
                            if (m == -1 || m == sizeCount)
                            {
                                // These end colliders are tagged NearMissPart and moved to 0.3
                                // inside the inner radius.
                                collider.tag = "NearMissPart";
                                collider.transform.GetChild(0).tag = "NearMissPart";
                                collider.transform.GetChild(0).localPosition = new Vector3(_innerRadius - .3f, .25f, 0);
                            }
                        }
                    }
                    else
                    {
                        for (int m = 0; m < sizeCount; m++)
                        {
                            GameObject collider = Instantiate(ColliderPrefab);
                            collider.transform.parent = partScript.transform;
                            collider.transform.localPosition = Vector3.zero;

                            collider.transform.GetChild(0).localPosition = new Vector3(_innerRadius + .2f, .25f, 0);
                            collider.transform.localEulerAngles = new Vector3(0, -m * 10 - 5, 0);
                        }
                    }


                    
                }
                

            }

            // Ring rotation and Up Down
            ringObject.AddComponent<RingElement>();
            ringObject.GetComponent<RingElement>().GoUp();
            ringObject.GetComponent<RingElement>().StartRotatation(_pattern.RingList[i].rotationType, _pattern.RingList[i].rotationDuration);
        }

    }

    /// <summary>
    /// Every child must have a RingElement, which GenerateRings adds; otherwise GetComponent
    /// returns null and the call throws.
    /// </summary>
    public void StopRingsRotation()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<RingElement>().PauseRotation();
        }
    }

    public void UnpauseRingsRotation()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<RingElement>().UnpauseRotation();
        }
    }

    public void GoDown()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<RingElement>().GoDown();
        }
    }

}
