using System;
using UnityEngine.Advertisements;

/// <summary>
/// Ads through UnityEngine.Advertisements. ShowingVideo stays set from a reward video's start until
/// its reward clears it.
/// </summary>
public static class EaMonetization {
    const string rewardedVideo = "rewardedVideo";

    public static bool ShowingVideo;

    public static bool isRewardVideoAvaiable {
        get { return Advertisement.IsReady(rewardedVideo); }
    }

    public static void Show(AdType type) {
        if (Advertisement.IsReady(type.ToString()))
            Advertisement.Show(type.ToString());
    }

    /// <summary>
    /// The reward runs only when the video finishes.
    /// </summary>
    public static void ShowRewardVideo(Action onFinished) {
        ShowingVideo = true;
        Advertisement.Show(rewardedVideo, new ShowOptions {
            resultCallback = result => {
                if (result == ShowResult.Finished)
                    onFinished();
            }
        });
    }
}
