using UnityEngine;
using UnityEngine.UI;

public class WelmeZoAdsManager : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}


    /// <summary>
    /// Rewarded-ad hook; its body is empty, so calls have no effect.
    /// </summary>
    public void showRewardedUnityAds()
    {
    }

}
