/*
 * On start, tints the material of every renderer on this object and its children with color.
 */
using UnityEngine;

public class GearChangeColour : MonoBehaviour {
	public Color color = new Color(1.0f, 0.87058824f, 0.0f, 1.0f);
	
	void Start () {
		Renderer[] childrenRenderer = GetComponentsInChildren<Renderer>();
		
		foreach(Renderer child in childrenRenderer) {
			child.material.color = color;
		}
	}
}
