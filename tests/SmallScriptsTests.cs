/*
 * Tests the small behaviours on scene objects: the showcase camera's orbit, the oblique
 * projection, the sign that faces the camera, the minimap camera riding with the truck and the
 * exit-ad sprite picker. The two purchase follow-ups fail when typed as commands but work when
 * called directly: one unlocks the mission buttons and the other adds coins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The small scripts on scene objects, and the two steps that follow a store purchase.</summary>
public class SmallScriptsTests : SceneTest
{
    /// <summary>
    /// Compass heading in degrees on the XZ plane, measured from +Z toward +X. For example, +Z
    /// gives 0 and +X gives 90.
    /// </summary>
    static float Heading(Vector3 v) { return (float)(Math.Atan2(v.x, v.z) * 180 / Math.PI); }

    [Fact]
    public void ShowcaseCameraOrbitsTheTruck()
    {
        Run("tick 0.1");
        var cam = Named("ShowcaseCamera").transform;
        float before = Heading(cam.position - Truck.transform.position);
        Run("tick 1");
        // After one second the camera's heading around the truck has changed by -10 degrees. The
        // comparison rounds to one decimal place.
        Assert.Equal(-10f, Heading(cam.position - Truck.transform.position) - before, 1);
    }

    [Fact]
    public void ObliqueFrustumSkewsTheMainCamera()
    {
        Run("tick 0.1");
        var frustum = UnityEngine.Object.FindObjectOfType<CameraObliqueFrustum>();
        // Both skew entries of the projection start at 5.
        Assert.Equal(5f, Camera.main.projectionMatrix[0, 2]);
        Assert.Equal(5f, Camera.main.projectionMatrix[1, 2]);
        frustum.horizOblValue = 2;
        Run("tick 0.1");
        // A new horizOblValue has no effect on its own until LateUpCall is set, after which entry
        // [0,2] becomes 2.
        Assert.Equal(5f, Camera.main.projectionMatrix[0, 2]);
        frustum.LateUpCall = true;
        Run("tick 0.1");
        Assert.Equal(2f, Camera.main.projectionMatrix[0, 2]);
    }

    [Fact]
    public void SignLooksAtTheMainCamera()
    {
        Run("tick 0.1");
        var sign = Named("Sign").transform;
        var toCamera = Camera.main.transform.position - sign.position;
        // The sign's forward heading must match the heading toward the camera, rounded to one
        // decimal place.
        Assert.Equal(Heading(toCamera), Heading(sign.rotation * Vector3.forward), 1);
    }

    [Fact]
    public void MapCameraRidesWithTheTruck()
    {
        Run("call PlayManager.SceneTwo", "tick 0.1", "call MiniMapManager.SetCameraChild");
        var mapCamera = GameObject.FindGameObjectWithTag("miniMapCamera").transform;
        Assert.Equal(GameObject.FindGameObjectWithTag("mainTruck").transform, mapCamera.parent);
        var offset = mapCamera.position - Truck.transform.position;
        Run("go Depot 3");
        // Once parented to the truck, the map camera keeps the same offset after the truck jumps
        // to depot 3.
        Assert.Equal(Truck.transform.position + offset, mapCamera.position);
    }

    [Fact]
    public void ExitAdShowsOneOfItsSpritesEachTime()
    {
        Run("tick 0.1");
        var ad = Named("ExitAd").GetComponent<RandomSelect>();
        var seen = new HashSet<string>();
        // Thirty openings of the exit panel must each pick a sprite from ExitAdImage, and they
        // must produce more than one distinct sprite.
        for (int i = 0; i < 30; i++)
        {
            PM.ExitPanel.SetActive(true);
            Assert.Contains(ad.ExitAd.sprite, ad.ExitAdImage);
            seen.Add(ad.ExitAd.sprite.name);
            PM.ExitPanel.SetActive(false);
        }
        Assert.True(seen.Count > 1);
    }

    [Fact]
    public void StepsAfterAPurchaseOpenJobsAndAddCoins()
    {
        Run("call PlayManager.SceneTwo", "tick 1", "go Depot 0", "tick 1");
        // Commands.Execute is used instead of Run because these calls are expected to print an
        // error line, which Run would reject. Money stays at 200.
        Assert.Contains("error:", Commands.Execute("call PlayManager.UnclockAllJobs"));
        Assert.Contains("error:", Commands.Execute("call PlayManager.GetMoreGold 300"));
        Assert.Equal(200, PlayerPrefs.GetInt("MyMoney"));

        // Called directly, the method makes every mission button clickable and hides each button's
        // fourth child.
        PM.UnclockAllJobs();
        Assert.All(UnityEngine.Object.FindObjectsOfType<MissionButtonScript>(), b =>
        {
            Assert.True(b.clickableTrue && b.GetComponent<Button>().interactable);
            Assert.False(b.transform.GetChild(3).gameObject.activeSelf);
        });
        // Money goes from 200 to 500 (200 plus 300), and the gold label matches.
        PM.GetMoreGold(300);
        Assert.Equal(500, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal("500", PM.GoldText.text);
    }
}
