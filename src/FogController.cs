/*
 * Tints the vertex colours of the mesh under the player toward red, within a circle around the
 * player. Start registers the static Instance, can first move this object's own mesh vertices down
 * onto the terrain, and then paints once. CallUpdate stores a movement vector and paints again.
 * UpdateFog finds the mesh with a downward ray and caches its colours and world-space vertices
 * whenever that mesh changes. GetColorVertex reads that cache, so it needs UpdateFog to have hit a
 * mesh at least once.
 */
using UnityEngine;

public class FogController : MonoBehaviour {
	public Transform player;
	public LayerMask layer;
	public LayerMask terrainLayer;
	
	public bool copyHeight = false;     //will copy height of terrain

	public float radius = 2f;           //radius of effect of cloud
	
	Vector3 m_PlayerLastPos;
	Mesh activeMesh = null;
	Color32[] colors;
	Vector3[] worldVertex;                  //position of effected vertices

	Color32 colorRed = Color.red;           //Color applied to fill cloud
	Color32 colorGreen = Color.green;

	Vector3 m_VecMove;

	public static FogController Instance;

	void Start () {
		Instance = this;
		if (copyHeight)
			CopyHeightGround ();
		UpdateFog ();
	}

	public void CopyHeightGround() {
		Transform t = this.transform;
		Mesh m = t.GetComponent<MeshFilter> ().mesh;
		Vector3[] _verts = m.vertices;
		Vector3 _down = Vector3.down;

		RaycastHit hit;
		for (int i = 0; i < m.vertexCount; i++) {
			Vector3 _worldPoint = t.TransformPoint (_verts [i]);
			// Each ray starts at height 5000 and is 5005 long, so only hits between 5000 and -5
			// count; a vertex with no hit keeps its height.
			_worldPoint.y = 5000;
			if (Physics.Raycast (_worldPoint, _down, out hit, 5005, terrainLayer)) {
				// The hit is converted back to local space, so only the vertex's y changes.
				_verts [i].y = t.InverseTransformPoint (hit.point).y;
			}
		}
		m.vertices = _verts;
	}

	public void CallUpdate(Vector3 vMove){
		m_VecMove = vMove;
		UpdateFog ();
	}

	public Color GetColorVertex(Vector3 hitPos){
		float rad = radius * radius;
		// Returns the first cached vertex inside the radius, not the nearest one.
		for (int i = 0; i < worldVertex.Length; i++) {
			float dist = FastDistance (hitPos, worldVertex [i]);
			if (dist < rad) {
				return colors [i];
			}
		}
		return Color.black;
	}

	void UpdateFog() {
		Vector3 _raySource = new Vector3(player.position.x,5000,player.position.z);
		Vector3 _down = Vector3.down;
		
		RaycastHit hit;
		if (Physics.Raycast (_raySource, _down,out hit,5005, layer)) {
			Mesh m = hit.collider.GetComponent<MeshFilter>().mesh;
		
			// The cache is rebuilt only when the mesh under the player changes.
			if (m != activeMesh) {
				activeMesh = m;
				colors = activeMesh.colors32;
				worldVertex = new Vector3[activeMesh.vertexCount];
				Transform _T = hit.transform;
				for (int i = 0; i < activeMesh.vertexCount; i++) {
					worldVertex [i] = _T.TransformPoint (activeMesh.vertices[i]);
				}
			}

			// The painted centre is moved five times the movement vector ahead of the ground
			// point.
			Vector3 _pos = hit.point + (m_VecMove * 5f);

			float rad = (radius * radius);
			for (int i = 0; i < worldVertex.Length; i++) {
				float dist = FastDistance (_pos, worldVertex [i]);
				if (dist < rad) {
					// The weight is 0.2 at the centre and falls to 0 at the edge, following
					// squared distance: radius 2 gives rad 4, and a point 1 unit away gives 0.2 ×
					// (1 − 1/4) = 0.15.
					colors [i] = Color.Lerp (colors[i], colorRed,0.2f * (1 - (dist/(rad))));
				}
			}
			activeMesh.colors32 = colors;
		}
	}

	/// <summary>
	/// Returns the squared distance on the x/z plane and ignores height: (0,0,0) and (3,9,4) give
	/// 25.
	/// </summary>
	float FastDistance(Vector3 v1, Vector3 v2){
		float v1v2X = v1.x - v2.x;
		float v1v2Z = v1.z - v2.z;
		return ((v1v2X) * (v1v2X)) + ((v1v2Z) * (v1v2Z));
	}
}
