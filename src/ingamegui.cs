/*
 * Handles GUI clicks by control name. nextlevel also raises MISSITIONMANAGER.missionnumber by one;
 * both buttons clear headshot and the kill and bullet counters, set guienable1 and reload the
 * current scene.
 */
using UnityEngine;

public class ingamegui : MonoBehaviour {

	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
		if(control.name=="nextlevel"){
				Gamemanager.guienable1=true;
			MISSITIONMANAGER.headshot=false;
        	    MISSITIONMANAGER.missionnumber=MISSITIONMANAGER.missionnumber+1;
        	    MISSITIONMANAGER.enemykilled=0;
        	    MISSITIONMANAGER.bulletfired=0;
        	    
        	    
        	    Application.LoadLevel(Application.loadedLevel);
        }
        if(control.name=="restart"){
        	Gamemanager.guienable1=true;
        	MISSITIONMANAGER.headshot=false;
        	    MISSITIONMANAGER.enemykilled=0;
        	    MISSITIONMANAGER.bulletfired=0;
        	    Application.LoadLevel(Application.loadedLevel);
        }
    }
}
