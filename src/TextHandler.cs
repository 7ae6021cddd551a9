/*
 * Each frame shows the shared static text on this GUIText; other scripts, such as Climbing, write
 * to it directly. Start sets an intro line for level 1, 2 or 3, and any other level leaves it
 * empty, then clears it after seven seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TextHandler : MonoBehaviour
{
	public int level;
	private string startText;
	public static string text;
	
	public TextHandler() : base()
	{
		level = 1;
		startText = string.Empty;
	}
	
	public virtual void Start()
	{
		if (level == 1)
		{
			text = "Use the tree to cross the gap,\nthen the vines to get back.";
		}
		if (level == 2)
		{
			text = "Use the Lily pad to get up the platform.";
		}
		if (level == 3)
		{
			text = "Use the stalks to get to the topmost platform.";
		}
		StartCoroutine(ClearStartText());
	}
	
	public virtual void Update()
	{
		guiText.text = text;
	}
	
	public virtual IEnumerator ClearStartText()
	{
		yield return new WaitForSeconds(7f);
		TextHandler.text = string.Empty;
	}
	
	static TextHandler()
	{
		text = string.Empty;
	}
}
