/*
 * Tests that PlayerController.Save followed by Load restores balance, flags, language, array
 * entries and chip rotations. They also test that Load returns false before a save is written and
 * when save.gd holds a serialized object of another type.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void SaveThenLoadGivesBackTheSameData()
    {
        using var play = new Play();
        PlayerController.Data = new PlayerController.PlayerData { balance = 4321, sounds = false, lang = (int)Language.Italian };
        PlayerController.Data.lastNumbers[0] = 17;
        PlayerController.Data.savedCurrentChipsSteps[1] = Bets.StepType.Double;
        var chip = new GameObject("chip").transform;
        chip.localRotation = Quaternion.Euler(0f, 0f, 30f);
        PlayerController.SetSavedCurrentChipTransform(2, chip);
        PlayerController.SetSavedLastChipTransform(3, chip);
        PlayerController.Save();
        // Clearing Data means the asserts below pass only if Load rebuilt it from the file.
        PlayerController.Data = null;

        Assert.True(PlayerController.Load());
        Assert.Equal(4321, PlayerController.Data.balance);
        Assert.False(PlayerController.Data.sounds);
        Assert.Equal((int)Language.Italian, PlayerController.Data.lang);
        Assert.Equal(17, PlayerController.Data.lastNumbers[0]);
        Assert.Equal(Bets.StepType.Double, PlayerController.Data.savedCurrentChipsSteps[1]);
        // Precision 3 compares the stored 30-degree z rotation to three decimal places, allowing
        // float rounding.
        Assert.Equal(30f, PlayerController.GetSavedCurrentChipRotation(2).eulerAngles.z, 3);
        Assert.Equal(30f, PlayerController.GetSavedLastChipRotation(3).eulerAngles.z, 3);
    }

    [Fact]
    public void NoSaveLoadsNothingAndASaveNamingAnotherTypeIsRefused()
    {
        using var play = new Play();
        Assert.False(PlayerController.Load());
#pragma warning disable SYSLIB0011
        // The file is written at the path Load reads, but it holds an ArrayList, so Load must
        // return false.
        using (var file = File.Create(Application.persistentDataPath + "/save.gd"))
            new BinaryFormatter().Serialize(file, new System.Collections.ArrayList { "not a save" });
#pragma warning restore SYSLIB0011
        Assert.False(PlayerController.Load());
    }
}
