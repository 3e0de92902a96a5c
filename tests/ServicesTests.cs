/*
 * Boots the Main scene and checks the log lines that the notification, deep link, cross promo,
 * analytics, remote config, localization and haptic services print. It also tests the notification
 * time and id helpers and the URL query reader directly. State that outlives one boot
 * (PlayerPrefs, the culture, an environment variable) is either kept on purpose with `keepPrefs`
 * or restored in `finally`.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using PrineRex.Analytics;
using PrineRex.Config;
using PrineRex.Localization;
using PrineRex.LocalNotifications;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Parse;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

/// <summary>Notifications, deep links, cross promo, analytics, remote config, localization, haptics.</summary>
public class ServicesTests
{
    /// <summary>
    /// Counts the regex matches of `pattern` in `text`.
    /// </summary>
    static int Count(string text, string pattern) => Regex.Matches(text, pattern).Count;

    /// <summary>Boots Main on a save with the first two levels of pack 0 done.</summary>
    static void BootWithTwoLevelsDone()
    {
        // The pack has three levels: the first two have a star and a claimed reward, and the third
        // has stars -1.
        const string done = "{\"rewardStarsClaimed\":1,\"stars\":1}", open = "{\"rewardStarsClaimed\":0,\"stars\":-1}";
        TestBoot.BootWithSave(("LevelPacks.Save", "{\"packs\":[{\"isUnlocked\":true,\"rewardClaimed\":false,\"levels\":[" + done + "," + done + "," + open + "]}]}"));
    }

    [Fact]
    public void NotificationsAreScheduledOnStartAndOnFocusAndAClickIsLogged()
    {
        TestBoot.Boot();
        string start = TestBoot.Run("wait 0.5");
        // Three notifications are scheduled at start.
        Assert.Equal(3, UTNotifications.Manager.Instance.Scheduled.Count);
        Assert.Contains("'New puzzles are waiting' 'Guide the lasers to their targets!'", start);

        // Losing and regaining focus cancels all three and schedules three again.
        string focus = TestBoot.Run("focus false", "focus true", "wait 0.5");
        Assert.Contains("[notifications] cancelled all (3)", focus);
        Assert.Equal(3, Count(focus, @"\[notifications\] scheduled #\d+"));

        int id = UTNotifications.Manager.Instance.Scheduled.Keys.First();
        UTNotifications.Manager.Instance.Click(id);
        // A notification id packs the notification number and the time index as number × 100 +
        // time, so id 703 is logged as id=7, time=3.
        Assert.Contains($"[firebase] event NotificationClick {{id={id / 100}, time={id % 100}}}", TestBoot.Output.ToString());
    }

    [Fact]
    public void DeepLinksRecordTheFirstInstallOriginFromALinkOrTheDefaultAndLogIt()
    {
        TestBoot.Boot();
        // Eleven seconds of frames are run so the deep link results are printed.
        string printed = TestBoot.Output + TestBoot.Run("wait 11");
        Assert.Contains("[facebook] deferred app link: none", printed);
        Assert.DoesNotContain("DeepLinkCLick", printed);
        Assert.Contains("[firebase] user property UA_Source=default", printed);
        Assert.Contains("[unity-analytics] event DeepLinkInit {installOrigin=default, UA_Source=default}", printed);
        // With no deferred link, the origin is "default", no click event is sent and the origin is
        // stored in PlayerPrefs.
        Assert.Equal("default", PlayerPrefs.GetString("DeepLinks.InstallOrigin"));

        try
        {
            // The variable supplies the deferred app link; `finally` clears it so later tests
            // start with no link.
            Environment.SetEnvironmentVariable("FACEBOOK_DEFERRED_APP_LINK", "https://example.com/app?origin=summer_ads&x=1");
            TestBoot.Boot();
            printed = TestBoot.Output + TestBoot.Run("wait 11");
            Assert.Contains("[firebase] event DeepLinkCLick {origin=summer_ads}", printed);
            Assert.Contains("[unity-analytics] event DeepLinkInit {installOrigin=summer_ads, UA_Source=summer_ads}", printed);
            Assert.Equal("summer_ads", PlayerPrefs.GetString("DeepLinks.InstallOrigin"));

            // A later run's link is still reported, but the first origin is kept.
            Environment.SetEnvironmentVariable("FACEBOOK_DEFERRED_APP_LINK", "https://example.com/app?origin=winter_promo");
            // Prefs are kept so the origin stored by the previous run is still there.
            TestBoot.Boot("Main", keepPrefs: true);
            printed = TestBoot.Output + TestBoot.Run("wait 11");
            Assert.Contains("[firebase] event DeepLinkCLick {origin=winter_promo}", printed);
            Assert.Contains("[unity-analytics] event DeepLinkInit {installOrigin=summer_ads, UA_Source=summer_ads}", printed);
            Assert.Equal("summer_ads", PlayerPrefs.GetString("DeepLinks.InstallOrigin"));
        }
        finally { Environment.SetEnvironmentVariable("FACEBOOK_DEFERRED_APP_LINK", null); }
    }

    [Fact]
    public void CrossPromoShowsItsGamesAndAClickedGameIsNotShownAgain()
    {
        BootWithTwoLevelsDone();
        string start = TestBoot.Output + TestBoot.Run("wait 1", "show Windows");
        Assert.Contains("Promo", start);
        // The first game shown is picked from the log, so the expected store URL is derived from
        // its name.
        string first = Regex.Match(start, @"CrossPromoShow \{placement=Interstitial, gameName=([^,]+)").Groups[1].Value;
        var url = "https://play.google.com/store/apps/details?id=com.example.game" + (first == "Game One" ? "one" : "two");
        Assert.Contains("OpenURL " + url, TestBoot.Run("click Windows/CrossPromoWindow(Clone)/Promo"));

        // After the interstitial closes, the Marketplace tab must show a game other than the one
        // clicked.
        string market = TestBoot.Run("click Windows/CrossPromoWindow(Clone)/Close", "wait 1", "click TabBar/Marketplace");
        string second = Regex.Match(market, @"CrossPromoShow \{placement=Marketplace, gameName=([^,]+)").Groups[1].Value;
        Assert.NotEqual("", second);
        Assert.NotEqual(first, second);
        Assert.Contains("CrossPromo", TestBoot.Run("show Tabs/Marketplace"));

        // Clicking the Marketplace entry and leaving the tab and coming back removes it.
        TestBoot.Run("click Tabs/Marketplace/CrossPromo", "click TabBar/Gameplay", "click TabBar/Marketplace");
        Assert.DoesNotContain("CrossPromo", TestBoot.Run("show Tabs/Marketplace"));

        TestBoot.Boot("Main", keepPrefs: true);
        // With both games clicked, a restart with prefs kept opens no cross promo window.
        Assert.DoesNotContain("CrossPromoWindow", TestBoot.Run("wait 1", "show Windows"));
    }

    [Fact]
    public void EveryLoggedEventReachesEachServiceWithItsParameters()
    {
        TestBoot.Boot();
        string printed = TestBoot.Output + TestBoot.Run("click TabBar/Marketplace", "wait 1");
        // Each generic analytics log line must have a matching Firebase event.
        Assert.Equal(Count(printed, @"\[Analytics\] Logging analytics event: "), Count(printed, @"\[firebase\] event "));
        Assert.Contains("[firebase] event TabChange {from=Gameplay, to=Marketplace}", printed);
        Assert.Contains("[unity-analytics] event AppStart {firebaseDependencies=True}", printed);

        // `DontLogTo("unity")` keeps the event from Unity Analytics while Firebase still gets it
        // with its parameters.
        TestBoot.Get<IAnalyticsService>().LogEvent(AnalyticsEvent.Create("Test").Parameter("a", 1).DontLogTo("unity"));
        Assert.Contains("[firebase] event Test {a=1}", TestBoot.Output.ToString());
        Assert.DoesNotContain("[unity-analytics] event Test", TestBoot.Output.ToString());
    }

    [Fact]
    public void RemoteConfigKeepsTheLocalValuesOfEveryConfig()
    {
        TestBoot.Boot();
        var names = TestBoot.Get<ConfigModel>().GetAllConfigs().Select(c => c.GetType().Name).ToList();
        foreach (var name in new[] { "AdsConfig", "CrossPromoConfig", "LocalNotificationsConfig", "LocalizationConfig", "IAPConfig", "SpinConfig" })
            Assert.Contains(name, names);

        // After 301 seconds a remote config fetch has run and brought nothing, so the local ads
        // values 2 and 30 stay.
        Assert.Contains("[firebase] remote config fetch: nothing new", TestBoot.Run("wait 301"));
        var ads = TestBoot.Get<ConfigModel>().GetConfig<PrineRex.Ads.AdsConfig>();
        Assert.Equal((2, 30f), (ads.levelsBetweenAds, ads.timeBetweenAds));

        // A remote JSON overwrites only the fields it names.
        ads.ApplyJson("{\"levelsBetweenAds\":5}");
        Assert.Equal((5, 30f), (ads.levelsBetweenAds, ads.timeBetweenAds));
    }

    [Fact]
    public void LocalizationFollowsTheSystemOrTheChosenLanguageAndFallsBackToEnglish()
    {
        // The current culture is replaced for the test and restored in `finally`.
        var culture = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("ar-SA");
            TestBoot.Boot();
            // Under ar-SA the notification title is the Arabic text shaped by `ArabicFixer`.
            Assert.Contains("'" + ArabicSupport.ArabicFixer.Fix("ألغاز جديدة بانتظارك"), TestBoot.Run("wait 0.5"));

            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            TestBoot.Boot();
            var model = TestBoot.Get<LocalizationModel>();
            // French gives the English text, and a missing key returns the given default.
            Assert.Equal("WELCOME", model.GetString("IDS_LEVEL_PACK_WELCOME"));
            Assert.Equal("none", model.GetString("IDS_MISSING", "none"));

            // Setting the override language switches the model's strings at once, without a
            // reboot; the Arabic text ends with a newline.
            TestBoot.Get<LocalizationConfig>().overrideLanguage = Language.AR;
            Assert.Equal(ArabicSupport.ArabicFixer.Fix("مرحبا") + Environment.NewLine, model.GetString("IDS_LEVEL_PACK_WELCOME"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ALitDestinationVibrates()
    {
        // `TApi.currentLevel` is set to (-1, -1) before the boot; on the level that then loads,
        // clicking "Tile 2" lights a destination.
        PrineRex.Api.TApi.currentLevel = new PrineRex.Utils.Structures.Tuple<int, int>(-1, -1);
        TestBoot.Boot();
        Assert.DoesNotContain("[haptic] vibrate", TestBoot.Run("wait 1"));
        Assert.Contains("[haptic] vibrate", TestBoot.Run("click Level/Tile 2", "wait 1"));
    }

    [Fact]
    public void NotificationTimesKeepTheDayAndTheHourWindow()
    {
        // For day offsets 0 to 7, windowed times clamp to 10:00..20:00 on the same date. At 08:30,
        // a 2-day offset gives 10:00 two days on; between 10:00 and 20:00 the time is now plus the
        // offset, within 5 seconds.
        for (int day = 0; day <= 7; day++)
        {
            var now = DateTime.Now.AddHours(day * 24);
            var time = LocalNotificationsUtils.GetNotificationTime(true, 10, 20, day);
            Assert.Equal(now.Date, time.Date);
            if (now.Hour < 10) Assert.Equal(now.Date.AddHours(10), time);
            else if (now.Hour >= 20) Assert.Equal(now.Date.AddHours(20), time);
            else Assert.InRange(time - now, TimeSpan.Zero, TimeSpan.FromSeconds(5));

            // Without the window, the time is always now plus the day offset.
            Assert.InRange(LocalNotificationsUtils.GetNotificationTime(false, 10, 20, day) - now, TimeSpan.Zero, TimeSpan.FromSeconds(5));
        }

        int general = LocalNotificationsUtils.AssembleGeneralNotificationID(7, 3);
        // 7 × 100 + 3 = 703, and both parts read back from it.
        Assert.Equal(703, general);
        Assert.Equal((7, 3), (LocalNotificationsUtils.GetNotificationIDFromGeneralNotificationID(general), LocalNotificationsUtils.GetNotificationTimeFromGeneralNotificationID(general)));
    }

    [Theory]
    [InlineData("https://example.com/app?origin=fb&x=1", "fb")]
    [InlineData("?x=1&origin=tw", "tw")]
    [InlineData("origin=mail", "mail")]
    [InlineData("https://example.com/app?origin=a%20b+c#top", "a b c")]
    [InlineData("https://example.com/app?origin=first&origin=second", "first")]
    [InlineData("https://example.com/app?origin", "")]
    [InlineData("https://example.com/app?x=1", "")]
    [InlineData("", "")]
    [InlineData(null, "")]
    public void QueryValuesAreReadFromAUrlOrABareQuery(string url, string origin)
    {
        Assert.Equal(origin, URLUtils.GetQueryValue(url, "origin"));
    }
}
