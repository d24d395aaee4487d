// The start: plays Unity's part (UnityEngine.Host.Frame runs a frame) and makes the game's calls.
using UnityEngine;

Adunion4Unity ad = Adunion4Unity.Instance;
// One frame before any call, so the game's first frame has run.
Host.Frame(0);

// An interstitial, and a rewarded video whose callback shows the reward message.
ad.ShowFullScreenAd("1");
AdVedioCallBack.Instance.SetCallback(done => ad.ShowVideoRewardDlg(100, 20));
ad.ShowVideoAd("14");
// Three quarter-second frames let the half-second interstitial and the video's answer arrive.
for (int frame = 0; frame < 3; frame++)
    Host.Frame(0.25f);

// A purchase: the billing stand-in answers unpaid, and nothing is granted.
AdPayCallback.Instance.SetCallback(paid => Debug.Log("+++ Granted the starter pack"));
ad.Pay("com.zalnoro.sniper3d.starterpack");
Host.Frame(0.25f);
