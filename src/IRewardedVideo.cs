/*
 * Rewarded video contract: check readiness, cache, then show with a bool result callback.
 */
using System;

public interface IRewardedVideo : IAdBase {

	bool isRewardedVideoReady();

	void cacheRewardedVideo();

	void showRewardedVideo(Action<bool> success);

}
