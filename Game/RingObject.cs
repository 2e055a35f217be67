/*
 * Builds a ring or partial ring into this object's MeshFilter mesh: an outer wall, an inner wall,
 * and top and bottom faces. The baseObjects overloads set the radii and a side count, then call
 * UpdateMesh_New, which stores the slice and runs GenerateGeometry on the mesh fetched in Awake,
 * so Awake must run before any of these calls. GenerateGeometry fills one set of vertex, normal,
 * UV and index arrays in fixed blocks. The walls come first, then the top and bottom faces, then,
 * when fewer sides than the full count remain, two end caps. It assigns the arrays to the mesh
 * together at the end.
 */
using UnityEngine;

//////// administrate mesh ///////
[RequireComponent(typeof(MeshFilter))]
//////////////////////////////////

public class RingObject : MonoBehaviour
{
	// delegate
	delegate void ThisUpdate();
	ThisUpdate thisUpdate = null;
	
	/// <summary>
	/// Sets where the local origin sits on the ring's height. GenerateGeometry leaves the base at y
	/// = 0 for Botttom and moves every vertex down by half or all of the height for Center and Top.
	/// </summary>
	public enum PivotPosition
	{
		Botttom,
		Center,
		Top
	}

	/// <summary>
	/// Face gives every side its own vertices with one shared normal, so the walls look faceted.
	/// Vertex shares each column of vertices between neighbouring sides and gives it a radial
	/// normal, so the walls look smooth.
	/// </summary>
	public enum NormalsType
	{
		Vertex,
		Face
	}
	
	public bool flatNormals = false;
	/// <summary>
	/// radius0 is used for the inner wall and radius1 for the outer wall; both are clamped to
	/// 0..100 when the mesh is built.
	/// </summary>
	public float	radius0;
	public float 	radius1;
	public float	height;
	/// <summary>
	/// Side count of a full circle; the built mesh keeps only the share left after slice is
	/// removed, and the count is clamped to 3..100.
	/// </summary>
	public int 		sides;
	public int		heightSegments;
	/// <summary>
	/// Degrees cut away from the circle, where 0 gives a closed ring; GenerateGeometry clamps its
	/// own copy to 0..360, but the stored value is not clamped.
	/// </summary>
	public float 	slice;
	
	private float oldSlice;
	private float slice_increaseCounter;
	
	private bool isRotateOnScale = false;
	private Vector3 _oldAngles;
	private Vector3 _newAngles;
	public bool radialMapping = false;

	public PivotPosition _pivotpos;
	public NormalsType _normalType;
	
	private MeshFilter 	meshFilter;
	private Mesh mesh;

	/// <summary>
	/// Reuses whatever mesh the MeshFilter already holds and creates one only when none is
	/// assigned, so later builds overwrite that mesh in place; mesh stays null until Awake has run.
	/// </summary>
	void Awake() {

		// get object mesh // ref.
		meshFilter = GetComponent< MeshFilter >();
		if (meshFilter.sharedMesh == null) meshFilter.sharedMesh = new Mesh();
		mesh = meshFilter.sharedMesh;
	}


	/// <summary>
	/// Derives the side count from the outer radius, e.g. outer 2.0 gives 60 + 20 = 80 sides. From
	/// 4.0 up the count reaches 100 or more and is clamped to 100 when built. height keeps its
	/// current value.
	/// </summary>
	public void baseObjects( float _innerRadius, float _outerradius, float slicefactor )
	{
		// init values
		radius0 = _innerRadius;
		radius1 = _outerradius;
		sides = 60 + (int)(_outerradius * 10);
		
		// update mesh
		UpdateMesh_New( slicefactor );
	}

	/// <summary>
	/// Same as the other overload but also replaces height; a height of 0 gives walls with no area,
	/// leaving only the top and bottom faces visible.
	/// </summary>
	public void baseObjects( float _innerRadius, float _outerradius, float slicefactor, float _height )
	{
		// init values
		radius0 = _innerRadius;
		radius1 = _outerradius;
		sides = 60 + (int)(_outerradius * 10);
		height = _height;
		
		// update mesh
		UpdateMesh_New( slicefactor );
	}

