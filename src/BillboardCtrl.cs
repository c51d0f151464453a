/*
 * Shows one cell of a texture grid on a billboard material and steps down the rows of a fixed
 * column over time. init creates an unlit material, hands it to the BillboardMaterial renderers
 * and starts Seq. setTexture checks the grid, sets scale and column offset, and installs the
 * texture. Seq idles while there is no texture or only one row. Otherwise it waits each row's
 * duration, then jumps or smoothly rolls to the next row, wrapping after the last.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class BillboardCtrl : MonoBehaviour
{
    public BillboardMaterial materialScript;
    public Material material;
    private int[] _regions;
    private float[] _yDurations;
    private float _xOffset;
    private int _ix;
    private float _rollDuration;
    /// <summary>
    /// regions is rows then columns. For example, {4,2} with xIndex 1 gives scale (0.5, 0.25) and x
    /// offset 0.5, and needs four yDurations.
    /// </summary>
    public virtual void  setTexture(Texture2D tex, int[] regions, float[] yDurations, int xIndex){
		if (regions[0] < 1 || regions[1] < 1)
			throw new Exception("texture regions vector must be at least 1x1, got "+regions[0]+"x"+regions[1]);
		if (yDurations.Length != regions[0])
			throw new Exception("wrong number of elements in texture yDurations vector, expected "+regions[0]+", got "+yDurations.Length);
		if (xIndex < 0 || xIndex >= regions[1])
			throw new Exception("texture xIndex value "+xIndex+" is out of range");
        
		material.mainTextureScale = new Vector2(1f/regions[1],1f/regions[0]);
		_regions = regions;
		_yDurations = yDurations;
		_ix = 0;
		_xOffset = xIndex*1f/regions[1];
		setTextureOffset(_ix);
		material.mainTexture = tex;
	}
    
    
    public virtual Texture  getTexture  (){
		return material.mainTexture;
	}
    
    public virtual void  init  ( float rollDuration ){
		 material = new Material(Shader.Find("Unlit/Texture"));
		materialScript.setMaterial(material);
        // A zero or negative roll duration makes rows switch instantly.
        _rollDuration = (rollDuration <= 0) ? 0.0f : rollDuration;
        StartCoroutine(Seq());
	}
    
    public virtual IEnumerator  Seq  (){
		while (true) {
			if (material.mainTexture == null)
				yield return null;
			else if (_regions[0] == 1)
				yield return null;
			else {
				yield return new WaitForSeconds(_yDurations[_ix]);
				if (_rollDuration <= 0)
				{
					setTextureOffset(_ix + 1);
					yield return null;
				}
				else
				{
					float tStart = Time.time;
					float ix = 0f;
					while (ix < _ix + 1)
					{
						ix = Mathf.SmoothStep(_ix, _ix + 1, (Time.time - tStart) / _rollDuration);
						setTextureOffset(ix);
						yield return null;
					}
				}
				_ix++;
				_ix %= _regions[0];
			}
		}
	}
    
	private void setTextureOffset(float ix)
	{
		// UV origin is bottom-left, so row 0 is at the top. With 4 rows, ix 0 gives y offset 0.75
		// and ix 3 gives 0.
		material.mainTextureOffset = new Vector2(_xOffset, (_regions[0] - 1 - ix) / _regions[0]);
	}

}
