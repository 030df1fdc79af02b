/*
 * Drives a two-part vertical bar by scaling and shifting barBottom and barTop in opposite
 * proportion to one fraction p; init must run first so the base sizes exist.
 */
using UnityEngine;

public class MGVerticalPercentageBar : MGBaseObject
{
	public GameObject barTop;
	public GameObject barBottom;
	
	public Color topColor;
	public Color bottomColor;
	
	private float _baseHeight;
	private float _baseWidth;

	/// <summary>
	/// Sizes come from barBottom's world-space renderer bounds, so they capture its scale at init
	/// time; w and h report these fixed values.
	/// </summary>
	public override void init()
	{
		base.init();
		_baseWidth = barBottom.GetComponent<Renderer>().bounds.size.x;
		_baseHeight = barBottom.GetComponent<Renderer>().bounds.size.y;
	}
	
	public override float w
	{
		get { return _baseWidth; }
	}
	
	public override float h
	{
		get { return _baseHeight; }
	}
	
	public void setTopColor(Color inColor)
	{
		MeshFilter meshFilter = barTop.GetComponent<MeshFilter>();
		if(meshFilter){
			// If the mesh has no vertex colors this array is empty and nothing changes.
			var colors = meshFilter.mesh.colors;
			for(int i = 0; i < colors.Length; i++){
				colors[i] = inColor;
			}
			meshFilter.mesh.colors = colors;
		}
	}
	
	public void setBottomColor(Color inColor)
	{
		MeshFilter meshFilter = barBottom.GetComponent<MeshFilter>();
		if(meshFilter){
			var colors = meshFilter.mesh.colors;
			for(int i = 0; i < colors.Length; i++){
				colors[i] = inColor;
			}
			meshFilter.mesh.colors = colors;
		}
	}
	
	public void setPercentage(float p)
	{
		// With _baseHeight 100 and p 0.25, the bottom part scales to 0.25 at y 37.5 and the top
		// part to 0.75 at y -12.5.
		barBottom.transform.localScale = new Vector3(1, p, 1);
		barBottom.transform.localPosition = new Vector3(0, _baseHeight*0.5f*(1.0f-p), 0);
		
		barTop.transform.localScale = new Vector3(1, (1-p), 1);
		barTop.transform.localPosition = new Vector3(0, -_baseHeight*0.5f*p, 0);
	}
}
