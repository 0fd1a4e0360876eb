/*
 * Highlights the saved map choice on a set of map point images and tells PlayManager which city to
 * load. Outside the PlayOne scene, Start shows the saved choice, first saving map 2 if none
 * exists. In PlayOne it shows every point unselected. SelectPoint saves a new choice and
 * highlights only that point.
 */
using UnityEngine;
using UnityEngine.UI; 
using UnityEngine.SceneManagement;

public class MapSelection : MonoBehaviour 
{
    public Sprite Selected; 
    public Sprite UnSelected; 
    public Image[] MapPoint;
    /// <summary>
    /// Default map index, used when no choice is saved. It must be a valid index into MapPoint.
    /// </summary>
    int MapSelected = 2;
	
    void Start()
    {
        if (SceneManager.GetActiveScene().name != "PlayOne")
        {
            if(!PlayerPrefs.HasKey("MapSelected"))
            {
                MapSelected = 2;
                PlayerPrefs.SetInt("MapSelected", MapSelected); 
                MapPoint[MapSelected].sprite = Selected; 
            }    
            else
            {
                MapSelected = PlayerPrefs.GetInt("MapSelected");
                MapPoint[MapSelected].sprite = Selected; 
            }
        }
        else
        {
             // In PlayOne no point is highlighted, but the saved choice still picks the city
             // below.
             for (int i = 0; i < MapPoint.Length; i++)
             {
                 MapPoint[i].sprite = UnSelected;
                 if (SceneManager.GetActiveScene().name == "PlayOne")
                 {
                 }
             }
        }
        // Maps saved index to city: 0 to 1, 1 to 3, 2 to 0, 3 to 2. Any other value selects no
        // city. An unsaved key reads as the default map, 2.
        int MapSelectedIns = PlayerPrefs.GetInt("MapSelected", MapSelected);

        if (MapSelectedIns == 0)
        {
            PlayManager.instance.CitySelected(1);
        }
        else if (MapSelectedIns == 1)
        {
            PlayManager.instance.CitySelected(3);
        }
        else if (MapSelectedIns == 2)
        {
            PlayManager.instance.CitySelected(0);
        }
        else if (MapSelectedIns == 3)
        {
            PlayManager.instance.CitySelected(2);
        }
    }
    public void SelectPoint(int Num)
    {
        for (int i = 0; i < MapPoint.Length; i++)
        {
            MapPoint[i].sprite = UnSelected;
            if (SceneManager.GetActiveScene().name == "PlayOne")
            {
            }
        }
        // The saved choice affects the city only the next time Start runs. Num must be a valid
        // index into MapPoint.
        PlayerPrefs.SetInt("MapSelected", Num); 
        MapPoint[Num].sprite = Selected;
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            MapPoint[Num].enabled = true;
        }
    }
}
