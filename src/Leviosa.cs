/*
 * Casts a ray straight down each frame and, on hitting a mesh collider with a mesh, cuts the hit
 * triangle out of that mesh and rebuilds the collider.
 */
using UnityEngine;

public class Leviosa : MonoBehaviour
{
	Transform other;
	Mesh mesh;
	void Update()
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out hit, Mathf.Infinity))
		{
			MeshFilter filter = hit.transform.GetComponent<MeshFilter>();
			mesh = filter ? filter.mesh : null;
			other = hit.transform;

			// triangleIndex is -1 where the collider hit is not a MeshCollider.
			if (mesh && hit.triangleIndex >= 0)
			{
				// The old collider goes before the mesh changes; deleteTri then adds a fresh
				// MeshCollider made from the trimmed mesh.
				Destroy(hit.transform.GetComponent<MeshCollider>());
				deleteTri(hit.triangleIndex);
			}
		}
	}

	void deleteTri(int index)
	{
		int[] tr = mesh.triangles;
		int[] newarray = new int[mesh.triangles.Length - 3];
		int counter = 0;
		int i = 0;
		while (i < mesh.triangles.Length)
		{
			// Copies every triangle's three indices except the one starting at index * 3, so the
			// result is three entries shorter.
			if (i != index * 3)
			{
				if (newarray.Length > counter && tr.Length > i)
				{
					newarray[counter] = tr[i];
				}
				counter++; i++;
				if (newarray.Length > counter && tr.Length > i)
				{
					newarray[counter] = tr[i];
				}
				counter++; i++;
				if (newarray.Length > counter && tr.Length > i)
				{
					newarray[counter] = tr[i];
				}
				counter++; i++;
			}
			else
				i += 3;
		}
		mesh.triangles = newarray;
		other.gameObject.AddComponent<MeshCollider>();
	}

	void OnTriggerEnter(Collider collision)
	{
	}
}
