/*
 * Builds the character from part prefabs and lets the player swap the right arm. Awake clones each
 * prefab under its named child anchor, with one clone per rightArms entry under Right Arm.
 * SetupArms then shows only the child at currentArm's index. Holding Switch opens a grid of
 * collected arm names, and a pick sets newArm. Update runs SwitchPart once the cursor locks again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

 public class PartManagment : MonoBehaviour {
	
	public GameObject chest, head, leg, leftArm;
	public List<GameObject> rightArms;
	
	private Transform 	chestTransform, headTransform, legsTransform, 
						leftArmTransform, rightArmTransform;
	
	private ArmParts 		currentArm;
	/// <summary>
	/// The menu lists these names in the order they were collected; a pick is turned back into
	/// ArmParts by its name, which matches the child order under Right Arm.
	/// </summary>
	private List<string> 	ArmStrings = new List<string>() {"Broken"};
	private ArmParts 		newArm;

	HUD hud;
	bool isSwitching;
	private enum switchingParts 
	{
		None = 0,
		Arm = 1
	}
	switchingParts switching = new switchingParts();

	public GUISkin skin;	
	public enum ArmParts 
	{
		Broken			=	0,
		Magnet			=	1,
		Grow			=	2,
		Shrink			=	3,
		Cold			=	4,
		Heat			=	5
	}
	
	void Awake () 
	{
		// currentArm still holds Broken (0) here, so newArm matches it and Update starts no swap
		// before SetupArms runs.
		newArm = currentArm;
	
		chestTransform = transform.FindChild("Chest");
		headTransform = transform.FindChild("Head");
		legsTransform = transform.FindChild("Legs");
		leftArmTransform = transform.FindChild("Left Arm");
		rightArmTransform = transform.FindChild("Right Arm");
		
		GameObject part;
		
		part = (GameObject)Instantiate(chest, chestTransform.position, chestTransform.rotation);
		part.transform.parent = chestTransform;
		
		part = (GameObject)Instantiate(head, headTransform.position, headTransform.rotation);
		part.transform.parent = headTransform;
		
		part = (GameObject)Instantiate(leg, legsTransform.position, legsTransform.rotation);
		part.transform.parent = legsTransform;
		
		part = (GameObject)Instantiate(leftArm, leftArmTransform.position, leftArmTransform.rotation);
		part.transform.parent = leftArmTransform;
		
		foreach(GameObject go in rightArms) 
		{
			part = (GameObject)Instantiate(go, rightArmTransform.position, rightArmTransform.rotation);
			part.transform.parent = rightArmTransform;
		}
		
		GameObject obj = GameObject.Find("GUI");
		if(obj) 
		{
			hud = obj.GetComponent<HUD>();
		}
		
		StartCoroutine(SetupArms());
	}
	
	IEnumerator SetupArms() 
	{
		// WaitForSeconds counts scaled time, so this does not finish while Time.timeScale is 0.
		yield return new WaitForSeconds(1);
		for(int i = 0; i < rightArmTransform.GetChildCount(); i++) 
		{
			rightArmTransform.GetChild(i).gameObject.SetActiveRecursively(false);
		}
		
		// The enum value is the child index, so Magnet (1) shows the second child under Right Arm.
		Transform arm = rightArmTransform.GetChild((int)currentArm);
		arm.gameObject.SetActiveRecursively(true);
		PartAnimation armAnimation = arm.GetComponent<PartAnimation>();
		
		StartCoroutine(armAnimation.Equip());
	}
		
	void OnLevelWasLoaded(int level) 
	{
		// Other levels need an object named GUI with a HUD, or GetComponent on the null Find
		// result throws.
		if((level != 0) && (level != 6))
		{
			hud = GameObject.Find("GUI").GetComponent<HUD>();
		}
	}
	
	//Called on level resets
	public void ResetArms()
	{
		// currentArm is left as it was, so Update swaps back to the Broken arm on the next frame
		// the cursor is locked.
		newArm = ArmParts.Broken;
		ArmStrings = new List<string>(){"Broken"};
	}
	
	public void AddWeapon(string armName) 
	{
		if(armName.Contains(" - ")) 
		{
			// Drops the first four characters, so "3 - Heat" becomes "Heat".
			armName = armName.Substring(4);
		}
		// Duplicate names are ignored, so each menu entry and the Lumos event appear only once.
		if(!ArmStrings.Contains(armName)) 
		{
			ArmStrings.Add (armName);
			Lumos.Event("Got " + armName + " Arm");
		}
	}
	
	IEnumerator SwitchPart(GameObject oldPart, GameObject newPart) 
	{
		PartAnimation oldPartAnimation = oldPart.GetComponent<PartAnimation>();
		if(oldPartAnimation) {
			StartCoroutine(oldPartAnimation.Retract());
			// Waits for the retract clip's length divided by its speed, so a 2 s clip at speed 2
			// waits 1 s before hiding the old part.
			yield return new WaitForSeconds(oldPartAnimation.retractAnimation.length/oldPartAnimation.retractAnimationSpeed);
		} else {
			yield return new WaitForSeconds(1);
		}

		oldPart.SetActiveRecursively(false);
		newPart.SetActiveRecursively(true);
		PartAnimation newPartAnimation = newPart.GetComponent<PartAnimation>();
		if(newPartAnimation) {
			StartCoroutine(newPartAnimation.Equip());
		}
	}
	
	void Update () 
	{
		if(Screen.lockCursor && Input.GetButton("Switch") && !isSwitching) 
		{
			isSwitching = true;
			Time.timeScale = 0.00001f;
			hud.startSwitching();
			Screen.lockCursor = false;
			switching = switchingParts.Arm;
		}
		if(!Input.GetButton("Switch") && isSwitching) 
		{
			switching = switchingParts.None;
			Screen.lockCursor = true;
			hud.stopSwitching();
			Time.timeScale = 1;
			isSwitching = false;
		}
		// currentArm is set at once, so each pick starts SwitchPart once, after the menu closes.
		if(Screen.lockCursor && (newArm != currentArm)) 
		{
			GameObject oldPart = rightArmTransform.GetChild((int)currentArm).gameObject;
			GameObject newPart = rightArmTransform.GetChild((int)newArm).gameObject;
			StartCoroutine(SwitchPart(oldPart,newPart));
			
			currentArm = newArm;
		}
	}
	
	void OnGUI() 
	{
		GUI.skin = skin;
		switch(switching)
		{
			case switchingParts.Arm:
				int tempArm;
				// The grid is 140 px wide with 35 px per name. Its selected index is newArm's
				// position in the list, or -1 if that name is absent.
				tempArm = GUI.SelectionGrid(new Rect((Screen.width/2) - (140/2) + 200,
					(Screen.height/2) - 35, 140, 35*ArmStrings.Count), ArmStrings.IndexOf(newArm.ToString()), ArmStrings.ToArray(), 1);
				if(GUI.changed)
				{
					// The name must match an ArmParts member exactly, or Enum.Parse throws.
					newArm = (ArmParts)System.Enum.Parse(typeof(ArmParts), ArmStrings[tempArm]);
				}
				break;
			
			case switchingParts.None:
				break;
				
		}
		
	}
}
