using UnityEngine;
using UnityEngine.UI;



public class MiniMapManager : MonoBehaviour {


	public GameObject _mapCamera;

	public GameObject _mainTruck;





	// Use this for initialization

	void Start () 

	{

		

		_mapCamera = GameObject.FindGameObjectWithTag("miniMapCamera");


	

	
		
	}



	// Update is called once per frame

	void Update () 
	{

	}

	public void SetCameraChild () {

			_mainTruck = GameObject.FindGameObjectWithTag("mainTruck");
			
			// Must run after the truck exists, since the tag lookup finds nothing before then.
			// Parenting makes the map camera follow the truck.
			_mapCamera.transform.SetParent(_mainTruck.transform);


	}

}
