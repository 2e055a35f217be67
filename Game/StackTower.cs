/*
 * Asset describing one tower shape, made from the Stack entry of Unity's Create menu; StackManager
 * reads all four fields when building pieces.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName="NewStack", menuName="Stack")]
public class StackTower : ScriptableObject 
{
	public StackElementType StackType;
	public Vector3[] PositionArray;
	public Vector3[] ScaleArray;
	/// <summary>
	/// Degrees of twist per piece: with 15, piece 4 turns 60, with the sign set by StackManager's
	/// stackAngleDir.
	/// </summary>
	public float AngleY;

	/// <summary>
	/// Unity saves enum fields as integers, so inserting or reordering members changes which shape
	/// existing assets select.
	/// </summary>
	public enum StackElementType
	{
		RoundRing,				//0
		TriangleRing,
		SquareRing,
		PentagonRing,
		HexagonRing,
		SeptagonRing,
		OctagonRing,			//6

		Round,					//7
		Triangle,
		Square,
		Pentagon,
		Hexagon,
		Septagon,
		Octagon,				//13

		Oval,					//14
		Rectangle,				//15

		DiamondRing,			//16
		OvalRing,				//17

		Apple,					//18
		Cloud,					//19
		Gear,					//20
		Heart,					//21
		Plus,					//22
		RoundedPlus,			//23	
		Strawberry,				//24
		Building_1,				//25
		Building_2,				//26
		Building_3,				//27
		Bread,					//28
		Building_4,				//29
		Cutter_1,				//30
		Cutter_2,				//31
		Leaf,					//32
		CurveSquare,			//33
		Cutter3,				//34
		Dollar,					//35
		Fan,					//36
		Building_5,				//37
		Round_Shape_1,			//38
		star,					//39
		LeafSingle,				//40
		Leaf8,					//41
		Fish,					//42
		CenterRound,			//43
	}
}
