// Stands in for the Chartboost ads plugin: it tells the title screen (the main camera's intro) whether an
// interstitial ad is ready, through intro.interstitialDispo. No ad network is reached here, so no ad is
// ever ready and the ad button stays hidden.
using UnityEngine;

public class Chartboost : MonoBehaviour
{
	public virtual void Start()
	{
		Camera.main.SendMessage("interstitialDispo", false);
	}
}
