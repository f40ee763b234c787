/*
 * Spawns a growing hexagonal grid of clones by moving this object's own transform one step at a
 * time and cloning hexagon after each step. Start derives six step vectors from the spacing y and
 * starts the pattern coroutine. The coroutine walks one ring per layer and waits layerInterval
 * between rings. Each clone is parented under hexagonContainer and destroyed after lifetime
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class hexagonPattern : MonoBehaviour {
	[Tooltip("Base hexagon quad for cloning. If you use a different mesh, the mesh should natively facing negative z-axis, otherwise use the Rotation property below.")]
	public Transform hexagon;
	[Tooltip("Euler rotation of the base hexagon object.")]
	public Vector3 rotation;
	[Tooltip("Parent object for containing all the hexagon clones.")]
	public Transform hexagonContainer;

	Quaternion quaternion;
	int layer;
	float x;
	Vector3 mu;
	Vector3 md;
	Vector3 mru;
	Vector3 mrd;
	Vector3 mlu;
	Vector3 mld;
	Vector3 mnext;

	[Tooltip("How many layers will be generated. The central hexagon is treated as 'layer zero'.")]
	public int layers = 8;
	[Tooltip("Vertical distance between adjucent hexagons. Horizontal distance scales accordingly.")]
	public float y = 1.0f;
	[Tooltip("Lifetime in second before each clone is destroyed.")]
	public float lifetime = 1.0f;
	[Tooltip("Delay in second before the generation of next layer.")]
	public float layerInterval = 0.05f;
	[Tooltip("Delay in second before the generation of next clone within same layer.")]
	public float particleInterval = 0.002f;



	void Start () {
		// This is the horizontal column spacing for hexagons whose centres are y apart vertically:
		// y = 1 gives x ≈ 0.866. Each diagonal step (±x, ±y/2) then also has length y.
		x = y*Mathf.Sqrt(3.0f/4.0f);
		mu = new Vector3(0, y, 0);
		md = new Vector3(0, -y, 0);
		mru = new Vector3(x, y*0.5f, 0);
		mrd = new Vector3(x, -y*0.5f, 0);
		mlu = new Vector3(-x, y*0.5f, 0);
		mld = new Vector3(-x, -y*0.5f, 0);
		mnext = new Vector3(x, y*1.5f, 0);
		quaternion = Quaternion.Euler(rotation);
		StartCoroutine(pattern());
		
	}

	IEnumerator pattern() {
		// Starting at the centre, the moves ru, d, ld, lu, u, ru visit its six neighbours and end
		// at (0, y) from the start; the centre itself gets no clone.
		yield return new WaitForSeconds(layerInterval);
		ru ();
		d ();
		ld ();
		lu ();
		u ();
		ru ();
		// Each pass steps ru out to the next ring, then walks its sides and ends at that ring's
		// top, so layer L adds 6(L+1) clones; layer 1 adds 1+1+2×5 = 12 and ends at (0, 2y).
		for (layer=1; layer<=layers; layer++) {
			yield return new WaitForSeconds(layerInterval);
			ru ();
			for (int i=0; i<=layer-1; i++) {
				rd ();
			}
			for (int i=0; i<=layer; i++) {
				d ();
			}
			for (int i=0; i<=layer; i++) {
				ld ();
			}
			for (int i=0; i<=layer; i++) {
				lu ();
			}
			for (int i=0; i<=layer; i++) {
				u ();
			}
			for (int i=0; i<=layer; i++) {
				ru ();
			}
		}
		
		yield return null;
	}

	/// <summary>
	/// Every step moves this object itself, so positions accumulate and the pattern depends on the
	/// exact call order.
	/// </summary>
	void u() {
		transform.position = transform.position + mu;
		instantiateHex ();
	}

	void rd() {
		transform.position = transform.position + mrd;
		instantiateHex ();
	}

	void d() {
		transform.position = transform.position + md;
		instantiateHex ();
	}

	void ld() {
		transform.position = transform.position + mld;
		instantiateHex ();
	}

	void lu() {
		transform.position = transform.position + mlu;
		instantiateHex ();
	}

	void ru() {
		transform.position = transform.position + mru;
		instantiateHex ();
	}

	void next() {
		transform.position = transform.position + mnext;
		instantiateHex ();
	}
	
	void instantiateHex(){
		// Clones are given hexagonContainer as parent and are destroyed after lifetime
		// here.
		Transform clone = Instantiate (hexagon, transform.position, quaternion);
		clone.parent = hexagonContainer;
		Destroy (clone.gameObject, lifetime);
	}
	
}
