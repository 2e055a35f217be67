/*
 * Builds and animates the target tower: a root transform whose children are stacked pieces colored
 * from the current color set. AssignCurrentTower picks a StackTower shape; GenerateStack
 * instantiates the pieces below the rest position and StartEffect raises and spins them, calling
 * StartInput when the rise ends. RemoveLast and Remove_FireBallEffect take pieces from the bottom
 * of stackList and drop the root one gap per piece. Root moves use tween id 1 and spins id 2, so
 * each effect kills only its own kind.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class StackManager : MonoBehaviour 
{
	public static StackManager instance;

	public List<GameObject> stackList = new List<GameObject>();
	public GameObject StackPrefab;
	public Material SourceMat;
	public Vector3 defaultPos;
	private Vector3 newPos;
	public Material[] StackMaterials;
	public int stackSkinsCounter;
	
	public StackTower[] StackTowerArray;
	StackTower CurrentTower;
	int currentTowerNumber;

	/// <summary>
	/// Vertical gap between pieces, and how far the root drops for each removed piece.
	/// </summary>
	float spaceDiffInHeight=0.55f;
	[HideInInspector]public bool isStackOut=false;

	int stackRotateDir=1, stackAngleDir=1;



	//for v15A&B
	public StackTower[] StackTowerArrayV15AB;







	// Use this for initialization
	void Start () 
	{
		if(instance==null)
		{
			instance=this;
		}
		defaultPos=this.transform.localPosition;

		// GameManager.instance must already be set here. Seeding UnityEngine.Random right before
		// ShuffleUnity gives each variant the same tower order on every run.
		if(GameManager.instance.isV15AB)
		{
			StackTowerArray=StackTowerArrayV15AB;
			Random.InitState (0);
		}
		else
		{
			Random.InitState (14);
		}

		ShuffleManager.ShuffleUnity (StackTowerArray);
	}

	/// <summary>
	/// If pieces remain, the old tower first sinks and spins, and the rebuild with _number happens
	/// when that ends.
	/// </summary>
	public void AssignCurrentTower(int _index, int _number)
	{
		CurrentTower=StackTowerArray[_index];
		currentTowerNumber=_number;
		if(stackList.Count>0)
		{
			StartDownEffect();
		}
		else
		{
			GenerateStack(_number);
		}
	}


	void GenerateStack(int _number)
	{
		// Range(0, 2) returns 0 or 1, giving 1 or -1; Range(1, 3) returns 1 or 2, so the twist
		// follows the spin direction half the time.
		stackRotateDir=Random.Range (0, 2)==0? 1: -1;
		if(Random.Range (1, 3)==1)
		{
			stackAngleDir=stackRotateDir;
		}
		else
		{
			stackAngleDir=-stackRotateDir;
		}

		stackList=new List<GameObject> ();
		ClearStack ();
		isStackOut=false;

		// Starts the root below rest: for 10 pieces, y = defaultPos.y - 0.55 * 11 = defaultPos.y -
		// 6.05.
		this.transform.localPosition=new Vector3(defaultPos.x, defaultPos.y-(spaceDiffInHeight*(_number+1)), 
			defaultPos.z);
		newPos=defaultPos;

		//creating unique colors to be applied on stack parts
		int colorCount=ColorManager.instance.CurrentColorObj.StackArray.Length;
		StackMaterials=new Material[colorCount];
		for(int i=0; i<colorCount; i++)
		{
			// Each color gets its own copy of SourceMat, so recoloring leaves the source asset
			// unchanged.
			StackMaterials[i]=new Material(SourceMat);
			StackMaterials[i].color=ColorManager.instance.CurrentColorObj.StackArray[i];
		}
		this.transform.localEulerAngles=Vector3.zero;

		//assigning last stack material to the gem attached to the end of the stack
		BaseManager.instance.AssignParent(this.transform);
		BaseManager.instance.GemList[LevelManager.instance.subLevelCount-1].GetComponent<Gem>().AssignMat(StackMaterials);



		//generating stacks
		int tempColCount=0, tempTransformCount=0, tempScaleCount=0;
		for(int i=0; i<_number; i++)
		{
			GameObject tempObj=Instantiate(StackPrefab);
			tempObj.transform.parent=this.transform;

			//add to list
			stackList.Add(tempObj);

			//confirm overflow count for color
			if(tempColCount>=StackMaterials.Length)
			{
				// Colors, positions and scales cycle independently; with 3 positions, pieces 0 to
				// 5 use entries 0, 1, 2, 0, 1, 2.
				tempColCount=0;
			}

			int elementType=(int)CurrentTower.StackType;
			// The enum value serves as a child index; a prefab with fewer children falls back to
			// child 0, e.g. Hexagon (11) on an 8-child prefab.
			if(elementType>=tempObj.transform.childCount)
			{
				elementType=0;
			}

			//confirm overflow count for transform
			if(tempTransformCount>=CurrentTower.PositionArray.Length)
			{
				tempTransformCount=0;
			}

			//confirm overflow count for scale
			if(tempScaleCount>=CurrentTower.ScaleArray.Length)
			{
				tempScaleCount=0;
			}


			//applying transforms
			if(CurrentTower.PositionArray.Length>0)
			{
				// Only x and z come from the tower data; y is the piece index times the gap, so
				// piece 3 sits at 1.65.
				tempObj.transform.localPosition=new Vector3(CurrentTower.PositionArray[tempTransformCount].x, 
					(spaceDiffInHeight*i), CurrentTower.PositionArray[tempTransformCount].z);
			}
			else
			{
				tempObj.transform.localPosition=new Vector3 (0, spaceDiffInHeight*i, 0);
			}
			if(CurrentTower.ScaleArray.Length>0)
			{
				tempObj.transform.localScale=new Vector3(CurrentTower.ScaleArray[tempScaleCount].x, 
					CurrentTower.ScaleArray[tempScaleCount].y, CurrentTower.ScaleArray[tempScaleCount].z);
			}
			else
			{
				tempObj.transform.localScale=Vector3.one;
			}
			tempTransformCount++;
			tempScaleCount++;



			//applying angle
			tempObj.transform.localEulerAngles=new Vector3 (0f, (CurrentTower.AngleY*i)*stackAngleDir, 0);





			tempObj.GetComponent<StackElement>().SetMatColors(elementType, StackMaterials[tempColCount]);
			tempColCount++;
		}

		StartEffect ();
	}

	public void ClearStack()
	{
		// Destroy takes effect after the current frame's update, so childCount stays fixed and
		// indexing by i reaches every child.
		for(int i=0; i<this.transform.childCount; i++)
		{
			// The stage's gem rides on the tower but is BaseManager's: it clears it with the level.
			if(this.transform.GetChild(i).GetComponent<Gem>())
			{
				continue;
			}
			Destroy(this.transform.GetChild(i).gameObject);
		}
		stackList.Clear ();
	}






	public void RemoveLast()
	{
		if(stackList.Count<=0)
		{
			return;
		}

		// Index 0 is the lowest piece, built first at local y 0.
		GameObject tempObj=stackList[0];
		stackList.Remove(tempObj);
		StackElement previousStackElement=tempObj.GetComponent<StackElement>();
		//remove split particles
		Particles_Manager.instance.Play_RightHit_Particle(previousStackElement.CurrentActiveChild.GetComponent<MeshFilter>().sharedMesh, 
			previousStackElement.myColor,
			tempObj.transform.eulerAngles.y, 
			new Vector3(this.transform.position.x, -1.9f, this.transform.position.z),
			previousStackElement.CurrentActiveChild.transform.localScale);
		//remove the stack
		DOTween.Kill(1, false);
		// The kill just above stops any running id-1 move (a drop or the intro rise) without
		// completing it, so this drop starts from where the root is; newPos accumulates, e.g.
		// three removals put the target 1.65 below rest.
		newPos-=new Vector3(0, spaceDiffInHeight, 0);
		this.transform.localScale = new Vector3 (0.9f, 1f, 0.9f);
		this.transform.DOLocalMove (newPos, 0.12f).SetEase(Ease.InOutSine).SetId(1);
		tempObj.transform.DOScale (Vector3.zero, 0.25f).SetEase(Ease.Linear);
		Destroy (tempObj, 0.3f);
	}

	/// <summary>
	/// Requires _destroyNumber no greater than stackList.Count: there is no empty check here, and
	/// stackList[0] would throw.
	/// </summary>
	public void Remove_FireBallEffect(int _destroyNumber)
	{
		for(int i=0; i<_destroyNumber; i++)
		{
			GameObject tempObj=stackList[0];
			stackList.Remove(tempObj);
			StackElement tempStackElement=tempObj.GetComponent<StackElement>();
			//remove split particles
			Particles_Manager.instance.Play_RightHit_Particle(tempStackElement.CurrentActiveChild.GetComponent<MeshFilter>().sharedMesh, 
				tempStackElement.myColor,
				tempObj.transform.eulerAngles.y, 
				tempStackElement.transform.position+new Vector3(0, 0.1f, 0), 
				tempStackElement.CurrentActiveChild.transform.localScale + new Vector3 (0.35f, 0.35f, 0.35f));
			//remove the stack
			DOTween.Kill(1, false);
			tempObj.transform.DOScale (Vector3.zero, 0.25f).SetEase(Ease.Linear);
			Destroy (tempObj, 0.3f);
		}
		// One tween covers all removed pieces: for 3 the target lowers by 1.65.
		newPos-=new Vector3(0, spaceDiffInHeight*_destroyNumber, 0);
		this.transform.localScale = new Vector3 (0.9f, 1f, 0.9f);
		this.transform.DOLocalMove (newPos, 0.12f).SetEase(Ease.InOutSine).SetId(1);
	}



	public void StartEffect()
	{
		HUD_Manager.instance.StartHitLabelAnim(stackList.Count);

		this.transform.localPosition += new Vector3(0, 0.5f, 0);
		this.transform.DOLocalMove(defaultPos, 2f).SetEase(Ease.InOutQuad).OnComplete(StartInput).SetId(1);
		DOTween.Kill(2, false);
		// FastBeyond360 gives a full turn; the shortest path from 0 to 360 would be no rotation.
		this.transform.DOLocalRotate (new Vector3 (0, 360*stackRotateDir, 0), 2f, RotateMode.FastBeyond360)
			.SetEase(Ease.InOutSine).OnComplete(StartSlowRotate).SetId(2);
	}

	void StartSlowRotate()
	{
		DOTween.Kill(2, false);
		// Resetting to zero lets the endless 0 to 360 loop restart without a visible jump, one
		// turn per 18 s.
		this.transform.localEulerAngles = Vector3.zero;
		this.transform.DOLocalRotate (new Vector3 (0, 360*stackRotateDir, 0), 18f, RotateMode.FastBeyond360)
			.SetEase(Ease.Linear).SetLoops(-1).SetId(2);
	}



	void StartDownEffect()
	{
        // Sinks the old tower one gap more than its remaining pieces, e.g. 4 left goes 2.75 below
        // rest; GenerateStack then rebuilds with currentTowerNumber and clears the old pieces
        // itself.
        this.transform.DOLocalMove(new Vector3(defaultPos.x, defaultPos.y - (spaceDiffInHeight * (stackList.Count + 1)), defaultPos.z), 
			1).SetEase(Ease.OutSine).OnComplete(ClearStack).OnComplete( () =>
            {
                GenerateStack(currentTowerNumber);
            }).SetId(1);
		this.transform.DOLocalRotate (new Vector3 (0, 360*stackRotateDir, 0), 1f, RotateMode.FastBeyond360)
			.SetEase(Ease.Linear).SetId(2);
	}



	public void StopRotation()
	{
		// Kills every tween on the root, moves and spins alike, without firing their completion
		// callbacks.
		this.transform.DOKill ();
		this.transform.localEulerAngles = Vector3.zero;
	}

	public void StartInput()
	{
		isStackOut=true;

		GameManager.instance.StartGameFromMenu();
	}
}
