/*
 * Tests the app's start and its shell: the tab bar, the top bar and badges, the settings window,
 * the back key, the window stack and the async loader. Each test boots Main through `TestBoot`,
 * drives it with text commands, and reads the printed output and the scene objects. xUnit creates
 * a new instance for each test, so the constructor clears two private statics before every test.
 */
using UnityEngine;
using Xunit;

/// <summary>The start and the shell around the game: tabs, settings, back key, async loader.</summary>
public class ShellTests
{
    /// <summary>
    /// A tab counts as shown when its Canvas is enabled.
    /// </summary>
    static bool Shown(string tab) => EngineHost.Find("Tabs/" + tab).GetComponent<Canvas>().enabled;

    static string Show(string path) => TestBoot.Run("show " + path);


    /// <summary>Process-wide statics that a real app starts fresh with: the quitting flag of the
    /// coroutine singleton and the back key's polling coroutine.</summary>
    public ShellTests()
    {
        // `GetField` returns null when no such field exists, so `?.` skips that reset.
        const System.Reflection.BindingFlags Static = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
        typeof(PrineRex.Utils.Behaviours.Singleton<PrineRex.Utils.Behaviours.CoroutineManager>).GetField("isQuitting", Static)?.SetValue(null, false);
        typeof(PrineRex.Back.BackManager).GetField("coroutine", Static)?.SetValue(null, null);
    }

    [Fact]
    public void StartOpensGameplayTabWithMusicAndTopBar()
    {
        TestBoot.Boot();
        Assert.Contains("[audio] play Music (loop)", TestBoot.Output.ToString());
        Assert.DoesNotContain("Exception", TestBoot.Output.ToString());
        string screen = TestBoot.Run("wait 0.1", "show");
        Assert.Contains("TabBar", screen);
        Assert.Contains("Coins \"0\"", screen);
        Assert.True(Shown("Gameplay"));
        Assert.False(Shown("LevelPacks"));
        // Four seconds let the level load: pack 0, level 0 starts and is labelled "1-1".
        Assert.Contains("GameStart {packID=0, levelID=0", TestBoot.Run("wait 4"));
        Assert.Contains("LevelNumber \"1-1\"", Show("Tabs/Gameplay/UI"));
        var gameplayCamera = Object.FindObjectOfType<PrineRex.Gameplay.GameplayCamera>();
        Assert.True(gameplayCamera.GetComponent<Camera>().enabled);
        // The gameplay camera renders into the texture that the Gameplay tab's RawImage shows.
        Assert.Same(gameplayCamera.RenderTexture, EngineHost.Find("Tabs/Gameplay").GetComponent<UnityEngine.UI.RawImage>().texture);

        // The Marketplace badge: the rewarded coins are ready, then neither they nor the daily spin, then the daily spin is free.
        Assert.Contains("Badge", Show("TabBar/Marketplace"));
        // Claiming the rewarded coins removes the badge; after another 20 seconds it is back.
        TestBoot.Run("click TabBar/Marketplace", "click Tabs/Marketplace/RewardedCoins", "wait 1");
        Assert.DoesNotContain("Badge", Show("TabBar/Marketplace"));
        Assert.Contains("Badge", TestBoot.Run("wait 20", "show TabBar/Marketplace"));
    }

    [Fact]
    public void StartOnLockedCurrentPackOpensLevelPacksWithLockedWindow()
    {
        TestBoot.Boot();
        string done = "{\"isUnlocked\":true,\"rewardClaimed\":true,\"levels\":[{\"stars\":1},{\"stars\":1},{\"stars\":1}]}";
        // The save is written after a fresh boot and kept by the second boot: two completed packs
        // and an empty third pack.
        PlayerPrefs.SetString("LevelPacks.Save", "{\"packs\":[" + done + "," + done + ",{}]}");
        TestBoot.Boot(keepPrefs: true);
        Assert.True(Shown("LevelPacks"));
        // The locked window names the third pack as "(III)".
        Assert.Contains("\"(III)", Show("\"Windows/LevelPackLockedWindow(Clone)\""));
    }

    [Fact]
    public void TabTogglesShowTheirTabs()
    {
        TestBoot.Boot();
        TestBoot.Run("wait 4");
        var shown = new System.Collections.Generic.List<PrineRex.Tab.TabType>();
        // Records each shown tab, so the last entry is the tab most recently signalled.
        TestBoot.Get<PrineRex.Tab.TabShownSignal>().AddListener(shown.Add);
        var gameplayCamera = Object.FindObjectOfType<PrineRex.Gameplay.GameplayCamera>().GetComponent<Camera>();
        var frameworkCamera = EngineHost.Find("Camera").GetComponent<Camera>();
        foreach (var tab in new[] { "LevelPacks", "Marketplace", "Skins", "Gameplay" })
        {
            string printed = TestBoot.Run("click TabBar/" + tab, "wait 0.5");
            Assert.Contains("to=" + tab, printed);
            Assert.Equal(tab, shown[^1].ToString());
            Assert.True(Shown(tab));
            foreach (var other in new[] { "Gameplay", "LevelPacks", "Marketplace", "Skins" })
                if (other != tab) Assert.False(Shown(other));
            bool gameplay = tab == "Gameplay";
            Assert.Equal(gameplay, gameplayCamera.enabled);
            // The framework camera's background is black only while Gameplay is shown, and
            // Gameplay's buttons are scaled to 0 elsewhere.
            Assert.Equal(gameplay, frameworkCamera.backgroundColor == Color.black);
            Assert.Equal(gameplay ? 1f : 0f, EngineHost.Find("Tabs/Gameplay/UI/Buttons").transform.localScale.x);
        }
    }

