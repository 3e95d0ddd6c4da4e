/*
 * Tests how coins are paid, counted up, shown on the right label, spent and saved, and how hero
 * ranks are kept. Rewards run as coroutines that count over frames, so the tests move time on with
 * EngineLoop.Run and check values partway as well as at the end. Each test starts a fresh scene
 * with 0 coins, and TestScene.Start(true) is used to reload what was saved.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CoinsTests
{
    [Fact]
    public void The_video_reward_counts_up_with_sounds_and_saves_both_files()
    {
        Scene scene = TestScene.Start();

        string output = TestScene.Output(() =>
        {
            scene.game.Reward_Coins_After_Crash();
            EngineLoop.Run(1f);
            // One second into the count, the video reward must stand between 9 and 11 of its final
            // 20, so it is expected to rise at a steady rate. The range allows for the fixed frame
            // steps of 1/60 s.
            Assert.InRange(scene.game.gameData.coins, 9, 11);
            EngineLoop.Run(1.5f);
        });

        Assert.Equal(20, scene.game.gameData.coins);
        Assert.Equal("+20@", scene.store.coinsAmount.text);
        Assert.Contains("[sound] coin_counting", output);
        Assert.Contains("[sound] coin_get", output);
        // The reward is expected to write both the main save file and its backup.
        Assert.True(File.Exists(TestScene.SavePath));
        Assert.True(File.Exists(TestScene.BackupPath));
    }

    [Fact]
    public void The_first_launch_prize_pays_750_once_and_saves_its_flag_at_once()
    {
        Scene scene = TestScene.Start();

        scene.Tap("Prize");
        // Right after the tap, the saved flag is already set but the saved coins are still 0. The
        // flag is saved at once, and the coins only once counting ends.
        Assert.True(scene.game.GameData_LoadGameData().gotFirstlaunchPrize);
        Assert.Equal(0, scene.game.GameData_LoadGameData().coins);
        EngineLoop.Run(3f);
        Assert.Equal(750, scene.game.gameData.coins);

        scene.Tap("Prize");
        EngineLoop.Run(3f);
        Assert.Equal(750, scene.game.gameData.coins);
        // A restart still shows 750, so the counted prize was saved and the second tap paid
        // nothing.
        Assert.Equal(750, TestScene.Start(true).game.gameData.coins);
    }

    [Fact]
    public void Prize_and_no_ads_rewards_count_on_the_gameplay_label_when_gameplay_is_shown()
    {
        Scene scene = TestScene.Start();
        scene.Tap("Play");

        // While gameplay is shown, the increments are 5, then 60 (65 - 5) for prize 2 with true,
        // then 200 (265 - 65) for the no-ads reward of 2.
        scene.game.StartCoroutine(scene.game.Reward_Prize_Coins_Coroutine(5));
        EngineLoop.Run(2f);
        Assert.Equal(5, scene.game.gameData.coins);
        scene.game.StartCoroutine(scene.game.Reward_Prize_Coins_Coroutine(2, true));
        EngineLoop.Run(2f);
        Assert.Equal(65, scene.game.gameData.coins);
        scene.game.StartCoroutine(scene.game.Reward_NoAds_Coins_Coroutine(2));
        EngineLoop.Run(1f);

        Assert.Equal(265, scene.game.gameData.coins);
        Assert.Equal("+265@", scene.gameplay.textCoins.text);
        // The store label stays at "+0@" because only the gameplay label counts while gameplay is
        // shown.
        Assert.Equal("+0@", scene.store.coinsAmount.text);
        Assert.Equal(265, scene.game.GameData_LoadGameData().coins);
    }

    [Fact]
    public void Coins_are_spent_and_shown_on_the_label_of_each_screen()
    {
        Scene scene = TestScene.Start();
        // Coins are set in memory only, with no save, so the checks below look only at spending
        // and labels.
        scene.game.gameData.coins = 100;

        scene.game.GameData_Spend_Coins(30);
        Assert.Equal(70, scene.game.gameData.coins);
        Assert.Equal("+70@", scene.store.coinsAmount.text);

        scene.Tap("Play");
        scene.game.gameData.coins = 80;
        scene.game.Refresh_Coins_UI();
        Assert.Equal("+80@", scene.gameplay.textCoins.text);
        // While gameplay is shown, Refresh_Coins_UI updates only the gameplay label. The store
        // keeps its last value of 70.
        Assert.Equal("+70@", scene.store.coinsAmount.text);

        // The rebriefing state also writes to the gameplay label.
        scene.game.gameState = GameState.Rebriefing;
        scene.game.gameData.coins = 90;
        scene.game.Refresh_Coins_UI();
        Assert.Equal("+90@", scene.gameplay.textCoins.text);
    }

    [Fact]
    public void A_rank_only_rises_and_the_ranks_are_echoed()
    {
        Scene scene = TestScene.Start();

        scene.game.GameData_Rank_Write(2, 3);
        // Writing the lower rank 1 after 3 is ignored, so the read still gives 3.
        scene.game.GameData_Rank_Write(2, 1);
        Assert.Equal(3, scene.game.GameData_Rank_Read(2));
        scene.game.GameData_Rank_Write(2, 4);
        Assert.Equal(4, scene.game.GameData_Rank_Read(2));
        Assert.Contains("ranks[2] = 4", TestScene.Output(scene.game.GameData_Ranks_Echo));
    }
}
