using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Create a mesh with all mesh uis of child
/// </summary>
public class ExtractGeometry : MonoBehaviour 
{
	public UIWidget widgetParent;

	/// <summary>
	/// This runs from the component's context menu in the editor, not at runtime.
	/// </summary>
	[ContextMenu("Extract geometry")]
	public void ExtractGeomtry()
	{
		GameObject go = new GameObject ("Mesh1");
		MeshRenderer meshRender = go.AddComponent<MeshRenderer> ();
		MeshFilter meshFilter = go.AddComponent<MeshFilter> ();

		//Store vertices
		List<Vector3> vertices		= new List<Vector3>();
		List<Vector2> uvs			= new List<Vector2>();
		List<Material> materials	= new List<Material>();
		List<Color> colors         = new List<Color>();

		//Get all widgets
		UIWidget[] widgets = widgetParent.GetComponentsInChildren<UIWidget> ();
		List<UIWidget> listUIWidgets = new List<UIWidget> ();

		foreach (UIWidget widget in widgets) 
		{
			//Skip wiget parent and empty geometry of widget
			if(widget == widgetParent || widget.geometry.verts.size == 0)
			{
				continue;
			}
			
			listUIWidgets.Add(widget);
			
			//Get vertices
			vertices.AddRange(GetsVerticesInWorldCoordinates(widget.geometry.verts.ToArray(), widget.transform));

			//Get color
			colors.AddRange(widget.geometry.cols.ToArray());
			
			//Get uvs
			uvs.AddRange(widget.geometry.uvs.ToArray());
			
			//Add material
			materials.Add(widget.material);
		}

		Mesh mesh = new Mesh ();
		// There is one submesh per widget, and the order of the materials list matches it index
		// for index.
		mesh.subMeshCount = listUIWidgets.Count;
		
		mesh.vertices = vertices.ToArray();
		mesh.colors = colors.ToArray ();
		mesh.uv = uvs.ToArray ();
		
		meshFilter.mesh = mesh;	

		//Assign materials
		meshRender.materials = materials.ToArray();

		//Finaly assign triangles per subMesh
		int firstVertex = 0;

		for(int i = 0; i < listUIWidgets.Count; i++)
		{
			//Get vertices
			Vector3[] vertices2 = listUIWidgets[i].geometry.verts.ToArray();
			
			// Each widget's triangles point at its own slice of the shared vertex array. For
			// example, with widgets of 4 and 8 vertices, the slices start at 0 and 4.
			mesh.SetTriangles(GetTriangles(vertices2, firstVertex), i);

			firstVertex += vertices2.Length;
		}

		mesh.Optimize ();
		mesh.RecalculateBounds ();
	}

	int[] GetTriangles(Vector3[] vertices, int firstVertex)
	{
		List<int> triangles = new List<int> ();

		int index = firstVertex;

		// Each group of 4 vertices is a quad split into two triangles. Any leftover vertices
		// beyond a multiple of 4 are left untriangulated.
		for(int i = 0; i < vertices.Length / 4; i++)
		{
			triangles.Add(0 + index);
			triangles.Add(1 + index);
			triangles.Add(3 + index);
			
			triangles.Add(2 + index);
			triangles.Add(1 + index);			
			triangles.Add(3 + index);

			index = index + 4;
		}

		return triangles.ToArray ();
	}

	/// <summary>
	/// Transform verices in local coordinates to verices in world coorinates
	/// </summary>
	/// <returns>The vertices in world coordinates.</returns>
	List<Vector3> GetsVerticesInWorldCoordinates(Vector3[] vertices, Transform space)
	{
		List<Vector3> newVertices = new List<Vector3> ();

		foreach(Vector3 vertice in vertices)
		{
			newVertices.Add(space.TransformPoint(vertice));
		}

		return newVertices;
	}
}
