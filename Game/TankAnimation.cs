/*
 * Moves the player tank along a path of points, plays a short firing recoil on its mesh and swaps
 * the mesh for a destruction effect. AssignPosition flattens the points, and StartMovement and
 * MoveComplete chain one tween per leg before calling GameManager.StartSubLevel.
 */
using UnityEngine;
using DG.Tweening;

public class TankAnimation : MonoBehaviour 
{
	public static TankAnimation instance;

	public Transform TankMeshTransform;
	Vector3 TankDefaultPos;

	Vector3[] posGlobalArray;
	int moveCounter;

	bool isDestroyTankCalled;

	// Use this for initialization
	void Start () 
	{
		if(instance==null)
		{
			instance=this;
		}

		TankDefaultPos=TankMeshTransform.localPosition;
	}

	public void EnableTank()
	{
		Particles_Manager.instance.ClearPlayerTankParticle ();
		isDestroyTankCalled = false;
		TankMeshTransform.gameObject.SetActive (true);
	}

	public void DestroyTankParticle()
	{
		if(isDestroyTankCalled)
		{
			return;
		}
		// The flag lets destruction play once until EnableTank clears it.
		isDestroyTankCalled=true;
		TankMeshTransform.gameObject.SetActive (false);
		Particles_Manager.instance.Play_DestroyTank (TankMeshTransform.position);
	}

	public void TankAnim_Start()
	{
		TankMeshTransform.DOKill ();
		TankMeshTransform.localPosition = TankDefaultPos;
		// Recoils 0.3 back on local z in 0.05 s, then TankAnim_Back returns; resetting first lets
		// rapid calls restart from rest.
		TankMeshTransform.DOLocalMove (TankDefaultPos-new Vector3 (0, 0, 0.3f), 0.05f).SetEase (Ease.Linear).OnComplete(TankAnim_Back);
	}

	public void TankAnim_Back()
	{
		TankMeshTransform.DOLocalMove (TankDefaultPos, 0.05f).SetEase (Ease.Linear);
	}


	//for player movement
	public void AssignPosition(Vector3[] _posGlobalArray)
	{
		posGlobalArray=new Vector3[_posGlobalArray.Length];
		for(int i=0; i<posGlobalArray.Length; i++)
		{
			posGlobalArray[i]=_posGlobalArray[i];
			posGlobalArray[i]=new Vector3 (posGlobalArray[i].x, -1.65f, posGlobalArray[i].z);
		}
		// Needs at least one point, as StartMovement reads index 0; a single point just places the
		// tank, with no tween and no StartSubLevel call.
		if(posGlobalArray.Length==1)
		{
			this.transform.position=posGlobalArray[0];
			this.transform.localEulerAngles=Vector3.zero;
			return;
		}

		moveCounter = 0;
		StartMovement ();
	}

	void StartMovement()
	{
		Ease movementType=Ease.Linear;
		if(moveCounter==0)
		{
			movementType=Ease.InSine;
		}
		else if(moveCounter==posGlobalArray.Length-2)
		{
			movementType=Ease.OutSine;
		}


		// Speed-based tweens at 8 units and 288 degrees per second make leg time scale with
		// distance; the first leg eases in and the leg to index Length - 2 eases out.
		this.transform.DOMove (posGlobalArray [moveCounter], 8f).SetEase (movementType).SetSpeedBased (true).OnComplete (MoveComplete);

		Vector3 direction=posGlobalArray[moveCounter]-this.transform.position;
		Quaternion rot=Quaternion.LookRotation(direction, Vector3.up);
		this.transform.DORotateQuaternion(rot, 288).SetEase(movementType).SetSpeedBased(true);
	}
		

	void MoveComplete()
	{
		moveCounter++;
		// With 3 points the tank moves to point 0, then point 1, then calls StartSubLevel.
		if(moveCounter>=posGlobalArray.Length-1)
		{
			ReachFinalDestination();
		}
		else
		{
			StartMovement ();
		}
	}

	void ReachFinalDestination()
	{
		GameManager.instance.StartSubLevel ();
	}
}
