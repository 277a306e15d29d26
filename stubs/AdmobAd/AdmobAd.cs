// Stand-in for the AdmobAd ad service, not rebuilt: it records Init and the interstitial loads and
// shows no ad.
public class AdmobAd
{
	internal static AdmobAd instance;
	public string adUnitId;
	public int interstitialLoads;

	public static AdmobAd Instance() => instance ??= new AdmobAd();

	public void Init(string id) => adUnitId = id;

	public void LoadInterstitialAd() => interstitialLoads++;
}
