/*
 * An Output that only exposes a currentSpeed, which the constructor sets to 100.
 */
using UnityEngine;

public class Gear : Output {
	public float currentSpeed{get;protected set;}
	
	public Gear () {
		currentSpeed = 100;
	}
}
