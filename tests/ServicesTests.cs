// iOS share and notifications, and the phone services the game uses: sign-in and leaderboards
// (GameCenter), the balloons reminder (Android notification).
using System;
using System.Collections.Generic;
using System.Linq;
using SA.IOSNative.Contacts;
using UnityEngine;
using UnityEngine.iOS;
using Xunit;

/// <summary>
/// Covers the menu's message share, the iOS local-notification helper, sign-in with leaderboard
/// reporting, and the Android balloons reminder. Each test seeds static device state, such as
/// ContactStore contacts and errors, Social.signInAccepted or saved preferences, then calls into
/// the scene. It then reads what those classes recorded: sent messages, shown alerts, reported
/// scores or scheduled notifications.
/// </summary>
public class ServicesTests
{
    static Contact contact(string name, string[] phones, params string[] emails)
    {
        // Each phone string becomes one PhoneNumber with those digits, keeping the given order.
        return new Contact { GivenName = name, PhoneNumbers = phones.Select(d => new PhoneNumber { Digits = d }).ToList(), Emails = emails.ToList() };
    }

    // The menu's share button holds the iMessageShare.
    static iMessageShare share()
    {
        Play.scene("MenuScene");
        return Play.get<iMessageShare>();
    }

    [Fact]
    public void PickedContactsAddTheirFirstNumberAndEmailThenTheMessageIsSent()
    {
        share();
        // The first contact has two numbers and two emails, the second has none, and the third has
        // only an email. Only the first number and first email of each contact are used, so the
        // expected recipients are three.
        ContactStore.deviceContacts.Add(contact("Ana", new[] { "5551", "5552" }, "ana@mail", "ana2@mail"));
        ContactStore.deviceContacts.Add(contact("Bo", new string[0]));
        ContactStore.deviceContacts.Add(contact("Cy", new string[0], "cy@mail"));
        Play.call("iMessageShare.showContactsPicker");
        // Picking twice sends two messages with the same three recipients, so the list is built
        // afresh on each pick rather than added to.
        Play.call("iMessageShare.showContactsPicker");
        Assert.Equal(2, IOSSocialManager.sentMessages.Count);
        Assert.All(IOSSocialManager.sentMessages, m => Assert.Equal(new[] { "5551", "ana@mail", "cy@mail" }, m.recipients));
        Assert.Equal("Warcher defenders iMessage text", IOSSocialManager.sentMessages[0].body);
        Assert.Empty(IOSMessage.shown);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AFailedPickerShowsItsCodeAndMessageAndSendsNothing()
    {
        share();
        ContactStore.deviceContacts.Add(contact("Ana", new[] { "5551" }));
        // With a picker error the alert shows the error code and text joined by " / ", and no
        // message is sent.
        ContactStore.pickerError = new Error(2, "Access denied");
        Play.call("iMessageShare.showContactsPicker");
        Assert.Equal("Error", IOSMessage.shown.Single().title);
        Assert.Equal("2 / Access denied", IOSMessage.shown.Single().message);
        Assert.Empty(IOSSocialManager.sentMessages);
    }

    [Fact]
    public void NotificationsAreRegisteredByNameReadBackAndCleared()
    {
        Play.scene("Credits");
        iOSNotification.RegisterLocalNotification("daily", 3600, "Come back", SDNotification.EveryHour, new KeyValuePair<string, string>("level", "3"));
        iOSNotification.RegisterLocalNotification("other", 60, "Other", SDNotification.EveryHour);
        // Registering under a name already in use replaces that entry: only one non-Other
        // notification remains, and it carries the later text, delay and data.
        iOSNotification.RegisterLocalNotification("daily", 120, "Again", SDNotification.EveryHour, new KeyValuePair<string, string>("level", "4"));
        LocalNotification daily = NotificationServices.localNotifications.Single(n => n.alertBody != "Other");
        Assert.Equal("Again", daily.alertBody);
        // The fire date is 120 seconds ahead at registration, so by the time of the check it falls
        // between 100 and 120.
        Assert.InRange((daily.fireDate - DateTime.Now).TotalSeconds, 100, 120);
        Assert.Equal(CalendarUnit.Hour, daily.repeatInterval);
        Assert.Equal("4", iOSNotification.GetNotificationInfo("daily", "level"));
        // A registered name without the asked key gives an empty string, while an unknown or
        // cleared name gives null.
        Assert.Equal("", iOSNotification.GetNotificationInfo("other", "level"));
        Assert.Null(iOSNotification.GetNotificationInfo("weekly", "level"));
        iOSNotification.ClearNotification("daily");
        Assert.Null(iOSNotification.GetNotificationInfo("daily", "level"));
        Assert.Equal("Other", NotificationServices.localNotifications.Single().alertBody);
    }

    // The prompt comes after the menu's entrance; once signed in the saved best wave goes to its
    // board once; "not now" is saved and the next start does not ask again.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LoginPromptAfterTheEntranceSignsInOrRemembersNotNow(bool accept)
    {
        // Five seconds covers the entrance and the sign-in prompt. After accepting, the saved best
        // wave of 12 is reported once to the arcade board; declining reports nothing.
        Play.scene("MenuScene", () => { WarcherGame.showAnimIntro = true; Social.signInAccepted = accept; PlayerPrefs.SetInt(DataManager.MAX_WAVE, 12); });
        Play.wait(5);
        Assert.Equal(accept, Social.localUser.authenticated);
        Assert.Equal(accept ? 1 : 0, PlayerPrefs.GetInt(DataManager.IS_LOGGED_TO_GOOGLE));
        Assert.Equal(accept ? 0 : 1, PlayerPrefs.GetInt(DataManager.DONT_SHOW_LOGIN_POPUP));
        Assert.Equal(new[] { MainMenuBackSys.MAIN_MENU }, MainMenuBackSys.Instance.menuStack);
        Assert.Equal(accept ? new long[] { 12 } : null, Social.reportedScores.GetValueOrDefault("leaderboard_arcade_waves")?.ToArray());

        // The second load accepts any prompt, so a declined run stays unauthenticated only because
        // the saved flag keeps the prompt from showing.
        Social.signInAccepted = true;
        WarcherGame.showAnimIntro = true;
        Engine.LoadSceneNow("MenuScene");
        Play.wait(5);
        Assert.Equal(accept, Social.localUser.authenticated);
        Assert.Empty(Engine.errors);
    }

    // A run's end reports to its board by id the value it saves; nothing reaches a board unsigned.
    [Theory]
    [InlineData(WarcherGame.ARCADE_MODE, "leaderboard_arcade_waves", true)]
    [InlineData(WarcherGame.BOSS_RUSH_MODE, "leaderboard_boss_rush_time", true)]
    [InlineData(WarcherGame.ARCADE_MODE, "leaderboard_arcade_waves", false)]
    public void RunEndsReportTheirScoreToTheirLeaderboard(int mode, string board, bool signedIn)
    {
        Play.scene("Level", () => { WarcherGame.currentMode = mode; if (signedIn) Social.localUser.Authenticate(null); });
        Play.wait(5);
        if (mode == WarcherGame.ARCADE_MODE) Play.call("PauseManager.showResultScreen", "0");
        else Play.call("BossRushTime.checkBestTime");
        Play.wait(0.5f);
        // The boss rush value is seconds times 100 plus hundredths: 75 seconds and 40 hundredths
        // give 7540.
        long saved = mode == WarcherGame.ARCADE_MODE ? PlayerPrefs.GetInt(DataManager.MAX_WAVE)
            : PlayerPrefs.GetInt(DataManager.BOSH_RUSH_SEC) * 100 + PlayerPrefs.GetInt(DataManager.BOSH_RUSH_HUN);
        Assert.True(saved > 0);
        // Unsigned runs still save a score but report to no board at all.
        Assert.Equal(signedIn ? new[] { board } : new string[0], Social.reportedScores.Keys.ToArray());
        if (signedIn) Assert.Equal(new[] { saved }, Social.reportedScores[board]);
    }

    [Fact]
    public void BalloonsRunEndSchedulesTheReminderForTomorrow()
    {
        Play.scene("Level", () => WarcherGame.currentMode = WarcherGame.BALLOONS_MODE);
        // Eighty seconds lets the balloons run reach its end screen.
        Play.wait(80);
        Assert.Contains("RetryTextGO", Play.screen());
        var n = AndroidNotificationManager.Instance.scheduled.Single();
        // 86400 seconds is one day after the run ends.
        Assert.Equal(86400, n.seconds);
        Assert.Equal("Warcher Defenders", n.title);
        Assert.Equal(LocalizationIngame.Instance.getValue("Notifications.Desc"), n.message);
    }

    [Theory]
    [InlineData(WarcherGame.BALLOONS_MODE, 0)]
    [InlineData(WarcherGame.ARCADE_MODE, 1)]
    public void NoReminderWithNotificationsOffOrOutsideBalloons(int mode, int notifications)
    {
        // One row turns notifications off in balloons mode and the other leaves them on in arcade;
        // both reach the game-over buttons without scheduling anything.
        Play.scene("Level", () => { WarcherGame.currentMode = mode; PlayerPrefs.SetInt(DataManager.Notifications, notifications); });
        Play.wait(1);
        Play.call("PauseManager.showGameOverBtnsFunc");
        Assert.Contains("RetryTextGO", Play.screen());
        Assert.Empty(AndroidNotificationManager.Instance.scheduled);
    }
}
