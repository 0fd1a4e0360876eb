// Stand-ins for the outside kits that the scripts use: DOTween's animation component, the vehicle
// kit's classes (RCC*) and the minimap kit (bl_MiniMap, bl_MiniMapItem). Not the kits' code: plain
// stand-ins written from the scripts' calls; nothing is animated, driven or drawn.
using System.Reflection;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>A UI page's tween: it only keeps which way it last played.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public bool hasOnComplete;
        /// <summary>"forward", "backwards" or "rewound".</summary>
        public string played = "none";
        public void DOPlayForward() { played = "forward"; }
        public void DOPlayBackwards() { played = "backwards"; }
        public void DORestart(bool fromHere) { played = "rewound"; }
    }
}

/// <summary>The vehicle's controller: plain fields that the driver and the scripts set.</summary>
public class RCCCarControllerV2 : MonoBehaviour
{
    public bool engineRunning;
    public float speed;
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;
    public bool headLightsOn;
}

public class RCCCarCamera : MonoBehaviour
{
    public static RCCCarCamera instance;
    public Transform playerCar;
    void Awake() { instance = this; }
}

public class RCCCarChange : MonoBehaviour
{
    public static RCCCarChange instance;
    public RCCCarControllerV2[] vehicles = new RCCCarControllerV2[1];
    void Awake() { instance = this; }
    /// <summary>The camera follows the first vehicle.</summary>
    public void SelectClick()
    {
        if (vehicles[0] != null && RCCCarCamera.instance != null) RCCCarCamera.instance.playerCar = vehicles[0].transform;
    }
}

public class RCCCamManager : MonoBehaviour
{
    /// <summary>Shows the player truck's passenger view while its PassangerViewShow is set, and hides it otherwise.</summary>
    public void PassangerCamera()
    {
        var player = GameObject.FindGameObjectWithTag("Player");
        if (player == null) return;
        foreach (var c in player.components)
        {
            var show = c.GetType().GetField("PassangerViewShow");
            var view = c.GetType().GetField("PassangerView");
            if (show == null || view == null) continue;
            var viewObject = view.GetValue(c) as GameObject;
            if (viewObject != null) viewObject.SetActive((bool)show.GetValue(c));
        }
    }
}

public class RCCCameraOrbit : MonoBehaviour { }

public class RCCTruckTrailer : MonoBehaviour
{
    public Transform COM;
}

public class bl_MiniMap : MonoBehaviour
{
    public static bl_MiniMap instance;
    public static bool isFullScreen;
    public GameObject m_Target;
    void Awake() { instance = this; }
    static bl_MiniMap() { StandIn.Host.ResetStatics += () => isFullScreen = false; }
}

/// <summary>An icon on the minimap.</summary>
public class bl_MiniMapItem : MonoBehaviour
{
    public bool iconShown = true;
    public void ShowItem() { iconShown = true; }
    public void HideItem() { iconShown = false; }
    public void DestroyItem(bool inmediate) { iconShown = false; Destroy(this); }
}
