/*
 * Exercises LeaderBoardManager on the Google Play Games platform from the Menu scene: sign-in,
 * achievements, scores, their UIs and sign-out, plus the messages logged when no one is signed in.
 * The last test starts a WebServices.Server on a free local port and routes requests to it through
 * UNITY_WWW_HOST, with the player's email given by GPG_PLAYER_EMAIL. It then checks that the email
 * is posted with the country code exactly once.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class SignInTests : SceneTest
{
    static LeaderBoardManager Board => LeaderBoardManager.Instance;

    [Fact]
    public void J10_Sign_in_reports_the_two_UIs_restart_and_sign_out()
    {
        Load("Menu");
        Do("click Leaderboard");
        // The first Leaderboard click signs in, and a later SignIn only logs the repeated-call
        // warning.
        Assert.Contains("Login successful!", Host.Log);
        Assert.True(Board.Authenticated);
        Do("click SignIn");
        Assert.Contains("Warning: Ignoring repeated call to Authenticate().", Host.Log);
        Board.UnlockAchievement("escape", 100);
        Board.IncrementAchievement("guards", 3);
        Board.PostScore(1200, "best");
        Assert.Equal(100, PlayGamesPlatform.Instance.achievements["escape"]);
        Assert.Equal(1200, PlayGamesPlatform.Instance.scores["best"]);
        Do("click Achievements");
        Assert.Contains(Host.Log, l => l.StartsWith("PlayGames: achievements UI") && l.Contains("guards=3"));
        Do("click Leaderboard");
        Assert.Contains(Host.Log, l => l.StartsWith("PlayGames: leaderboard UI YOUR_LEADERBOARD_ID") && l.Contains("best=1200"));
        Do("send LeaderBoard Restart");
        Assert.Equal("Menu", Scene);
        Do("send LeaderBoard SignOut");
        Assert.False(Board.Authenticated);
    }

    [Fact]
    public void J10_Signed_out_every_report_says_so()
    {
        Load("Menu");
        // While signed out, the three reports each log Not Authenticated, and the email request
        // logs Not Connected once.
        Board.UnlockAchievement("escape", 100);
        Board.IncrementAchievement("guards", 1);
        Board.PostScore(10, "best");
        Do("send LeaderBoard GetPlayerEmail");
        Assert.Equal(3, Host.Log.FindAll(l => l == "Play Services not Authenticated").Count);
        Assert.Single(Host.Log, "Play Services not Connected");
    }

    /// <summary>
    /// Binding port 0 on loopback lets the system choose a free port, which is read and then
    /// released for the server to take.
    /// </summary>
    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    [Fact]
    public void J11_The_players_email_is_posted_with_the_country_once()
    {
        int port = FreePort();
        string records = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "http://127.0.0.1:" + port);
        Environment.SetEnvironmentVariable("GPG_PLAYER_EMAIL", "ann@example.com");
        try
        {
            using var services = new WebServices.Server(port, records);
            Load("Menu");
            Do("click SignIn");
            Do("send LeaderBoard GetPlayerEmail");
            // The post completes later, so this polls up to 100 times at 0.1 s until EmailSaved
            // turns true. A second request is refused, and the record file keeps a single line.
            for (int i = 0; i < 100 && PlayerPrefs.GetString("EmailSaved", "false") == "false"; i++) Do("wait 0.1");
            Assert.Equal("true", PlayerPrefs.GetString("EmailSaved"));
            Assert.Contains("countryCode ZZ", Host.Log);
            Assert.Contains("\"Email\":\"ann@example.com\",\"CCode\":\"ZZ\"", File.ReadAllText(records));
            Do("send LeaderBoard GetPlayerEmail");
            Assert.Contains("Email already saved", Host.Log);
            Assert.Single(File.ReadAllLines(records));
        }
        finally
        {
            // Runs even when an assertion fails, so later tests get the default host, no email and
            // no leftover file.
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null);
            Environment.SetEnvironmentVariable("GPG_PLAYER_EMAIL", null);
            File.Delete(records);
        }
    }
}
