using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start's commands as a player types them, from empty prefs, an empty backend and a fresh engine.
static class Play
{
    public static string Folder;

    static readonly string Site = Path.Combine(Root(AppContext.BaseDirectory), "stubs", "site");

    // A new start of the program; with a folder, it finds what an earlier start left there.
    public static void Start(string folder = null)
    {
        Folder = folder ?? Directory.CreateTempSubdirectory("shooter-test").FullName;
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Folder);
        Environment.SetEnvironmentVariable("WEB_ROOT", Site);
        Engine.Reset();
        GameData.LoadDeviceData();
        GameData.device_connected = GameData.device_start_connected = GameData.language_switched = false;
        Scenes.Load();
    }

    // Runs the commands and answers what the program printed.
    public static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
                Commands.Run(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static string Screen() => Run("show");

    public static Menu Menu => GameObject.Find("Menu").GetComponent<Menu>();

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // The backend's records.
    public static string Backend() => File.ReadAllText(Path.Combine(Folder, "chilliconnect.json"));

    public static string[] Registration(string name, string nickname, string email, string password) => new[]
    {
        "send Menu ShowRegistrationPanel", "type registration_player_name " + name, "type registration_player_nickname " + nickname,
        "type registration_player_email " + email, "type registration_player_password " + password, "send Menu Register", "frames 10",
    };

    static string Root(string folder) => Directory.Exists(Path.Combine(folder, "stubs")) ? folder : Root(Path.GetDirectoryName(folder.TrimEnd('/')));
}
