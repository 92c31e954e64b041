using UnityEngine;

public class splashmanager : MonoBehaviour 
{
    /// <summary>
    /// Static, so it survives scene loads; it stays 0 until change sets it.
    /// </summary>
    public static int firsttime =0;
	// Use this for initialization
	void Start () 
    {       
        if (firsttime==0)
        {        
            // Find sees only active objects; a missing Camera or GUI throws here.
            GameObject.Find("Camera").SetActive(false);
            GameObject.Find("GUI").SetActive(false);
            Application.LoadLevel("SplashScreen");
        
		}
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    void DontDestroyOnLoad () {
    
    }
}