	/// <summary>
	/// Adds _slice to the stored slice instead of replacing it, e.g. a stored 30 plus 15 builds and
	/// stores 45; the sum is stored even past 360, though the mesh uses the clamped value.
	/// </summary>
	public void UpdateMesh( float _slice )
	{
		var tempslice = slice + _slice;
		GenerateGeometry( mesh, radius0, radius1, height, sides, heightSegments, tempslice, radialMapping, _normalType, _pivotpos	);
		slice = tempslice;
	}
	
	/// <summary>
	/// Replaces slice with an absolute angle in degrees and rebuilds from the current fields.
	/// </summary>
	public void UpdateMesh_New( float _slice )
	{
		slice = _slice;
		GenerateGeometry( mesh, radius0, radius1, height, sides, heightSegments, slice, radialMapping, _normalType, _pivotpos );
	}

	/// <summary>
	/// Reads only its parameters, not the fields with the same names. Vertices are laid out as
	/// walls in [0, vertAmount) with the inner wall in the upper half, then the top face, then the
	/// bottom face, then 8 end-cap vertices; indices follow the same block order.
	/// </summary>
	public void GenerateGeometry (Mesh mesh,
								  float radius0, 
	                              float radius1, 
								  float height, 

							      int sides, 
	                              int heightSegments,
	                              
								  float slice,
								  
	                              bool radialMapping,
	                              
								  NormalsType normalsType,
								  PivotPosition pivotPosition
	                              )
	{		
		radius0 = Mathf.Clamp(radius0, 	0.0f, 	100.0f);
		radius1 = Mathf.Clamp(radius1, 	0.0f, 	100.0f);
		height = Mathf.Clamp(height, 	0.0f, 	1000.0f);
		sides = Mathf.Clamp(sides, 	3, 	100);
		heightSegments = Mathf.Clamp(heightSegments, 1, 	100);
		
		slice = Mathf.Clamp(slice, 	0, 	360);
		// From here slice is the removed fraction of a turn, e.g. 90 degrees becomes 0.25.
		slice /= 360;

		//We clear the mesh before modifying it in case it has been used before.
		mesh.Clear();
				
		//Setting heightSegments to minimum it can only be... 1
		heightSegments = Mathf.Clamp(heightSegments, 1, 250);
		sides = Mathf.Clamp(sides, 3, 250);
		// Sides kept after the cut, truncated: sides 100 with slice 0.25 keeps 75 sides spanning
		// 1.5π radians, which is 270 degrees.
		int actualSides = (int)(sides * (1f - slice));
		float actualSlice_Angle = ((1f - slice) * 2f * Mathf.PI);

		// Keeps at least one side so the loops and offsets below still build something when nearly
		// the whole circle is cut.
		if (actualSides == 0) actualSides = 1;

		int vertAmount = 0;
		// Index count for the walls: 6 indices (two triangles) per side per height segment,
		// doubled for outer and inner.
		int triStart = actualSides *  6 * heightSegments * 2;
		// The top and bottom faces each use actualSides + 1 spokes of an inner and an outer
		// vertex, e.g. 75 sides gives 76 * 2 * 2 = 304 vertices.
		int sliceVertStart = (actualSides + 1) * 2 * 2;
		// Index count for the top and bottom faces, 6 per side for each.
		int sliceTriStart = actualSides * 6 * 2;

		int sliceVertCount = 0;
		int sliceTriCount = 0;

		// Only a cut ring has open ends, so only then are 8 vertices and 12 indices reserved for
		// the two end caps.
		if (actualSides < sides) {
			sliceVertCount = 8;
			sliceTriCount = 12;
		}

		//We calculate Vert amount we need.
		if (normalsType == NormalsType.Face)
		{
			// Face mode gives every side its own (heightSegments + 1) * 2 vertices per wall, e.g.
			// 75 sides with 1 segment gives 75 * 4 * 2 = 600.
			vertAmount = actualSides * (4 + (heightSegments - 1) * 2) * 2;
		}
		else //Vertex
		{
			// Vertex mode shares columns between neighbouring sides: actualSides + 1 columns of
			// heightSegments + 1 vertices per wall, e.g. 76 * 2 * 2 = 304.
			vertAmount = (actualSides + 1) * (heightSegments + 1) * 2;
		}

		// Only logs; generation carries on with the oversized arrays.
		if ((vertAmount + sliceVertStart) > 60000)
			Debug.LogError("Too much vertices!");

		//Define Arrays we need for the mesh
		Vector3[] vertices = new Vector3[vertAmount + sliceVertStart + sliceVertCount];
		Vector3[] normales = new Vector3[vertAmount + sliceVertStart + sliceVertCount];
		Vector2[] uvs = new Vector2[vertAmount + sliceVertStart + sliceVertCount];
		int[] tris= new int[triStart + sliceTriStart + sliceTriCount];
		
		
		//Vertices are generated around zero but We add any offseting values if needed.
		Vector3 pivotOffset = Vector3.zero;
		
		//We get the amount of triangles we need that we will use at differents places.
		int triCount = vertAmount/2;
		
		//We get the amount of Triangles we need in the mesh.
		int trisMesh = triStart/2;
		
		//pivots points
		Vector3 pivots = Vector3.zero;
		switch (pivotPosition)
		{
			case PivotPosition.Botttom:
				break;
			case PivotPosition.Center:
				pivots = new Vector3(0, -height / 2f, 0);
				break;
			case PivotPosition.Top:
				pivots = new Vector3(0, -height, 0);
				break;
		}
		
		//We extract generation to a function that depends on the normalsType selected.
		if (normalsType == NormalsType.Face)
		{

			//We declare runnings vars we'll need.
			int currentVert = 0;
			int currentTris = 0;

			// triCount, half of vertAmount, is the offset from each outer-wall vertex to its
			// inner-wall twin. trisMesh, half of triStart, does the same for indices, so each loop
			// step writes both walls.
			float heightSegmentHeight = height / heightSegments;

			// Side i spans i / sides to (i + 1) / sides of a full turn, so it lines up with the
			// sides of the uncut ring.
			for (int i = 0; i < actualSides; i++)
			{
				//We get Angle, Radians and direction of the current Segment.
				float currentAngle = (float)i / sides * Mathf.PI * 2;
				Vector3 dirVertr0_0 = new Vector3(Mathf.Cos(currentAngle), 0, Mathf.Sin(currentAngle)).normalized;
				
				float nextAngle = (float)(i + 1) / sides * Mathf.PI * 2;

				// The last side is stretched or shrunk to end at the cut. E.g. sides 100 with
				// slice 95 keeps (int)73.6 = 73 sides and ends at 265 degrees. Its last side then
				// runs from 259.2 to 265 degrees instead of to 262.8.
				if (i == actualSides - 1)
				{
					nextAngle = actualSlice_Angle;
				}

				Vector3 dirVertr0_1 = new Vector3(Mathf.Cos(nextAngle), 0, Mathf.Sin(nextAngle)).normalized;
				
				
				//We Get the orientation inbetween the 2 last vertices here to see through the edge and make it Look Smooth. 
				//We use that value later on.
				float h = 0f;
				
				///
				//We seperate value here that will be needed for triangles indexing.
				///
				
				int trisIndexOffset = currentVert;	
				
				// Both vertices of a side take the bisector of its two edge directions, which is
				// the normal of that flat side; the inner wall uses its negation.
				Vector3 smoothShading = (dirVertr0_0 + dirVertr0_1).normalized;
				
				
				// Writes heightSegments + 1 rows of 2 vertices per wall, bottom to top, so each
				// side owns (heightSegments + 1) * 2 consecutive slots.
				for (int j = 0; j <= heightSegments; j++)
				{
					//Outer First Triangle
					vertices[currentVert] = 		pivotOffset + dirVertr0_0 * radius1 + new Vector3(0, h, 0) + pivots;
					vertices[currentVert + 1] = 	pivotOffset + dirVertr0_1 * radius1 + new Vector3(0, h, 0) + pivots;
					
					normales[currentVert] = smoothShading;
					normales[currentVert + 1] = smoothShading;
					
					uvs[currentVert] = new Vector2 ((float)i / sides, 			(float)j / heightSegments);
					uvs[currentVert + 1] = new Vector2 ((float)(i + 1) / sides, 	(float)j / heightSegments);
					
					//Inner First Triangle
					vertices[currentVert + triCount] = 		pivotOffset + dirVertr0_0 * radius0 + new Vector3(0, h, 0) + pivots;
					vertices[currentVert + triCount + 1] = 	pivotOffset + dirVertr0_1 * radius0 + new Vector3(0, h, 0) + pivots;
					
					normales[currentVert + triCount] = -smoothShading;
					normales[currentVert + triCount + 1] = -smoothShading;
					
					uvs[currentVert + triCount] = new Vector2 ((float)i / sides, 		(float)j / heightSegments);
					uvs[currentVert + triCount + 1] = new Vector2 ((float)(i + 1) / sides, (float)j / heightSegments);
					
					currentVert += 2;
					
					h += heightSegmentHeight;
				}
				
				// Vertices 0 and 1 of a row and 2 and 3 of the row above form one quad. The inner
				// wall lists the matching quads with reversed winding, so it faces the opposite
				// way.
				for (int j = 0; j < heightSegments; j++)
				{
					tris[currentTris ] = trisIndexOffset;
					tris[currentTris + 1] = trisIndexOffset + 2;
					tris[currentTris + 2] = trisIndexOffset + 1;	
					
					tris[currentTris + 3] = trisIndexOffset + 2;	
					tris[currentTris + 4] = trisIndexOffset + 3;
					tris[currentTris + 5] = trisIndexOffset + 1;
					
					
					tris[currentTris + trisMesh] = trisIndexOffset + triCount + 1;
					tris[currentTris + trisMesh + 1] = trisIndexOffset + triCount + 2;	
					tris[currentTris + trisMesh + 2] = trisIndexOffset + triCount;

					tris[currentTris + trisMesh + 3] = trisIndexOffset + triCount + 1;	
					tris[currentTris + trisMesh + 4] = trisIndexOffset + triCount + 3;
					tris[currentTris + trisMesh + 5] = trisIndexOffset + triCount + 2;

					
					currentTris += 6;
					trisIndexOffset += 2;
				}
			}
		}
		else //NormalsType == NormalsType.Vertex
		{
			//We declare runnings vars we'll need.
			int currentVert = 0;
			int currentTris = 0;
			int trisIndexOffset = 0;
			
			float heightSegmentHeight = height / heightSegments;
			
			// Unlike Face mode, columns are spread evenly over the cut angle. The extra column at
			// i == actualSides closes the arc, and each column holds heightSegments + 1 vertices
			// from bottom to top.
			for (int i = 0; i <= actualSides; i++)
			{
				float currentAngle = i * actualSlice_Angle / actualSides;

				if (i == actualSides)
				{
					currentAngle = actualSlice_Angle;
				}
				
				Vector3 dirVertr0_0 = new Vector3(Mathf.Cos(currentAngle), 0, Mathf.Sin(currentAngle)).normalized;
					
				float h = 0f;
				for (int j = 0; j <= heightSegments; j++)
				{	
					//Outer Vertex
					vertices[currentVert] = pivotOffset + dirVertr0_0 * radius1 + new Vector3(0, h, 0) + pivots;
					normales[currentVert] = dirVertr0_0;
					// u counts columns against the full side count, so it stays below 1 on a cut
					// ring. v runs from 0 to 0.333 on the outer wall and from 1 down to 0.667 on
					// the inner wall.
					uvs[currentVert] = new Vector2((float)i / sides,  
															(float)j / heightSegments * 0.333f);
					
					//Inner Vertex
					vertices[currentVert + triCount] = 	pivotOffset + dirVertr0_0 * radius0 + new Vector3(0, h, 0) + pivots;
					normales[currentVert + triCount] = -dirVertr0_0;
					uvs[currentVert + triCount] = new Vector2((float)i / sides, 
															1f - (float)j / heightSegments * 0.333f);
					currentVert++;
					
					h += heightSegmentHeight;
				}
			}
			
			for (int i = 0; i < actualSides; i++)
			{
				// Column i starts at i * (heightSegments + 1), so this is the first vertex of the
				// next column; with 2 segments, column 0 uses vertices 0..2 and column 1 starts at
				// 3.
				int nextRingStart = (i + 1) * (heightSegments + 1);
				
				for (int j = 0; j < heightSegments; j++)
				{
					tris[currentTris ] = trisIndexOffset;
					tris[currentTris + 1] = trisIndexOffset + 1;
					tris[currentTris + 2] = nextRingStart;
					
					tris[currentTris + 3] = nextRingStart;	
					tris[currentTris + 4] = trisIndexOffset + 1;
					tris[currentTris + 5] = nextRingStart + 1;

					tris[currentTris + trisMesh] = nextRingStart + triCount;
					tris[currentTris + trisMesh + 1] = trisIndexOffset + triCount + 1;	
					tris[currentTris + trisMesh + 2] = trisIndexOffset + triCount;

					tris[currentTris + trisMesh + 3] = nextRingStart + triCount + 1;	
					tris[currentTris + trisMesh + 4] = trisIndexOffset + triCount + 1;
					tris[currentTris + trisMesh + 5] = nextRingStart + triCount;

					currentTris += 6;
					trisIndexOffset++;
					nextRingStart++;
				}
				
				// Skips the column's top vertex, which starts no quad, so trisIndexOffset lands on
				// the first vertex of the next column.
				trisIndexOffset++;
			}
		}

		int currentSliceStartVert = vertAmount;
		int currentSliceStartTri = triStart;

		int currentTrisIndexOffset = currentSliceStartVert;	
		int sliceTriCountVar = sliceVertStart / 2;
		// The faces reuse the walls' offset scheme: bottom-face vertices sit sliceTriCountVar
		// slots after the top face, and bottom-face indices sit half of sliceTriStart after the
		// top-face ones.
		trisMesh = sliceTriStart / 2;

		//We start Generating the Side here, we put that in a separate place to avoid computing it several times when we
		//want to generate both sides.
		float radiusRateEffect = 0.5f * (radius0/radius1);

		// Writes actualSides + 1 evenly spread spokes, each an inner and an outer vertex: first
		// the top face at y = height, and sliceTriCountVar slots later the bottom face at y = 0.
		for (int s = 0; s <= actualSides; s++)
		{

			float sliceAngle = s * actualSlice_Angle / actualSides;
				
			if (s == actualSides)
			{
				sliceAngle = actualSlice_Angle;
			}
				
			Vector3 sliceNormal = new Vector3(Mathf.Cos(sliceAngle), 0, Mathf.Sin(sliceAngle)).normalized;
				
			//First Border
			vertices[currentSliceStartVert] = pivotOffset + sliceNormal * radius0 + new Vector3(0, height, 0) + pivots;
			normales[currentSliceStartVert] = new Vector3(0, 1, 0);

			vertices[currentSliceStartVert + 1] = pivotOffset + sliceNormal * radius1 + new Vector3(0, height, 0) + pivots;
			normales[currentSliceStartVert + 1] = new Vector3(0, 1, 0);

			//UV mapping for smaller radius

			Vector2 uvMapOffStart0 = new Vector2((sliceNormal.x * 0.5f) ,  (sliceNormal.z * 0.5f));
			// Planar mapping treats each face as a disk centred on (0.5, 0.5). The outer edge
			// reaches 0.5 from the centre and the inner edge 0.5 * radius0 / radius1, e.g. radii
			// 3.9 and 4.3 put it at about 0.45.
			Vector2 uvMapOffStart1 = new Vector2((sliceNormal.x * radiusRateEffect) , (sliceNormal.z * radiusRateEffect));
				
			Vector2 uvMapOffset = new Vector2 (0.5f, 0.5f);
				
			float u = (float)s / sides;

			// Radial mapping instead lays u along the arc; the top face spans v 0.333 to 0.666 and
			// the bottom face spans 0 to 1.
			if (radialMapping == true)
			{
				uvs[currentSliceStartVert] = new Vector2(u, 0.666f);
				uvs[currentSliceStartVert + 1] = new Vector2(u, 0.333f);
			}
			else
			{
				uvs[currentSliceStartVert] = (uvMapOffset + uvMapOffStart1);
				uvs[currentSliceStartVert + 1] = (uvMapOffset + uvMapOffStart0);
			}
				
				
			//Second Border
			vertices[currentSliceStartVert + sliceTriCountVar] = pivotOffset + sliceNormal * radius0 + pivots;
			normales[currentSliceStartVert + sliceTriCountVar] = new Vector3(0, -1, 0);
			vertices[currentSliceStartVert + sliceTriCountVar + 1] = pivotOffset + sliceNormal * radius1 + pivots;
			normales[currentSliceStartVert + sliceTriCountVar + 1] = new Vector3(0, -1, 0);
				
			if (radialMapping == true)
			{
				uvs[currentSliceStartVert + sliceTriCountVar] = new Vector2(u, 1);
				uvs[currentSliceStartVert + sliceTriCountVar + 1] = new Vector2(u, 0);
			}
			else
			{
				uvs[currentSliceStartVert + sliceTriCountVar] = (uvMapOffset + uvMapOffStart1);
				uvs[currentSliceStartVert + sliceTriCountVar + 1] = (uvMapOffset + uvMapOffStart0);				
			}
			currentSliceStartVert += 2;
		}
			
		// Each spoke pair and the next form a quad; the bottom face lists its indices in reverse
		// order so it faces the opposite way from the top.
		for (int s = 0; s < actualSides; s++)
		{
			int nextSliceStart = vertAmount + (s + 1) * 2;
			int nextSliceStart2 = vertAmount + sliceTriCountVar + (s + 1) * 2;
				
			tris[currentSliceStartTri ] = nextSliceStart;
			tris[currentSliceStartTri + 1] = currentTrisIndexOffset + 1;
			tris[currentSliceStartTri + 2] = currentTrisIndexOffset;
				
			tris[currentSliceStartTri + 3] = nextSliceStart + 1;	
			tris[currentSliceStartTri + 4] = currentTrisIndexOffset + 1;
			tris[currentSliceStartTri + 5] = nextSliceStart;

			tris[currentSliceStartTri + trisMesh] = currentTrisIndexOffset + sliceTriCountVar;
			tris[currentSliceStartTri + trisMesh + 1] = currentTrisIndexOffset + sliceTriCountVar + 1;
			tris[currentSliceStartTri + trisMesh + 2] = nextSliceStart2;
				
			tris[currentSliceStartTri + trisMesh + 3] = nextSliceStart2;	
			tris[currentSliceStartTri + trisMesh + 4] = currentTrisIndexOffset + sliceTriCountVar + 1;
			tris[currentSliceStartTri + trisMesh + 5] = nextSliceStart2 + 1;
				
			currentSliceStartTri += 6;
			currentTrisIndexOffset += 2;
		}

		//We Start Generating the Terms here to cap the sides and avoid a hole at the end.
		if (actualSides < sides)
		{
			int currentTermStart = triStart + sliceTriStart;
			int index = vertAmount + sliceVertStart;

			// In Vertex mode column c starts at c * (heightSegments + 1), so + heightSegments is
			// its top vertex and + triCount moves to the inner wall; the slice end reads the last
			// column, c = actualSides.
			if (normalsType == NormalsType.Vertex)
			{
				//Origin side.
				vertices[index] = vertices[0];
				vertices[index + 1] = vertices[triCount];
				vertices[index + 2] = vertices[heightSegments];				
				vertices[index + 3] = vertices[triCount + heightSegments];

				//Slice side.
				vertices[index + 4] = vertices[actualSides * (heightSegments + 1) + heightSegments];							
				vertices[index + 5] = vertices[actualSides * (heightSegments + 1) + triCount];			
				vertices[index + 6] = vertices[actualSides * (heightSegments + 1) ];		
				vertices[index + 7] = vertices[actualSides * (heightSegments + 1)  + triCount + heightSegments];
			}
			else
			{
				//Origin side.
				vertices[index] = vertices[0];
				vertices[index + 1] = vertices[triCount];
				// In Face mode rows hold 2 slots, so the top row of side 0 starts at
				// heightSegments * 2. The slice end uses the odd, second vertex of the last side,
				// whose block starts at (actualSides - 1) * (heightSegments + 1) * 2.
				vertices[index + 2] = vertices[heightSegments * 2];				
				vertices[index + 3] = vertices[triCount + heightSegments * 2];

				//Slice side.
				vertices[index + 4] = vertices[(actualSides - 1) * ((heightSegments + 1) * 2) + heightSegments * 2 + 1];							
				vertices[index + 5] = vertices[(actualSides - 1) * ((heightSegments + 1) * 2) + triCount + 1];			
				vertices[index + 6] = vertices[(actualSides - 1) * ((heightSegments + 1) * 2) + 1];		
				vertices[index + 7] = vertices[(actualSides - 1) * ((heightSegments + 1) * 2) + triCount + heightSegments * 2 + 1];
			}				

			//Origin side.
			tris[currentTermStart] = index;
			tris[currentTermStart + 1] = index + 1;
			tris[currentTermStart + 2] = index + 2;
			tris[currentTermStart + 3] = index + 3;
			tris[currentTermStart + 4] = index + 2;
			tris[currentTermStart + 5] = index + 1;

			//Slice side.
			tris[currentTermStart + 6] = index + 4;
			tris[currentTermStart + 7] = index + 5;
			tris[currentTermStart + 8] = index + 6;
			tris[currentTermStart + 9] = index + 7;
			tris[currentTermStart + 10] = index + 5;
			tris[currentTermStart + 11] = index + 4;

			// The cross product of two corner edges gives each cap's normal; it is not normalized
			// here, so its length depends on the cap's size.
			Vector3 originSideNormal = Vector3.Cross(vertices[index + 1] - vertices[index], vertices[index + 2] - vertices[index]);
			normales[index] = originSideNormal;
			normales[index + 1] = originSideNormal;
			normales[index + 2] = originSideNormal;
			normales[index + 3] = originSideNormal;

			Vector3 sliceSideNormal = Vector3.Cross(vertices[index + 5] - vertices[index + 4], vertices[index + 6] - vertices[index + 4]);
			normales[index + 4] = sliceSideNormal;
			normales[index + 5] = sliceSideNormal;
			normales[index + 6] = sliceSideNormal;
			normales[index + 7] = sliceSideNormal;
				
			//we set all uvs to 1 for simplicity sake.
			uvs[index] = new Vector2(1, 1);
			uvs[index + 1] = new Vector2(1, 1);
			uvs[index + 2] = new Vector2(1, 1);
			uvs[index + 3] = new Vector2(1, 1);
			uvs[index + 4] = new Vector2(1, 1);
			uvs[index + 5] = new Vector2(1, 1);
			uvs[index + 6] = new Vector2(1, 1);
			uvs[index + 7] = new Vector2(1, 1);
		}

		/// Apply Mesh
		mesh.vertices = vertices;
		mesh.normals = normales;
		mesh.uv = uvs;
		// Triangles are assigned after the vertices so every index already points at an existing
		// vertex; RecalculateBounds then fits the bounds to the new positions.
		mesh.triangles = tris;
		mesh.RecalculateBounds();
	}
}
