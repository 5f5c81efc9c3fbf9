using UnityEngine;

public class ShowAd : MonoBehaviour {

	 /// <summary>
	 /// Counts every enable, so an interstitial shows on the 3rd, 6th, 9th... enable. A missing key
	 /// starts the count at 0.
	 /// </summary>
	 void OnEnable() {
        int ads = PlayerPrefs.GetInt("ads", 0);
        ads++;
        if (ads % 3 == 0) {
            AppLovin.ShowInterstitial();
        }
        PlayerPrefs.SetInt("ads", ads);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
