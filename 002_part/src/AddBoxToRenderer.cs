/*
 * Every frame, fits a 2D box collider to the bounds of this object's text renderer, adding a
 * border; the collider is created on first need.
 */
using UnityEngine;

[System.Serializable]
public class AddBoxToRenderer : MonoBehaviour
{
	public float boxBorder;
	private Renderer ren;
	private BoxCollider2D box;

	public AddBoxToRenderer ()
	{
	}

	public virtual	void  Update ()
	{
		if (!ren) {
			ren = gameObject.GetComponent<TextMesh>().GetComponent<Renderer>();
		}
		if (!box) {
			box = ren.gameObject.AddComponent<BoxCollider2D>();
		}
		if (box && ren) {
			box.offset = box.transform.InverseTransformPoint(ren.bounds.center);
			// The world-space size is divided by the scale vector's length over 1.7, then mapped
			// into local space; boxBorder pads both axes equally.
			box.size = box.transform.InverseTransformDirection(ren.bounds.size / (transform.lossyScale.magnitude / 1.7f)) + Vector3.one * boxBorder;
		}
	}
}