    [Fact]
    public void SettingsTogglesAreKeptAfterRestart()
    {
        TestBoot.Boot();
        TestBoot.Run("click TopBar/Settings");
        string window = Show("\"Windows/SettingsWindow(Clone)\"");
        // The settings window shows its title and the music and sound labels in Chinese.
        Assert.Contains("\"设置\"", window);
        Assert.Contains("\"音乐\"", window);
        Assert.Contains("\"音效\"", window);
        Assert.Contains("snapshot", TestBoot.Run("click \"Windows/SettingsWindow(Clone)/Music\""));
        Assert.Contains("\"OFF\"", Show("\"Windows/SettingsWindow(Clone)/Music\""));

        // After a restart with prefs kept, music stays OFF while sound is still ON; clicking both
        // swaps them.
        TestBoot.Boot(keepPrefs: true);
        TestBoot.Run("click TopBar/Settings");
        Assert.Contains("\"OFF\"", Show("\"Windows/SettingsWindow(Clone)/Music\""));
        Assert.Contains("\"ON\"", Show("\"Windows/SettingsWindow(Clone)/Sound\""));
        TestBoot.Run("click \"Windows/SettingsWindow(Clone)/Sound\"", "click \"Windows/SettingsWindow(Clone)/Music\"");
        Assert.Contains("\"ON\"", Show("\"Windows/SettingsWindow(Clone)/Music\""));
        Assert.Contains("\"OFF\"", Show("\"Windows/SettingsWindow(Clone)/Sound\""));
    }

    [Fact]
    public void EscapeClosesTopWindowThenLeavesTab()
    {
        TestBoot.Boot();
        // The first Escape closes the settings window and leaves the Skins tab shown.
        TestBoot.Run("wait 4", "click TabBar/Skins", "click TopBar/Settings", "key Escape", "wait 1");
        Assert.DoesNotContain("SettingsWindow", Show("Windows"));
        Assert.True(Shown("Skins"));
        Assert.Contains("to=Gameplay", TestBoot.Run("key Escape", "wait 0.5"));
        Assert.True(Shown("Gameplay"));
        // On Gameplay with no window open, Escape exits the app and stops the engine host.
        Assert.Contains("[android] exit()", TestBoot.Run("key Escape"));
        Assert.False(EngineHost.IsRunning);
    }

    [Fact]
    public void AsyncLoaderShowsWhileLevelLoadsThenHides()
    {
        TestBoot.Boot();
        Assert.Contains("AsyncLoaderWindow", Show("Windows"));
        // The loader is fully opaque during boot and gone after four seconds.
        Assert.Equal(1f, EngineHost.Find("Windows/AsyncLoaderWindow(Clone)").GetComponent<CanvasGroup>().alpha);
        TestBoot.Run("wait 4");
        Assert.DoesNotContain("AsyncLoaderWindow", Show("Windows"));
    }

    [Fact]
    public void WindowStackKeepsFadeUnderTopWindow()
    {
        TestBoot.Boot();
        // Two settings windows and the fade make three children; the fade at index 1 sits between
        // the two windows, under the top one.
        TestBoot.Run("wait 4", "click TopBar/Settings", "click TopBar/Settings");
        var parent = EngineHost.Find("Windows").transform;
        var fade = EngineHost.Find("Windows/Fade");
        Assert.Equal(3, parent.childCount);
        Assert.Equal(1, fade.transform.GetSiblingIndex());
        Assert.True(fade.GetComponent<UnityEngine.UI.Image>().enabled);

        // Clicking the fade closes the top window, and the fade drops to index 0 under the
        // remaining one.
        TestBoot.Run("click Windows/Fade", "wait 1");
        Assert.Equal(0, fade.transform.GetSiblingIndex());
        TestBoot.Run("key Escape", "wait 1");
        // Escape closes the last window, leaving only the fade, whose image is then disabled.
        Assert.Equal(1, parent.childCount);
        Assert.False(fade.GetComponent<UnityEngine.UI.Image>().enabled);
    }

    [Fact]
    public void TabShownTwiceSwitchesOnce()
    {
        TestBoot.Boot();
        string printed = TestBoot.Run("click TabBar/Skins", "click TabBar/Skins", "wait 0.5");
        // Two clicks on the same tab must play the tab change sound once.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(printed, "play TabChange"));
    }
}
