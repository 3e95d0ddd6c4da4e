using System;
using System.IO;
using System.Linq;
using SA.IOSNative.iCloud;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Xunit;

public class ServicesTests
{
    [Fact]
    public void Higher_cloud_values_win_with_the_achievements_above_each_threshold()
    {
        // Build sets up the scene without beginning it, so the cloud file is in place before the
        // first load reads it.
        TestScene.Build();
        File.WriteAllLines(iCloudManager.storePath, new[] { "highscore=600", "coins=900", "rank_wwii=3" });
        Scene scene = TestScene.Start(true);

        GameData data = scene.game.gameData;
        // A cloud high score of 600 grants five achievements but not phenomenon, so phenomenon
        // needs more than 600 while the other five need 600 or less.
        Assert.Equal(600, data.GetHighscore());
        Assert.True(data.achievement_karateKid && data.achievement_superhero && data.achievement_rushFighter);
        Assert.True(data.achievement_alphaMale && data.achievement_notAHuman);
        Assert.False(data.achievement_phenomenon);
        Assert.Equal(900, data.coins);
        // Taking the cloud coins of 900 also marks the first-launch prize as received, and the
        // store label shows the new amount.
        Assert.True(data.gotFirstlaunchPrize);
        Assert.Equal("+900@", scene.store.coinsAmount.text);
        // The rank_wwii key goes to ranks[1], the same index as the WWII hero.
        Assert.Equal(3, data.ranks[1]);
    }

    [Fact]
    public void Lower_cloud_values_leave_the_game_as_it_is()
    {
        Scene scene = TestScene.Start();
        scene.game.gameData.coins = 100;
        scene.game.gameData.SetHighscore(50);
        scene.game.GameData_Rank_Write(1, 5);
        scene.game.GameData_FastSaving();
        // Every cloud value here is lower than the local save, so coins 100, high score 50 and
        // rank 5 must all survive the restart.
        File.WriteAllLines(iCloudManager.storePath, new[] { "highscore=20", "coins=5", "rank_wwii=2" });

        scene = TestScene.Start(true);
        Assert.Equal(100, scene.game.gameData.coins);
        Assert.Equal(50, scene.game.gameData.GetHighscore());
        Assert.False(scene.game.gameData.achievement_karateKid);
        Assert.Equal(5, scene.game.gameData.ranks[1]);

        scene.Tap("Play");
        // A later cloud amount of 1000 is higher and is shown on the gameplay label, since
        // gameplay is on screen.
        scene.cloud.On_Coins_Recieved(1000);
        Assert.Equal("+1000@", scene.gameplay.textCoins.text);
    }

    [Fact]
    public void Cloud_purchases_open_heroes_and_no_ads_and_a_save_writes_the_cloud()
    {
        TestScene.Build();
        File.WriteAllLines(iCloudManager.storePath, new[] { "unlocked_prison=1", "unlocked_swat=0", "unlocked_ads=1" });
        Scene scene = TestScene.Start(true);

        scene.cloud.Request_Purchasing_Data();
        // The purchase data answers on a later frame, so one frame runs before the heroes are
        // checked.
        EngineLoop.Frame();
        Assert.False(scene.heroes[2].isLocked);
        // unlocked_swat=0 must leave SWAT locked; only keys with the value 1 open a hero.
        Assert.True(scene.heroes[3].isLocked);
        Assert.True(scene.game.gameData.isAdsPurchased);

        scene.game.gameData.coins = 33;
        scene.game.GameData_Rank_Write(3, 2);
        scene.game.GameData_SaveGameData();
        string[] cloud = File.ReadAllLines(iCloudManager.storePath);
        Assert.Contains("coins=33", cloud);
        // The rank written at index 3 is saved under rank_swat, matching heroes[3] being SWAT.
        Assert.Contains("rank_swat=2", cloud);
        Assert.Contains("unlocked_prison=1", cloud);
        Assert.Contains("unlocked_ads=1", cloud);

        // Clearing writes zeros into the cloud file instead of deleting it, so the lines can still
        // be read.
        scene.cloud.Clear_Cloud_Data();
        cloud = File.ReadAllLines(iCloudManager.storePath);
        Assert.Contains("coins=0", cloud);
        Assert.Contains("rank_swat=0", cloud);
        Assert.Contains("unlocked_prison=0", cloud);
    }

    [Fact]
    public void A_failed_cloud_init_informs_the_player_and_saves_stay_local()
    {
        Scene scene = TestScene.Build();
        // Availability is turned off before Begin, so the cloud start fails and a short run shows
        // the informer.
        iCloudManager.isAvailable = false;
        scene.Begin();
        EngineLoop.Run(0.1f);

        Assert.Equal("ICloud initialize failed", Collector.InfoServiceComponent.informerText.text);
        Assert.True(Collector.InfoServiceComponent.informer.activeSelf);
        scene.game.GameData_SaveGameData();
        // Once the cloud failed, a save must write no cloud file.
        Assert.False(File.Exists(iCloudManager.storePath));
        EngineLoop.Run(2.5f);
        // The informer is gone 2.6 s after startup in total.
        Assert.False(Collector.InfoServiceComponent.informer.activeSelf);
    }

