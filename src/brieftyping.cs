/*
 * Types a mission brief into a label one character at a time each time the object is enabled.
 * OnEnable clears the label, picks the text for levels.currentlevel and starts textword.
 */
using UnityEngine;
using System.Collections;

public class brieftyping : MonoBehaviour {

	public string text;
	public char[] textstore;
	public dfLabel textwrite;

	void OnEnable()
	{

		textwrite.Text=string.Empty;
		if(levels.currentlevel==1)
		{
			text="kill 1 bear and 1 man with in 170s.";

		}
		if(levels.currentlevel==2)
		{
			text="kill 2 bear and 1 man with in 230s.";	
		}

		if(levels.currentlevel==3)
		{
			text="kill 1 bear ,1 man ,1 lion and pick 2\n\n coin with in 230s.";

		}


		if(levels.currentlevel==4)
		{
			text="kill 1 man ,1 bear ,2 lion and pick 3\n\n coin with in 270s.";
			
		}
		if(levels.currentlevel==5)
		{
			text="kill 2 lion ,2 man ,1 bear and pick 2\n\n coin with in 300s.";
		}
		if(levels.currentlevel==6)
		{
			text="kill 3 lion ,2 bear and pick 4\n\n coin with in 360s.";
		}
		if(levels.currentlevel==7)
		{
			text="kill 2 lion ,1 bear and pick 6\n\n coin with in 360s.";
		}
		if(levels.currentlevel==8)
		{
			text="kill 2 lion ,1 man ,1 bear and pick 6\n\n coin with in 360s.";
		}
		// For any level outside 1 to 8, the text already held is typed.
		textstore=text.ToCharArray();
StartCoroutine(textword());
	}
	IEnumerator textword()
	{
		for (int i=0; i<textstore.Length; i++) {
						textwrite.Text+=textstore[i];
			// At 0.2 s per character, a 40-character brief takes about 8 seconds.
			yield return new WaitForSeconds(0.2f);

		}
		
	}
	
}
