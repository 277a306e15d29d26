/*
 * Shows a loading overlay, resets the level's win and fail flags, initializes and loads an
 * interstitial ad, then additively loads the current level's scene and hides the overlay one
 * second later.
 */
using System.Collections;
using UnityEngine;

public class City : MonoBehaviour {

    public GameObject menuLoading;

    void Awake() {
        Shader.WarmupAllShaders();
        menuLoading.SetActive(true);
    }
    void Start () {

        menuLoading.SetActive(true);
        GameData.win = false;
        GameData.failed = false;
        AdmobAd.Instance().Init("YOUR_ADMOB_AD_UNIT_ID");
        AdmobAd.Instance().LoadInterstitialAd();
        Debug.Log("ShowADS!!");

        Application.LoadLevelAdditiveAsync("Scene_Level" + GameData.currentLevel);
        StartCoroutine(WaitForLoad());
    }

    public IEnumerator WaitForLoad() {
        // The overlay hides after a fixed one-second wait, not when the additive scene load
        // finishes.
        yield return new WaitForSeconds(1.0f);
        menuLoading.SetActive(false);
    }
}
