/*
 * Builds and updates a single quad mesh on this object's MeshFilter from rect for vertex positions
 * and uv for texture coordinates, with the same color in every vertex. Vertices run bottom-left,
 * bottom-right, top-left, top-right, and the triangles 0-2-1 and 1-2-3 rely on that order. Color
 * changes take two steps: SetColor only stores m_color, and UpdateColor writes it into the mesh,
 * either when called or from Update once m_color differs from the last value pushed.
 */
using UnityEngine;



[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]

/// <summary>
///  画像描画クラス。
/// 正しく描画されないので、Meshは左下から右上に描かれるように配置されているか確認して下さい。
/// 設定したrectは中心から設置されます。
/// 再作成の場合はCreateQuadを使わないでCreateNewQuadMeshを使って下さい。
/// </summary>
public class Image : MonoBehaviour
{	
	[SerializeField]
	Color	m_color = Color.white;
	[SerializeField]
	Rect 			rect;
	[SerializeField]
	Rect 			uv;
	
	/// <summary>
	/// Last color Update pushed to the mesh; it starts white, matching the default m_color, so a
	/// white image is not rewritten on the first frame.
	/// </summary>
	Color	previousColor = Color.white;
	bool			isHaveToUpdateColor;
	
	public Rect Rect{
		get{
			return rect;	
		}
		set{
			rect = value;	
		}
	}
	
	public Rect UV{
		get{
			return uv;
		}
		set{
			uv = value;	
		}
	}
	
	public Material material;

	public Material Material
	{
		set
		{
			material = value;
		}
	}
	
	public Color Color
	{
		get
		{
			return m_color;
		}
	}
	
	
	/// <summary>
	/// Cached by the mesh-building methods; CutImageInYAxis and UpdateColor need it set first.
	/// </summary>
	MeshFilter meshFilter;
	
	public void Awake()
	{
		if(null == meshFilter)
		{
			CreateQuad();
		}
	}
	
	public void Update()
	{
		// Picks up colors set by SetColor or changed in the inspector and pushes them to the mesh.
		if (previousColor != m_color)
		{
			previousColor = m_color;
			UpdateColor();
		}			
	}

	/// <summary>
	/// Returns early when the filter already holds a mesh, so only an empty filter gets a quad
	/// here.
	/// </summary>
	private void CreateQuadMesh()
	{
		meshFilter = gameObject.GetComponent<MeshFilter>();
		
		Mesh mesh = meshFilter.sharedMesh;
		
		if(null != mesh)
		{
			return;
		}
		
		mesh = new Mesh();
		meshFilter.sharedMesh = mesh;
		
		mesh.vertices = new Vector3[]
		{
			new Vector3(rect.xMin, rect.yMin,	0),
			new Vector3(rect.xMax, rect.yMin,	0),
			new Vector3(rect.xMin, rect.yMax,	0),
			new Vector3(rect.xMax, rect.yMax,	0),
		};
		
		mesh.uv =  new Vector2[]
		{
			new Vector2(uv.xMin,uv.yMin),		
			new Vector2(uv.xMax,uv.yMin),
			new Vector2(uv.xMin,uv.yMax),		
			new Vector2(uv.xMax,uv.yMax),
		};
		
		mesh.triangles = new int[]
		{
			0, 2, 1,
			1, 2, 3,
		};
		
		Color[] colors = new Color[mesh.vertices.Length];
		for(int i = 0; i < colors.Length; ++i)
		{
			colors[i] = m_color;
		}
		mesh.colors = colors;
		
		mesh.RecalculateNormals();
				
		mesh.Optimize();
	}
	
	/// <summary>
	/// Clears the old shared mesh, which empties it for every filter sharing it, then builds and
	/// assigns a fresh one.
	/// </summary>
	public void CreateNewQuadMesh()
	{
		meshFilter = gameObject.GetComponent<MeshFilter>();
		
		Mesh mesh = meshFilter.sharedMesh;
		
		if(null != mesh)
		{
			mesh.Clear();
		}
		
		mesh = new Mesh();
		meshFilter.sharedMesh = mesh;
		
		mesh.vertices = new Vector3[]
		{
			new Vector3(rect.xMin, rect.yMin,	0),
			new Vector3(rect.xMax, rect.yMin,	0),
			new Vector3(rect.xMin, rect.yMax,	0),
			new Vector3(rect.xMax, rect.yMax,	0),
		};
		
		mesh.uv =  new Vector2[]
		{
			new Vector2(uv.xMin,uv.yMin),		
			new Vector2(uv.xMax,uv.yMin),
			new Vector2(uv.xMin,uv.yMax),		
			new Vector2(uv.xMax,uv.yMax),
		};
		
		mesh.triangles = new int[]
		{
			0, 2, 1,
			1, 2, 3,
		};
		
		Color[] colors = new Color[mesh.vertices.Length];
		for(int i = 0; i < colors.Length; ++i)
		{
			colors[i] = m_color;
		}
		mesh.colors = colors;
		
		mesh.RecalculateNormals();
		mesh.Optimize();
	}
	
	/// <summary>
	/// Builds a fresh mesh without clearing the old one, so a mesh shared with another object keeps
	/// its data.
	/// </summary>
	public void CloneQuad()
	{
		meshFilter = gameObject.GetComponent<MeshFilter>();
		
		Mesh mesh = new Mesh();
		
		meshFilter.sharedMesh = mesh;
		
		mesh.vertices = new Vector3[]
		{
			new Vector3(rect.xMin, rect.yMin,	0),
			new Vector3(rect.xMax, rect.yMin,	0),
			new Vector3(rect.xMin, rect.yMax,	0),
			new Vector3(rect.xMax, rect.yMax,	0),
		};
		
		mesh.uv =  new Vector2[]
		{
			new Vector2(uv.xMin,uv.yMin),		
			new Vector2(uv.xMax,uv.yMin),
			new Vector2(uv.xMin,uv.yMax),		
			new Vector2(uv.xMax,uv.yMax),
		};
		
		mesh.triangles = new int[]
		{
			0, 2, 1,
			1, 2, 3,
		};
		
		Color[] colors = new Color[mesh.vertices.Length];
		for(int i = 0; i < colors.Length; ++i)
		{
			colors[i] = m_color;
		}
		mesh.colors = colors;
		
		mesh.RecalculateNormals();
		mesh.Optimize();
	}
	
