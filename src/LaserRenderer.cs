/*
 * Draws a laser beam as a six-vertex strip of four triangles whose length and width come from the
 * transform's y and x scale. The unit-height strip is split at the fill height. UVs tile the
 * texture vertically in proportion to length, with a random horizontal offset per instance. Vertex
 * colours fade to transparent at the top. Property setters rewrite only the mesh arrays they
 * affect, and Awake builds the mesh before filling them in.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LaserRenderer : MonoBehaviour
{
	[SerializeField]
	private int orderInLayer;
	[SerializeField]
	private Color color = Color.white;

	[SerializeField, Range(0.0f, 1.0f)]
	private float fill = 1.0f;

	private float offset;
	private Transform mTransform;
	private readonly Vector3[] vertices = new Vector3[6];
	private readonly Vector2[] uvs = new Vector2[6];
	private readonly Vector2[] uvs2 = new Vector2[6];
	private readonly Color[] colors = new Color[6];

	private Mesh Mesh
	{
		get
		{
			// In play mode MeshFilter.mesh gives this object its own mesh copy to edit; in edit
			// mode sharedMesh is written directly.
			return Application.isPlaying ? MeshFilter.mesh : MeshFilter.sharedMesh;
		}
	}
	private MeshFilter MeshFilter
	{
		get
		{
			return GetComponent<MeshFilter>();
		}
	}
	private Transform Transform
	{
		get
		{

			// Caches the transform on first use.
			if (mTransform == null)
			{
				mTransform = transform;
			}
			return mTransform;
		}
	}
	public float Length
	{
		get
		{
			return Transform.localScale.y;
		}
		set
		{
			// Tiling is refreshed after the scale change so the texture repeats along the new
			// length instead of stretching.
			Transform.localScale = new Vector3(Transform.localScale.x, value, Transform.localScale.z);
			UpdateTiling();
		}
	}
	public float Width
	{
		get
		{
			return Transform.localScale.x;
		}
		set
		{
			Transform.localScale = new Vector3(value, Transform.localScale.y, Transform.localScale.z);
			UpdateTiling();
		}
	}
	/// <summary>
	/// Moves the beam along its local y axis; this is unrelated to the random texture offset field.
	/// </summary>
	public float Offset
	{
		get
		{
			return Transform.localPosition.y;
		}
		set
		{
			Transform.localPosition = new Vector3(Transform.localPosition.x, value, Transform.localPosition.z);
		}
	}
	public Color Color
	{
		get
		{
			return color;
		}
		set
		{
			color = value;
			UpdateColor();
		}
	}
	public float Fill
	{
		get
		{
			return fill;
		}
		set
		{
			// Fill moves the middle vertex pair, so both the geometry and the fill-dependent UVs
			// are rebuilt.
			fill = value;
			UpdateMesh();
			UpdateTiling();
		}
	}

	void OnEnable()
	{
		GetComponent<MeshRenderer>().enabled = true;
	}

	void OnDisable()
	{
		GetComponent<MeshRenderer>().enabled = false;
	}

	void Awake()
	{
		GetComponent<MeshRenderer>().sortingOrder = orderInLayer;
		// Random horizontal UV shift, fixed for the lifetime of this instance.
		offset = Random.Range(0.0f, 1.0f);
		// InitializeMesh must assign the new mesh to the filter before the Update methods write
		// through Mesh.
		InitializeMesh();
		UpdateMesh();
		UpdateTiling();
		UpdateColor();
	}

	private void InitializeMesh()
	{

		// Create a new mesh
		Mesh mesh = new Mesh();

		// Vertices and triangles
		int[] tris = new int[12]{
			0, 2, 1,
			1, 2, 3,
			2, 4, 3,
			3, 4, 5
		};

		uvs2[0] = new Vector2(0.0f, 0.0f); // Uv2[0]: (0, 0) = outer, (0, 1) = inner
		uvs2[1] = new Vector2(1.0f, 0.0f);
		// uv2 is written only here, so it keeps the fill value that was in effect at Awake.
		uvs2[2] = new Vector2(0.0f, fill);
		uvs2[3] = new Vector2(1.0f, fill);
		uvs2[4] = new Vector2(0.0f, 1.0f);
		uvs2[5] = new Vector2(1.0f, 1.0f);

		// vertices is still all zero here; UpdateMesh fills it right after. The triangles form two
		// quads, bottom to fill and fill to top.
		mesh.vertices = vertices;
		mesh.triangles = tris;
		mesh.uv2 = uvs2;

		MeshFilter.sharedMesh = mesh;
	}

	private void UpdateMesh()
	{
		vertices[0] = new Vector2(-0.5f, 0.0f); // Outer floor
		vertices[1] = new Vector2(0.5f, 0.0f);

		vertices[2] = new Vector2(-0.5f, fill); // Inner floor
		vertices[3] = new Vector2(0.5f, fill);

		vertices[4] = new Vector2(-0.5f, 1.0f); // Ceiling y-coord is 1.0
		vertices[5] = new Vector2(0.5f, 1.0f);

		Mesh.vertices = vertices;
	}

	private void UpdateTiling()
	{
		uvs[0] = new Vector2(offset, 0.0f);
		uvs[1] = new Vector2(offset, 0.0f);
		// Texture v advances 0.35 per unit of length; a length of 4 with fill 0.5 gives v 1.4 at
		// the top and 0.7 at the fill line.
		uvs[2] = new Vector2(offset, (Transform.localScale.y * 0.35f) * fill);
		uvs[3] = new Vector2(offset, (Transform.localScale.y * 0.35f) * fill);
		uvs[4] = new Vector2(offset, Transform.localScale.y * 0.35f);
		uvs[5] = new Vector2(offset, Transform.localScale.y * 0.35f);

		Mesh.uv = uvs;
	}

	private void UpdateColor()
	{
		colors[0] = colors[1] = colors[2] = colors[3] = colors[4] = colors[5] = color;
		// Only the top pair is transparent, so alpha fades from full at the fill line to zero at
		// the far end.
		colors[4].a = 0.0f;
		colors[5].a = 0.0f;

		Mesh.colors = colors;
	}
}
