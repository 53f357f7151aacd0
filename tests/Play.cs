using System.Collections.Generic;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>Starts the program as a user would, with fresh saved settings, and drives it by commands.</summary>
static class Play
{
    public static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "ludo-tests-prefs-" + System.Environment.ProcessId + ".json");

    /// <summary>A first start on a new install: no saved settings, every service fresh.</summary>
    public static List<string> NewInstall()
    {
        File.Delete(PrefsFile);
        Constants.GAMEPLAY = Gameplay.LudoStandard;
        Constants.LOADED_LEVEL = 0;
        Constants.SINGLE = true;
        Constants.myColor = Turn.red;
        Constants.PLAYER_NAME = string.Empty;
        Constants.COINS = 0;
        Constants.GAME_LOCKED = true;
        Constants.HAS_ADS = true;
        Constants.REMOVE_BANNER = false;
        Constants.EXTRA_COINS = false;
        PhotonServer.Reset();
        MobileAds.Reset();
        Prime31.IAP.ClearForTest();
        Network.Disconnect();
        CallNotificationManager.Scheduled.Clear();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Random.InitState(7);
        return Restart();
    }

    /// <summary>Starts the program again; saved settings stay.</summary>
    public static List<string> Restart()
    {
        PlayerPrefs.FilePath = PrefsFile;
        EngineLoop.Exceptions.Clear();
        return Host.Start();
    }

    /// <summary>Runs the commands in order and returns everything they printed.</summary>
    public static List<string> Do(params string[] commands)
    {
        var lines = new List<string>();
        foreach (string command in commands)
        {
            lines.AddRange(Host.Execute(command));
        }
        return lines;
    }

    public static void NoExceptions()
    {
        Assert.Empty(EngineLoop.Exceptions);
    }
}
