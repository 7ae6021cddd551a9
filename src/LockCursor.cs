using UnityEngine;

public class LockCursor : MonoBehaviour {

	private bool wasLocked;
	
	// Start is called just before any of the Update methods is called the first time.
	void Start () 
	{
		// Game starts paused with timeScale 0 until the cursor is locked.
		SetPause(true);	
	}
	
	//Unity2.6 fix for unpausing
	void OnApplicationQuit() 
	{
		Time.timeScale = 1;
	}
	
	void SetPause(bool pause)
	{
		Input.ResetInputAxes();
		
		if(pause)
		{
			Time.timeScale = 0;	
		}
		else
		{
			Time.timeScale = 1;	
		}
	}
		
	// Should be on the gui
	void OnMouseDown() 
	{
		Screen.lockCursor = true;
		print ("poo");
	}

	void OnGUI() 
	{
		if(!Screen.lockCursor)
		{
			if(GUI.Button(new Rect(50,50,140,70),"Unpause"))
			{
				Screen.lockCursor = true;
			}
			if(GUI.Button(new Rect(Screen.width-140-50,50,140,70),"Quit"))
			{
				Application.Quit();
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetButton("Pause")) {
			Screen.lockCursor = false;
		}
		
		// wasLocked makes pausing react only to changes in lock state, not every frame.
		if(!Screen.lockCursor && wasLocked) 
		{
			wasLocked = false;
			SetPause(true);
				
		}
		else if(Screen.lockCursor && !wasLocked) 
		{
			wasLocked = true;
			SetPause(false);
		}
	}
}
