/*
 * Turns the mesh inside out at Start. It negates every normal and swaps the first two indices of
 * every triangle in each submesh, which reverses the winding. The changed mesh is then given to
 * the MeshCollider.
 */
using UnityEngine;

[RequireComponent (typeof(MeshFilter))]
public class ReverseNormals : MonoBehaviour
{
	private void Start()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter != null)
		{
			Mesh mesh = filter.mesh;
					
			Vector3[] normals = mesh.normals;
			for (int i=0;i<normals.Length;i++)
				normals[i] = -normals[i];
			mesh.normals = normals;
					
			for (int m=0;m<mesh.subMeshCount;m++)
			{
				int[] triangles = mesh.GetTriangles(m);
				for (int i=0;i<triangles.Length;i+=3)
				{
					// Swapping the first two indices turns triangle (a,b,c) into (b,a,c), which
					// reverses its winding so it renders from the other side.
					int temp = triangles[i + 0];
					triangles[i + 0] = triangles[i + 1];
					triangles[i + 1] = temp;
				}
						mesh.SetTriangles(triangles, m);
			}
				
		}
                // Needs a MeshCollider on the same object; filter.mesh is this object's own mesh
                // instance, already changed above.
                GetComponent<MeshCollider>().sharedMesh = filter.mesh;
	}
}
