using System.IO;
using System.Runtime.Serialization;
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
        PlayerController.Save();
        PlayerController.Data = null;

        Assert.True(PlayerController.Load());
        Assert.Equal(4321, PlayerController.Data.balance);
        Assert.False(PlayerController.Data.sounds);
        Assert.Equal((int)Language.Italian, PlayerController.Data.lang);
        Assert.Equal(17, PlayerController.Data.lastNumbers[0]);
        Assert.Equal(Bets.StepType.Double, PlayerController.Data.savedCurrentChipsSteps[1]);
    }

    [Fact]
    public void NoSaveLoadsNothingAndASaveNamingAnotherTypeIsRefused()
    {
        using var play = new Play();
        Assert.False(PlayerController.Load());
#pragma warning disable SYSLIB0011
        using (var file = File.Create(Application.persistentDataPath + "/save.gd"))
            new BinaryFormatter().Serialize(file, new System.Collections.ArrayList { "not a save" });
#pragma warning restore SYSLIB0011
        Assert.Throws<SerializationException>(() => PlayerController.Load());
    }
}
