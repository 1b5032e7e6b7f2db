using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the skid marks that SkidMarkEmitter adds in a ring of sections and rebuilds the mesh of
/// quads between linked sections once per frame.
/// </summary>
[System.Serializable]
public class Skidmarks : MonoBehaviour {
	public int maxMarks = 1024;
	private markSection[] skidmarks;
	private int numMarks;
	private Mesh mesh;
	private bool updated;

	public void Awake () {
		skidmarks = new markSection[maxMarks];
		for (int i = 0; i < maxMarks; i++) {
			skidmarks[i] = new markSection();
		}
		mesh = new Mesh();
		GetComponent<MeshFilter>().mesh = mesh;
	}

	/// <summary>
	/// Stores a section at pos and returns its index; lastIndex links it to an earlier section (-1
	/// for none), and its edges lie width apart across the line from that section.
	/// </summary>
	public int AddSkidMark (Vector3 pos, Vector3 normal, float intensity, float width, int lastIndex) {
		markSection curr = new markSection();
		curr.pos = pos;
		curr.normal = normal;
		curr.intensity = Mathf.Clamp01(intensity);
		curr.lastIndex = lastIndex;
		curr.posl = pos;
		curr.posr = pos;
		if (lastIndex != -1) {
			Vector3 across = Vector3.Cross(pos - skidmarks[lastIndex].pos, normal).normalized;
			curr.posl = pos + across * width * 0.5f;
			curr.posr = pos - across * width * 0.5f;
			curr.tangent = new Vector4(across.x, across.y, across.z, 1);
		}
		int index = numMarks % maxMarks;
		skidmarks[index] = curr;
		numMarks++;
		updated = true;
		return index;
	}

	public void LateUpdate () {
		if (!updated) {
			return;
		}
		updated = false;
		List<Vector3> vertices = new List<Vector3>();
		List<Vector3> normals = new List<Vector3>();
		List<Vector4> tangents = new List<Vector4>();
		List<int> triangles = new List<int>();
		for (int i = 0; i < Mathf.Min(numMarks, maxMarks); i++) {
			markSection curr = skidmarks[i];
			if (curr.lastIndex == -1) {
				continue;
			}
			markSection last = skidmarks[curr.lastIndex];
			int first = vertices.Count;
			vertices.AddRange(new Vector3[] { last.posl, last.posr, curr.posl, curr.posr });
			normals.AddRange(new Vector3[] { last.normal, last.normal, curr.normal, curr.normal });
			tangents.AddRange(new Vector4[] { last.tangent, last.tangent, curr.tangent, curr.tangent });
			triangles.AddRange(new int[] { first, first + 2, first + 1, first + 2, first + 3, first + 1 });
		}
		mesh.vertices = vertices.ToArray();
		mesh.normals = normals.ToArray();
		mesh.tangents = tangents.ToArray();
		mesh.triangles = triangles.ToArray();
	}
}
