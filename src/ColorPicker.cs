/*
 * Each frame, casts a ray from the mouse and, when it hits the object named ColorPicker, samples
 * that object's texture under the cursor and applies the colour to the car's shared material.
 */
using UnityEngine;

public class ColorPicker : MonoBehaviour {
	
	public Texture2D ColorMap;
	public MeshRenderer car;
	
	public CarSelect carIndexValue;
	
	public string namedColor;
	
	public Color color;
	
	public Material material;
	
	public int materialIndex;
	
	// Use this for initialization
	void Start () 
	{
		ColorMap = gameObject.GetComponent<MeshRenderer>().material.mainTexture as Texture2D;
	}
	
	// Update is called once per frame
	void Update () 
	{
		RaycastHit hit;
    	Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

    	if (Physics.Raycast(ray, out hit))
    	{
    		if(hit.transform.gameObject.name == "ColorPicker")
    		{
	        	var pixelUV = hit.textureCoord;
	        	// UV runs 0..1 and is scaled to pixels: on a 256x256 map, UV (0.5, 0.25) samples
	        	// pixel (128, 64).
	        	pixelUV.x *= ColorMap.width;
	        	pixelUV.y *= ColorMap.height;
	       		Color tmpColor = ColorMap.GetPixel((int)pixelUV.x, (int)pixelUV.y);
	        	// Setting the shared material changes every renderer that uses it, not just this
	        	// car.
	        	car.sharedMaterial.SetColor("_Color",tmpColor);
    		}   		
    	}
	}
}
