/*
 * Skews the main camera's view frustum at start, and again every frame when LateUpCall is set.
 */
using UnityEngine;

public class CameraObliqueFrustum : MonoBehaviour 
{
	public bool DebugCheck;
	public bool LateUpCall;
	
	public float horizOblValue = 5f;
	public float  vertOblValue = 5f;

    void Start()
	{
		SetObliqueness(horizOblValue, vertOblValue);
	}
	void LateUpdate()
	{
		if(LateUpCall)
		SetObliqueness(horizOblValue, vertOblValue);
	}
	
	void SetObliqueness(float horizObl, float vertObl) 
	{
		if(DebugCheck)
			Debug.Log("horizObl = " + horizObl + " vertObl = " + vertObl);
		
		Matrix4x4 mat = Camera.main.projectionMatrix;
		// Entries [0,2] and [1,2] shift the projection centre sideways and vertically, which makes
		// the frustum oblique.
		mat[0, 2] = horizObl;
		mat[1, 2] = vertObl;
		Camera.main.projectionMatrix = mat;
	}
}
