/*
 * Runs one timed special offer that survives restarts by keeping its flag, start time and duration
 * in PlayerPrefs. Start restores a saved offer or creates a new one, Update counts it down as
 * HH:MM:SS into offerTimeLeftText and PlayManager's offer timer, and DestroyLastOffer hides the
 * offer button and clears the saved flag. FixedUpdate shows seconds since startup in RealTime.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class RealTimeCounts : MonoBehaviour {

	public Text RealTime;
	public Text GameCountDown;

    //special offers
    private bool anyOffersCurrently;

    [Tooltip("The UI to be shown when there is an offer available")]
    public GameObject offerUI;

    [Tooltip("The UI to be shown when there is an offer available")]
    public GameObject specialOfferWindow;

    public Text offerTimeLeftText;
    DateTime offerStartTime;
    /// <summary>
    /// CreateOffer sets 12 to 72 hours in steps of 12; CheckForLastOffer reloads it from OFFER_DUR.
    /// </summary>
    public int offerDurationHours;

    public string specialOfferBike = "BIG SAVINGS!! GET 40% OFF";

    #region MBEHAVIOUR

    void Start() {
        // The flag is raised first so CheckForLastOffer can clear it if the saved offer has
        // expired.
        if (PlayerPrefs.GetInt("OFFER_AVAIL") == 1) {
            anyOffersCurrently = true;
            CheckForLastOffer();
        }

        else {
            CreateOffer();
        }

        SetOfferWindowOn(false);
    }

    private void FixedUpdate() {


	    RealTime.text = Time.realtimeSinceStartup.ToString();

    }

    void Update() {
        // Pressing T ends the running offer early.
        if (Input.GetKeyDown(KeyCode.T)) {
            if (anyOffersCurrently) {
                DestroyLastOffer();
            }

            else {
                Debug.Log("NO OFFERS TO DESTROY!");
            }
        }
        
        if (!anyOffersCurrently)
        return;

        DateTime playerOfferTime = DateTime.Now;
        TimeSpan total = playerOfferTime.Subtract(offerStartTime);

        // Whole elapsed hours are compared, so a 12-hour offer ends once 12 full hours have
        // passed.
        if ((int)total.TotalHours >= offerDurationHours) {
            DestroyLastOffer();
        }

        else {

            // The minus one and the 59s count to the end of the current hour: 24 hours offered
            // with 1h 20m 05s elapsed gives 22, 39 and 54, shown as 22:39:54.
            int hoursleft = ((offerDurationHours - (int)total.TotalHours) -  1);
            string hoursleftText = string.Empty;
            
            int minutesleft = (59 - total.Minutes);
            string minuteleftText = string.Empty;
            
            int secondsleft = (59 - total.Seconds);
            string secondsleftText = string.Empty;
            

            if (hoursleft >= 10) {
                hoursleftText = hoursleft.ToString();
            }

            else {
                hoursleftText = "0" + hoursleft.ToString();
            }

            if (minutesleft >= 10) {
                minuteleftText = minutesleft.ToString();
            }

            else {
                minuteleftText = "0" + minutesleft.ToString();
            }

            if (secondsleft >= 10) {
                secondsleftText = secondsleft.ToString();
            }

            else {
                secondsleftText = "0" + secondsleft.ToString();
            }

            offerTimeLeftText.text = hoursleftText + ":" + minuteleftText + ":" + secondsleftText;
        }
        // Also runs on the expiry frame, copying the last countdown shown.
        PlayManager.instance.SpacialOfferTimer.text = offerTimeLeftText.text;
    }
    #endregion

    #region OFFER CREATION

    void CreateOffer() {
        
        if (!anyOffersCurrently) {
            PlayManager.instance.SpacialOfferButton.SetActive(true);
            anyOffersCurrently = true;
            offerStartTime = DateTime.Now;
            // Stored in the invariant culture's DateTime text form, so CheckForLastOffer parses it
            // back the same way whatever the device's regional format is.
            PlayerPrefs.SetString("OFFER_START", offerStartTime.ToString(CultureInfo.InvariantCulture));
            Debug.Log("Created a new offer at : " + offerStartTime);
            PlayerPrefs.SetInt("OFFER_AVAIL", 1);
            // Range(int, int) excludes 7, so the duration is 12 to 72 hours.
            int rand = UnityEngine.Random.Range(1, 7);
            Debug.Log("The offer was created for duration of " + (12 * rand) + " hours");
            offerDurationHours = (12 * rand);
            PlayerPrefs.SetInt("OFFER_DUR", (12 * rand));
        }
    }

    void CheckForLastOffer() {
        Debug.Log("Found an old offer!");
        offerDurationHours = PlayerPrefs.GetInt("OFFER_DUR", 0);
        string lastOfferStart = PlayerPrefs.GetString("OFFER_START", string.Empty);
        offerStartTime = Convert.ToDateTime(lastOfferStart, CultureInfo.InvariantCulture);

        DateTime playerOfferTime = DateTime.Now;
        TimeSpan total = playerOfferTime.Subtract(offerStartTime);

         // Ends an offer that expired while the game was closed, with the same whole-hour test as
         // Update.
         if ((int)total.TotalHours >= offerDurationHours) {
            DestroyLastOffer();
        }
    }

    /// <summary>
    /// The cleared flag is saved, so the next Start creates a fresh offer; OFFER_START and
    /// OFFER_DUR stay until then.
    /// </summary>
    public void DestroyLastOffer() {
        PlayManager.instance.SpacialOfferButton.SetActive(false);
        anyOffersCurrently = false;
        PlayerPrefs.SetInt("OFFER_AVAIL", 0);
    }

    public void SetOfferWindowOn(bool flag) {
        specialOfferWindow.SetActive(flag);
    }
    #endregion
}
