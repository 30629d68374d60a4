/*
 * Runs in edit mode too: ticking screenshot saves one capture, named by a fresh GUID, at
 * superSample times the screen resolution, then clears the flag.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class TakeMassiveScreenshot : MonoBehaviour {
    
    public bool screenshot = false;
    
    public int superSample = 2;

    void Start()
    {
    
    }

    void Update() 
    {
        if(!screenshot)
            return;
        
        screenshot = false;
			
		ScreenCapture.CaptureScreenshot( System.Guid.NewGuid().ToString() + ".png", superSample);
	}
}
