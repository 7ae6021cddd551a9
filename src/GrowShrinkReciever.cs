/*
 * Scales its object up or down by a fixed step on each Grow or Shrink call, optionally clamped per
 * axis. Unless affectChildren is set, Awake moves all children under a dummy child. That dummy
 * always holds the inverse of the current scale, so the real children keep their size while the
 * parent changes.
 */
using UnityEngine;

public class GrowShrinkReciever : MonoBehaviour {

	public Vector3 GrowRate = new Vector3(0.01f, 0.01f, 0.01f);
	public bool limit = true;
	public Vector3 minSize = new Vector3(0.1f, 0.1f, 0.1f);
	public Vector3 maxSize = new Vector3(1f, 1f, 1f);
	public bool affectChildren = false;
	
	private Transform child;
	
	void Awake() {
		if(!affectChildren) {
			// The dummy takes the parent's rotation so the children's orientation is unchanged
			// once they hang under it.
			child = (new GameObject("Dummy")).transform;
			child.rotation = transform.rotation;
			
			if(transform.childCount > 0) {
				child.position = transform.GetChild(0).position;
			}
			// Child 0 is taken each time because reparenting removes it from this transform's
			// child list.
			while(transform.childCount > 0) {
				transform.GetChild(0).parent = child;
			}
			
			child.parent = transform;
			// Inverse scale cancels the parent's: a parent scale of 0.5 gives the dummy 2, so 0.5
			// × 2 = 1.
			child.localScale = new Vector3(1/transform.localScale.x, 1/transform.localScale.y, 1/transform.localScale.z);
		}
	}
	
	public void Grow() {
		
		Vector3 currentScale = transform.localScale;
		currentScale += GrowRate;
		
		// Each axis is clamped on its own; with limit off the scale grows without bound.
		if(limit) {
			if(currentScale.x > maxSize.x) {
				currentScale.x = maxSize.x;
			}
			if(currentScale.y > maxSize.y) {
				currentScale.y = maxSize.y;
			}
			if(currentScale.z > maxSize.z) {
				currentScale.z = maxSize.z;
			}
		}
		
		transform.localScale = currentScale;
		
		if(!affectChildren) {
			// The dummy must be re-inverted after every change, or the children would scale with
			// the parent.
			child.localScale = new Vector3(1/currentScale.x, 1/currentScale.y, 1/currentScale.z);
		}
	}
	
	public void Shrink() {
		Vector3 currentScale = transform.localScale;
		currentScale -= GrowRate;
		
		if(limit) {
			// Clamping here mirrors Grow, using minSize as the floor.
			if(currentScale.x < minSize.x) {
				currentScale.x = minSize.x;
			}
			if(currentScale.y < minSize.y) {
				currentScale.y = minSize.y;
			}
			if(currentScale.z < minSize.z) {
				currentScale.z = minSize.z;
			}
		}
		
		transform.localScale = currentScale;
		
		if(!affectChildren) {
			child.localScale = new Vector3(1/currentScale.x, 1/currentScale.y, 1/currentScale.z);
		}
	}
}
