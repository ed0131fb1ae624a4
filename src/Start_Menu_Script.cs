/*
 * Requests a banner and an interstitial on start and pulses the loading text; StartGameplay
 * destroys both ads, shows the text, and loads scene 1 after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Start_Menu_Script : MonoBehaviour {



    GoogleMobileAdsDemoScript adsScript = new GoogleMobileAdsDemoScript();


    [SerializeField] Text loading;
	// Use this for initialization
	void Start () {

        adsScript.RequestBanner();
        adsScript.RequestInterstitial();
    }

    // Update is called once per frame
    void Update () {

        // PingPong moves alpha from 0 to 1 and back every two seconds; at Time.time 1.5 the alpha
        // is 0.5.
        loading.color = new Color(loading.color.r, loading.color.g, loading.color.b, Mathf.PingPong(Time.time, 1));

    }

    public void StartGameplay()
    {

        adsScript.interstitial.Destroy();
        adsScript.bannerView.Destroy();

        loading.gameObject.SetActive(true);

        StartCoroutine(LoadNewScene());
    

    }


    public void ExitApp()
    {
        Application.Quit();
    }

    public void VideoAd()
    {
        adsScript.RequestInterstitial();
        adsScript.ShowInterstitial();
    }



    IEnumerator LoadNewScene()
    {
        yield return new WaitForSeconds(3); ;

        // Build index 1; the loop only keeps the coroutine alive until loading finishes.
        AsyncOperation async = Application.LoadLevelAsync(1);


        while (!async.isDone)
        {
   
            yield return null;
        }
    }
    }
