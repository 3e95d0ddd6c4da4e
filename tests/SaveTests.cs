/*
 * Tests loading and saving of GameData. This covers defaults and launch counting, the high score
 * across restarts, and which files each save call writes. It also covers recovery from a corrupt
 * main file or backup, the type check on deserialization, and GameData's own helpers. A restart is
 * made with TestScene.Start(true), which loads whatever the earlier steps left on disk, so the
 * order of saves and file writes in each test decides what the next load sees.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class SaveTests
{
    [Fact]
    public void Launch_loads_defaults_counts_the_launch_and_shows_the_coins()
    {
        Scene scene = TestScene.Start();

        GameData data = scene.game.gameData;
        Assert.Equal(0, data.coins);
        // Item 0 is owned by default, which is why heroes[0] is open and heroes[1] is locked.
        Assert.True(data.purchasingItem[0]);
        Assert.Equal(1, data.launches);
        Assert.False(scene.heroes[0].isLocked);
        Assert.True(scene.heroes[1].isLocked);
        Assert.Equal("+0@", scene.store.coinsAmount.text);
    }

    [Fact]
    public void Launch_resets_a_high_score_below_the_old_one_once_and_then_keeps_it()
    {
        Scene scene = TestScene.Start();
        scene.game.gameData.SetHighscore(5);
        scene.game.GameData_FastSaving();
        Assert.Equal(5, TestScene.Start(true).game.gameData.GetHighscore());

        scene = TestScene.Start(true);
        // The raw field is set to 500 without SetHighscore. The next launch then reads 0, but
        // after SetHighscore(50) the launch after keeps 50, so the reset happens only once.
        scene.game.gameData.hightScore = 500;
        scene.game.GameData_FastSaving();
        scene = TestScene.Start(true);
        Assert.Equal(0, scene.game.gameData.GetHighscore());
        scene.game.gameData.SetHighscore(50);
        scene.game.gameData.launches = 3;
        scene.game.GameData_FastSaving();
        scene = TestScene.Start(true);
        Assert.Equal(50, scene.game.gameData.GetHighscore());
        // launches was 3 when saved and reads 4 after the restart, so each launch adds one.
        Assert.Equal(4, scene.game.gameData.launches);
    }

    [Fact]
    public void Save_writes_the_main_file_and_the_cloud_backup_and_fast_save_only_their_own()
    {
        Scene scene = TestScene.Start();
        scene.game.gameData.coins = 42;

        // A fast save must write only the main file: no backup and no cloud file.
        scene.game.GameData_FastSaving();
        Assert.True(File.Exists(TestScene.SavePath));
        Assert.False(File.Exists(TestScene.BackupPath));
        Assert.False(File.Exists(SA.IOSNative.iCloud.iCloudManager.storePath));

        scene.game.GameData_SaveGameData();
        // The cloud file holds key=value lines, so the coins show up as "coins=42".
        Assert.Contains("coins=42", File.ReadAllText(SA.IOSNative.iCloud.iCloudManager.storePath));
        scene.game.GameData_BackupGameData();
        Assert.True(File.Exists(TestScene.BackupPath));
        Assert.Equal(42, TestScene.Start(true).game.gameData.coins);

        // The delete is static and must remove both the main file and the backup.
        Collector.GameComponent.GameDate_Delete();
        Assert.False(File.Exists(TestScene.SavePath));
        Assert.False(File.Exists(TestScene.BackupPath));
    }

    [Fact]
    public void A_corrupt_main_file_loads_from_the_backup_and_both_corrupt_from_defaults()
    {
        Scene scene = TestScene.Start();
        scene.game.gameData.coins = 7;
        scene.game.GameData_FastSaving();
        scene.game.GameData_BackupGameData();
        // The main file is replaced with text that isn't a save, so the next load must fall back
        // to the backup holding 7.
        File.WriteAllText(TestScene.SavePath, "not a save");

        string output = TestScene.Output(() => scene = TestScene.Start(true));
        Assert.Contains("Loading GameData from Backup", output);
        Assert.Equal(7, scene.game.gameData.coins);

        // With the backup corrupt as well, the load must create defaults, so coins read 0.
        File.WriteAllText(TestScene.BackupPath, "not a save either");
        output = TestScene.Output(() => scene = TestScene.Start(true));
        Assert.Contains("Creating GameData", output);
        Assert.Equal(0, scene.game.gameData.coins);
    }

    [Fact]
    public void The_binder_refuses_a_type_outside_the_save_model_and_the_backup_is_loaded()
    {
        Scene scene = TestScene.Start();
        scene.game.gameData.coins = 9;
        scene.game.GameData_BackupGameData();
        using (FileStream file = File.Create(TestScene.SavePath))
        {
            // A List<int> is a valid BinaryFormatter stream but not part of the save model. The
            // load must refuse it, log the message and take 9 coins from the backup.
            new BinaryFormatter().Serialize(file, new List<int> { 1, 2 });
        }

        string output = TestScene.Output(() => scene = TestScene.Start(true));
        Assert.Contains("Unexpected type in saved game data", output);
        Assert.Equal(9, scene.game.gameData.coins);
    }

    [Fact]
    public void Save_data_helpers_buy_items_create_characters_echo_and_count_kills()
    {
        GameData data = new GameData();
        data.Purchase(3);
        Assert.True(data.purchasingItem[3]);
        // No item has index 10, so buying it throws instead of being ignored.
        Assert.Throws<System.IndexOutOfRangeException>(() => data.Purchase(10));

        data.Force_CreateDataForPPAP();
        data.Force_CreateDataForHaloween();
        Assert.Equal("pen", data.ppapCharacter.selectedWeapon);
        Assert.Equal(25, data.ppapCharacter.kit_number);
        Assert.Equal("backbone", data.haloweenCharacter.selectedWeapon);
        Assert.Equal(31, data.haloweenCharacter.kit_number);
        Assert.Contains("Item 3 purchased", TestScene.Output(data.Echo));

        // killsForPrize is private, so it is read through reflection.
        System.Reflection.FieldInfo kills = typeof(GameData).GetField("killsForPrize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        data.Increase_Kills_For_Prize(5);
        data.Increase_Kills_For_Prize(2);
        // Kills add up across calls: 5 + 2 = 7.
        Assert.Equal(7, kills.GetValue(data));
        data.Clean_Kills_For_Prize();
        Assert.Equal(0, kills.GetValue(data));
    }
}
