/*
 * Checks that progress and game data saved to a data folder load into a new PersistenceManager
 * instance after Host.Unload.
 */
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Scene")]
public class ProgressTests
{
    [Fact]
    public void Saved_progress_and_game_data_load_back_into_a_new_instance()
    {
        string data = Directory.CreateTempSubdirectory("msu").FullName;
        // Unloading first means Instance is created fresh for this folder.
        Host.Unload();
        Host.DataPath = data;
        PersistenceManager first = PersistenceManager.Instance;
        first.PlayerProgress.TotalCoins = 42;
        first.PlayerProgress.LevelsProgress[4] = 3;
        first.PlayerProgress.WorldsUnlocked[2] = true;
        first.GameData.TutorialDone = true;
        first.GameData.HeadStartFreeUsed = true;
        // Progress and game data are saved separately.
        first.SaveProgress();
        first.SaveGameData();
        Host.Unload();
        Host.DataPath = data;

        PersistenceManager second = PersistenceManager.Instance;
        second.LoadProgress();
        second.LoadGameData();

        // NotSame shows the values came from disk.
        Assert.NotSame(first, second);
        Assert.Equal(42, second.PlayerProgress.TotalCoins);
        Assert.Equal(3, second.PlayerProgress.LevelsProgress[4]);
        Assert.True(second.PlayerProgress.WorldsUnlocked[2]);
        Assert.True(second.GameData.TutorialDone);
        Assert.True(second.GameData.HeadStartFreeUsed);
        Host.Unload();
        Directory.Delete(data, true);
    }
}