    [Fact]
    public void The_game_service_logs_in_posts_the_high_score_and_unlocks_achievements()
    {
        Scene scene = TestScene.Start();
        GooglePlayManager play = GooglePlayManager.Instance;
        Assert.True(scene.gameService.Is_Authentificated());

        scene.game.gameData.SetHighscore(120);
        scene.gameService.Post_Score();
        Assert.Contains("best 120", TestScene.Output(scene.gameService.Leaderboard));

        scene.gameService.Achievement_Rank(3, 4);
        scene.gameService.Achievement_Special_Collection();
        scene.gameService.Achievement_Special_Publisher();
        scene.gameService.Achievement_Special_MilitaryReporter();
        scene.gameService.Achievement_Special_BigStart();
        scene.gameService.Achievement_Special_KarateKid();
        scene.gameService.Achievement_Special_SuperHero();
        scene.gameService.Achievement_Special_RushFighter();
        scene.gameService.Achievement_Special_AlphaMale();
        scene.gameService.Achievement_Special_NotAHuman();
        scene.gameService.Achievement_Special_Phenomenon();
        // Eleven calls give eleven entries: one rank achievement and ten special ones, each
        // distinct.
        Assert.Equal(11, play.achievements.Count);
        Assert.Contains("achievement_die_hard", play.achievements);
        Assert.Contains("achievement_phenomenon", TestScene.Output(scene.gameService.Achievements));
    }

    [Fact]
    public void Not_signed_in_and_a_failed_login_inform_the_player()
    {
        Scene scene = TestScene.Start();
        Assert.Contains("GooglePlay Authentificate", TestScene.Output(scene.gameService.Callback_NonSigned_Action));
        Assert.Equal("Google Play: User not signed in", Collector.InfoServiceComponent.informerText.text);

        scene = TestScene.Build();
        // The failure is set before Begin, so the login at startup is the one that fails.
        GooglePlayConnection.failConnection = true;
        scene.Begin();
        EngineLoop.Run(0.1f);
        Assert.False(scene.gameService.Is_Authentificated());
        Assert.Equal("Google Play Logging Failed", Collector.InfoServiceComponent.informerText.text);
    }

    [Fact]
    public void A_watched_video_pays_the_video_reward()
    {
        Scene scene = TestScene.Start();

        scene.Tap("Video");
        EngineLoop.Run(2.5f);
        Assert.Equal(20, scene.game.gameData.coins);
    }

    [Fact]
    public void A_skipped_video_pays_nothing_and_a_failed_or_missing_one_informs()
    {
        Scene scene = TestScene.Start();
        Assert.True(scene.ads.Is_Video_Loaded() && scene.ads.Is_Interstitial_Ready() && scene.ads.Is_Ads_Initialized());
        Assert.Contains("[ad] interstitial shown", TestScene.Output(scene.ads.Show_Interstitial));

        Advertisement.result = ShowResult.Skipped;
        scene.Tap("Video");
        // A skipped video pays nothing after the same 2.5 s that pays 20 in the previous test.
        EngineLoop.Run(2.5f);
        Assert.Equal(0, scene.game.gameData.coins);

        Advertisement.result = ShowResult.Failed;
        scene.Tap("Video");
        Assert.Equal("Video failed", Collector.InfoServiceComponent.informerText.text);

        // With ads not ready, a tap only shows the informer and the coins stay at 0.
        Advertisement.ready = false;
        Assert.False(scene.ads.Is_Video_Loaded());
        scene.Tap("Video");
        Assert.Equal("Video is not ready yet", Collector.InfoServiceComponent.informerText.text);
        Assert.Equal(0, scene.game.gameData.coins);
    }

    [Fact]
    public void Analytics_events_go_under_their_own_names()
    {
        TestScene.Start();
        AnaliticsService analitics = Collector.analiticsService;

        // TimeSpan(1, 2, 5) is 1 h 2 min 5 s: 3600 + 120 + 5 = 3725 seconds, the expected "level
        // duration".
        analitics.Round_Results(12, new TimeSpan(1, 2, 5), 1.5f);
        analitics.Cash_Purchasing("SWAT");
        analitics.Coins_Purchasing("PPAP");
        analitics.Transaction_Failed("declined");

        Assert.Equal(new[] { "Round_Results", "Cash_Purchasing", "Coins_Purchasing", "Transaction_Failed" }, Analytics.events.Select(e => e.Key));
        Assert.Equal(12, Analytics.events[0].Value["score"]);
        Assert.Equal(3725, Analytics.events[0].Value["level duration"]);
        Assert.Equal(1.5f, Analytics.events[0].Value["difficulty"]);
        Assert.Equal("PPAP", Analytics.events[2].Value["character"]);
        Assert.Equal("declined", Analytics.events[3].Value["code"]);
    }
}