	/// <param name="blend">
	/// this is Y axis to 0 ~ 1's rate. default is 1;
	/// (default : from top to bottom)
	/// </param>
	public void CutImageInYAxis(float blend)
	{
		// Scales the y of the two top vertices by blend, measured from y 0 rather than from
		// rect.yMin, and sets their uv y to the bottom uv y plus uv.height times blend. With rect
		// y from 0 to 100 and uv y from 0 to 1, blend 0.5 puts the top edge at 50 and its uv at
		// 0.5.
		Mesh mesh = meshFilter.sharedMesh;
		
		Vector3[] verts = mesh.vertices;
		Vector3 vert2 = new Vector3(rect.xMin, rect.yMax,	0);
		Vector3 vert3 = new Vector3(rect.xMax, rect.yMax,	0);
		
		vert2.y   *= blend;
		vert3.y   *= blend;
		
		verts[2] = vert2;
		verts[3] = vert3;
		mesh.vertices = verts;
		
		Vector2[] uvs = mesh.uv;
		
		float offsetY = uv.height * blend;
		
		Vector2 uv2 = uvs[0];		//! cut
		Vector2 uv3 = uvs[1];
		
		uv2.y += offsetY;
		uv3.y += offsetY;
		
		uvs[2] = uv2;				//! cut
		uvs[3] = uv3;
		
		mesh.uv = uvs;
		
		meshFilter.sharedMesh = mesh;
	}
	
	/// <summary>
	/// Only assigns the material to the required MeshRenderer; it adds no component.
	/// </summary>
	public void CreateMeshRenderer()
	{
		MeshRenderer mesh = gameObject.GetComponent<MeshRenderer>();
		mesh.sharedMaterial = material;
	}
	
	public void CreateQuad()
	{
		CreateQuadMesh();
		CreateMeshRenderer();
	}
	
	/// <summary>
	/// Uses the object's position as x and y, not rect.xMin and rect.yMin, and scales the rect size
	/// by lossyScale; a rect 100 wide at scale 2 gives width 200.
	/// </summary>
	public Rect GetRectInWorld()
	{
		return new Rect(transform.position.x,
						transform.position.y,
						rect.width * transform.lossyScale.x, rect.height * transform.lossyScale.y);
	}
	
	/// <summary>
	/// Only stores the color; the mesh changes when UpdateColor runs, either directly or from
	/// Update.
	/// </summary>
	public void SetColor(Color _color)
	{
		if(m_color == _color)
		{
			return;	
		}
		
		m_color = _color;
	}
	
	/// <summary>
	/// Writes m_color over every existing vertex color; a mesh with no colors stays without any.
	/// </summary>
	public void UpdateColor()
	{
		Mesh mesh = meshFilter.sharedMesh;
		
		Color[] colors = mesh.colors;
		
		for(int i = 0; i < colors.Length; ++i)
		{
			colors[i] = m_color;	
		}
		
		mesh.colors = colors;
	}
	
	/// <summary>
	/// Updates the image to the new state
	/// </summary>
	/// 
	public void UpdateImage()
	{
		ChangeQuadMesh();
	}
	
	/// <summary>
	///  変更をしないパラメータは設定しなくてもいい
	/// </summary>
	private void ChangeQuadMesh()
	{
		
		// Reuses the existing shared mesh or makes one, then reassigns the material and rewrites
		// vertices, uvs, triangles and colors from the current fields.
		meshFilter = gameObject.GetComponent<MeshFilter>();
		
		Mesh mesh = meshFilter.sharedMesh;
		
		if(null == mesh)
		{
			mesh = new Mesh();
			meshFilter.sharedMesh = mesh;
		}
		
		MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
		meshRenderer.sharedMaterial = material;
		
		mesh.vertices = new Vector3[]
		{
			new Vector3(rect.xMin, rect.yMin,	0),
			new Vector3(rect.xMax, rect.yMin,	0),
			new Vector3(rect.xMin, rect.yMax,	0),
			new Vector3(rect.xMax, rect.yMax,	0),
		};
		
		mesh.uv =  new Vector2[]
		{
			new Vector2(uv.xMin,uv.yMin),		
			new Vector2(uv.xMax,uv.yMin),
			new Vector2(uv.xMin,uv.yMax),		
			new Vector2(uv.xMax,uv.yMax),
		};
		
		mesh.triangles = new int[]
		{
			0, 2, 1,
			1, 2, 3,
		};
		
		Color[] colors = new Color[mesh.vertices.Length];
		for(int i = 0; i < colors.Length; ++i)
		{
			colors[i] = m_color;
		}
		mesh.colors = colors;
		
		mesh.RecalculateNormals();
				
		mesh.Optimize();
		
	}
	
	/// <param name="isVisible">
	/// A <see cref="System.Boolean"/>
	/// </param>
	public void SetVisible(bool isVisible)
	{
		// Switches only the MeshRenderer; the mesh and its color stay as they are.
		if (true == isVisible)
		{
			MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
			meshRenderer.enabled = true;
		}
		else
		{
			MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
			meshRenderer.enabled = false;
		}
	}
	
	
}
