/*
 * Loads all Texture2D assets under Resources gui/ into a shared static array on Awake, and records
 * screen size, scale against 1024x768 (2048 wide gives 2) and the saved Controls choice.
 */
using UnityEngine;
using System.Linq;

public class ChangeTexture : MonoBehaviour {

    public int screenWidth;
	public int screenHeight;
	public static Texture2D[] SteeringTextures;
    public int control;

    private float scaleX;
    private float scaleY;

    void Awake () {
		SteeringTextures = Resources.LoadAll ("gui/", typeof(Texture2D)).Cast<Texture2D>().ToArray();
		screenWidth = Screen.width;
		screenHeight = Screen.height;
        scaleX = Screen.width / 1024f;
        scaleY = Screen.height / 768f;
        control = PlayerPrefs.GetInt("Controls",0);

    }
}
