/*
 * Puts a single material on a billboard's front and back renderers: the front through
 * sharedMaterial, the back through material.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BillboardMaterial : MonoBehaviour
{
    public MeshRenderer frontRenderer;
    public MeshRenderer backRenderer;
    public virtual void  setMaterial(Material sharedMat){
		frontRenderer.sharedMaterial = sharedMat;
		backRenderer.material = sharedMat;
	}

}
