/*
 * Drives a full game session through text commands (waits, clicks on scene paths and drags from
 * one path to another) and checks what comes out: the printed console lines, on-screen texts,
 * whether objects are shown, and static game state read directly. Each test opens its own
 * GameSession in a using declaration, so it is disposed when the test method returns. The printed
 * lines it looks for include "youappi: show" plus a unit id, which the YouAppi ad client prints on
 * each show of a loaded unit, and lines starting "play games:". Some tests also set static
 * members, such as a YouAppi ready flag, or call GameDataManager.UpdateGold, to steer the game
 * down one branch.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Ads, the online game service and the Zapr bridge.
/// </summary>
public class AdsTests
{
    [Fact]
    public void RewardedAdsPayFreeCoinsDoubleCoinsAndTheBonusDepositOnceEach()
    {
        using GameSession game = new GameSession();
        // The trailing space keeps this from matching the Interstitial_video unit, whose printed
        // line has no space after "Interstitial".
        Assert.Contains("youappi: show Interstitial ", game.Run("wait 3.2", "click Canvas/Title/Play"));
        Assert.Contains("youappi: show RewardedAds", game.Run("click Canvas/StageSelect/FreeCoin"));
        Assert.Equal(500, GameDataManager.TotalCoinCollect);

        // The bonus deposit is also paid through an ad, but its 5000 goes to the savings progress,
        // so the coin total must stay at the 500 the free-coin ad brought.
        game.Run("click Canvas/StageSelect/Savings", "click Canvas/Achievement/Deposit", "click Canvas/Achievement/Confirm/Bonus", "wait 3.5");
        Assert.Equal("5000/10000000", game.Text("Canvas/Achievement/ProgressText"));
        Assert.Equal(500, GameDataManager.TotalCoinCollect);

        game.Run("click Canvas/Achievement/Back", "click Canvas/StageSelect/Stages/#0", "click Canvas/StageConfirm/Start", "wait 0.5",
            "drag Canvas/InGame/Stove Canvas/InGame/Desks/Desk0/Bowl", "drag Canvas/InGame/Toppings/Topping0 Canvas/InGame/Desks/Desk0/Bowl",
            "drag Canvas/InGame/Desks/Desk0/Bowl Canvas/InGame/Seats/Seat0", "click Canvas/InGame/Seats/Seat0/Coin");
        // Adds 15 through the event hook and then asks whether the stage is finished; the
        // six-second wait comes before the result screen is read.
        EventManager.AddCoinMethod(15);
        StageManager.Instance.CheckIfGameFinish();
        game.Run("wait 6");
        // The savings screen set the first milestone's 5% tips, so the customer paid 15.75.
        Assert.Equal(530.75f, GameDataManager.TotalCoinCollect);
        Assert.Equal("262", game.Text("Canvas/Result/DoubleCoin/After"));
        // Watching the ad raises the total from 530.75 to 661.5, a gain of 130.75, and afterwards
        // the earnings text must match the 262 offered before the ad.
        game.Run("click Canvas/Result/DoubleCoin/Watch");
        Assert.Equal(661.5f, GameDataManager.TotalCoinCollect);
        Assert.False(game.Shown("Canvas/Result/DoubleCoin"));
        Assert.Equal("262", game.Text("Canvas/Result/Earnings"));
    }

    [Fact]
    public void WithoutAYouAppiVideoTheRewardedAdGoesToUnityAdsAndPaysThroughItsCallback()
    {
        using GameSession game = new GameSession().ToStageSelect();
        // With the YouAppi rewarded flag cleared, the controller must still report a rewarded ad
        // ready, and the click must reach Unity Ads and not YouAppi while still paying the reward.
        YouappiWrapper._youappiRewardedAdsReady = false;
        Assert.True(AdMobController.Instance.isRewardedAdsReady());
        string output = game.Run("click Canvas/StageSelect/FreeCoin");
        Assert.Contains("unity ads: show rewardedVideo", output);
        Assert.DoesNotContain("youappi: show RewardedAds", output);
        Assert.Equal(500, GameDataManager.TotalCoinCollect);
        Assert.Contains("Rewarded ad on Unity Ads for BONUS_COIN", game.Text("Game/AdLog"));
    }

    [Fact]
    public void TheBonusRollGivesOnlyItsTiersAndMostlyTheSmallest()
    {
        using GameSession game = new GameSession().ToStageSelect();
        game.Run("click Canvas/StageSelect/Savings");
        // Rolls the bonus 2000 times on one screen; 1700 to 1860 of them is 85% to 93% for the
        // 5000 tier, and 160 to 260 is 8% to 13% for 10000, which leaves at most 140 rolls for the
        // three largest tiers.
        int[] rolls = Enumerable.Range(0, 2000).Select(i =>
        {
            UIAchievement.Instance.CheckBonus();
            return (int)UIAchievement.Instance._randomRewards;
        }).ToArray();
        Assert.All(rolls, r => Assert.Contains(r, new[] { 5000, 10000, 20000, 50000, 100000 }));
        Assert.InRange(rolls.Count(r => r == 5000), 1700, 1860);
        Assert.InRange(rolls.Count(r => r == 10000), 160, 260);
        // The amount on the bonus panel must show the last roll, so the display follows each roll.
        Assert.Equal(rolls.Last().ToString(), game.Text("Canvas/Achievement/Confirm/Bonus/Amount"));
    }

    [Fact]
    public void TheWrapperFlagsFollowLoadsAndShows()
    {
        using GameSession game = new GameSession();
        // Right after start the rewarded and interstitial video units are ready but the plain
        // interstitial is not, and it is still not ready after the walk to stage select that
        // showed it.
        Assert.True(YouappiWrapper._youappiRewardedAdsReady);
        Assert.True(YouappiWrapper._youappiInterstitialVideoAdsReady);
        Assert.False(YouappiWrapper._youappiInterstitialAdsReady);
        game.ToStageSelect();
        Assert.False(YouappiWrapper._youappiInterstitialAdsReady);
        Assert.Contains("## Finished playing interstitial ad", game.Text("Game/AdLog"));
        // With the plain interstitial not ready, ShowInterstitial must show the video unit, and
        // that unit must be ready again after its show ends.
        string output = game.Call(AdMobController.Instance.ShowInterstitial);
        Assert.Contains("youappi: show Interstitial_video", output);
        Assert.Contains("## Finished playing interstitial video", game.Text("Game/AdLog"));
        Assert.True(YouappiWrapper._youappiInterstitialVideoAdsReady);
        // Calls show on the unit itself, twice in a row; the stub client raises VideoEnd only on a
        // show of a loaded unit, and the log must record one.
        YouappiWrapper.interstitialVideoAd.show();
        YouappiWrapper.interstitialVideoAd.show();
        Assert.Contains("## VideoEnd playing interstitial video", game.Text("Game/AdLog"));
    }

    [Fact]
    public void SignInAtStartAndByButtonAchievementsByThresholdAndTheLeaderboard()
    {
        using GameSession game = new GameSession();
        Assert.False(Social.localUser.authenticated);
        // Sign-in at start must have finished by 1.1 seconds in, and clicking Achievements while
        // signed out signs in first, so only the second click shows them.
        game.Run("wait 1.1");
        Assert.True(Social.localUser.authenticated);
        game.Run("wait 2.1", "click Canvas/Title/Play", "click Canvas/StageSelect/Savings", "click Canvas/Achievement/SignOut");
        Assert.False(Social.localUser.authenticated);
        Assert.Contains("play games: signed in", game.Run("click Canvas/Achievement/Achievements"));
        Assert.Contains("play games: achievements shown", game.Run("click Canvas/Achievement/Achievements"));
        game.Run("click Canvas/Achievement/SignOut", "click Canvas/Achievement/SignIn");
        Assert.True(Social.localUser.authenticated);
        Assert.False(game.Shown("Canvas/Achievement/SignIn"));

        GameDataManager.UpdateGold(600000);
        game.Run("click Canvas/Achievement/Deposit", "click Canvas/Achievement/Confirm/Yes");
        string output = game.Run("click Canvas/Achievement/Confirm/Bonus");
        // Each matching line reads "play games: achievement ID ...", so field 3 of a split on
        // spaces is the ID; the four IDs must come in this order.
        Assert.Equal(new[] { "YOUR_GPGS_ID_3", "YOUR_GPGS_ID_4", "YOUR_GPGS_ID_5", "YOUR_GPGS_ID_6" },
            output.Split('\n').Where(l => l.StartsWith("play games: achievement ")).Select(l => l.Split(' ')[3]));
        float progress = GameContentManager.Instance._achievementDataItems[0]._progress;
        Assert.Contains("play games: score " + progress + " to YOUR_GPGS_ID_1", game.Run("click Canvas/Achievement/Leaderboard"));
        game.Run("click Canvas/Achievement/SignOut");
        // Once signed out, the leaderboard button must report no score.
        Assert.DoesNotContain("play games: score", game.Run("click Canvas/Achievement/Leaderboard"));
    }

    [Fact]
    public void EachZaprPluginReachesItsListenerAndParsesRewardsAndBlocks()
    {
        using GameSession game = new GameSession();
        string output = game.Call(ZaprExample.Run);
        // "listener: " is 10 characters, so Substring(10) leaves only the callback text.
        string[] callbacks = output.Split('\n').Where(l => l.StartsWith("listener: ")).Select(l => l.Substring(10)).ToArray();
        Assert.Equal(new[] { "interstitial ready", "already loaded interstitial-unit", "interstitial shown", "interstitial closed", "video error AdUnitId is invalid" },
            callbacks.Take(5));
        // Skipping 6 and then 11 leaves the 6th and 11th callbacks unchecked.
        Assert.Equal(new[] { "video ready", "video started", "video finished", "video closed" }, callbacks.Skip(6).Take(4));
        Assert.Equal(new[] { "rewarded video ready", "rewarded video started", "rewarded video finished", "rewarded video gratified coins 10", "rewarded video closed" },
            callbacks.Skip(11));
        // The rewarded plugin's showVideoAd must be called exactly twice in the example run.
        Assert.Equal(2, output.Split('\n').Count(l => l.EndsWith("ZaprRewardedVideoPlugin.showVideoAd()")));
        Assert.Contains("ZaprDataSdkPlugin.start(com.unity3d.player.UnityPlayerActivity)", output);
        Assert.Contains("ZaprDataSdkPlugin.killSdk(", output);
        Assert.Contains("ZaprInterstitialPlugin.setUserInfo(25, female)", output);
        Assert.Contains("ZaprInterstitialPlugin.setLogLevel(debug)", output);

        // The blocked and gratified messages carry two values joined by "|", which the listener
        // prints apart, as code and message or as reward and amount.
        Assert.Contains("listener: request blocked 429 too many requests",
            game.Call(() => GameObject.Find("ZaprVideo").SendMessage("onZaprVideoAdRequestBlocked", "429|too many requests")));
        Assert.Contains("listener: request blocked 7 no fill",
            game.Call(() => GameObject.Find("ZaprInterstitial").SendMessage("onZaprAdRequestBlocked", "7|no fill")));
        Assert.Contains("listener: rewarded video gratified gems 2.5",
            game.Call(() => GameObject.Find("ZaprRewardedVideo").SendMessage("onZaprRewardVideoAdGratified", "gems|2.5")));
        // The SDK sends the amount with a dot whatever the device's language.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Under de-DE a comma is the decimal mark, so the printed 2,5 shows that the dotted 2.5
        // was read as two and a half, not 25, and then printed in the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Contains("listener: rewarded video gratified gems 2,5",
                game.Call(() => GameObject.Find("ZaprRewardedVideo").SendMessage("onZaprRewardVideoAdGratified", "gems|2.5")));
        }
        finally
        {
            // Restores the culture so that code run after this test on the same thread doesn't
            // keep the German number format.
            CultureInfo.CurrentCulture = culture;
        }
    }
}
