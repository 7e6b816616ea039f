/*
 * Swaps city materials between day and night textures. The static reference set in Start lets
 * other scripts call either mode.
 */
using UnityEngine;

public class ModeChange : MonoBehaviour
{

	public static ModeChange _obj_ModeChange;

	// Materials...
	public Material[] CityMaterials;
	public Texture2D[] NightTextures;
	public Texture2D[] DayTextures;


    private int _counter;
	
	

	private void Start ()
	{
		
		// Singlton...
		_obj_ModeChange = this;
	}
	
	
	public void SetMode_Day()
	{

        _counter = 0;

		// Material i gets texture i, so each texture array must be at least as long as
		// CityMaterials.
		foreach(Material _material in CityMaterials)
		{

            _material.mainTexture = DayTextures[_counter];

            _counter ++;
		}
	}
	
	
	
	
	public void SetMode_Night()
	{

        _counter = 0;

        foreach (Material _material in CityMaterials)
		{
			
            _material.mainTexture = NightTextures[_counter];

            _counter++;
		}
	}
	
}
