/*
 * Drives the notifications sample scene through `TestBoot` commands ("click", "type", "show",
 * "wait"), which return the text printed meanwhile. The tests check the UTNotifications manager's
 * scheduled list, a popup menu, input values saved across restarts, input checked against a
 * pattern, and objects held inactive until the manager is initialized.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UTNotifications;
using Xunit;

public class NotificationsSampleTests
{
    static GameObject At(string path) => EngineHost.Find(path);

    /// <summary>
    /// Waiting one second lets the manager finish initializing; `keepPrefs` keeps the saved values
    /// across the reboot.
    /// </summary>
    static void BootInitialized(bool keepPrefs = false)
    {
        TestBoot.Boot("NotificationsSample", keepPrefs);
        TestBoot.Run("wait 1");
    }

    [Fact]
    public void MoreButtonOpensItsPopupRunsAnItemAndClosesAgain()
    {
        BootInitialized();
        // Send schedules one notification, which is why "Cancel all" reports (1).
        TestBoot.Run("click Canvas/Send", "click Canvas/More");

        // Carriage returns are removed so the expected text matches on either line ending.
        Assert.Contains("Item(Clone) #0 \"Cancel all\"\n  Item(Clone) #1 \"List scheduled\"", TestBoot.Run("show Canvas/Popup(Clone)").Replace("\r", ""));
        Assert.Contains("[notifications] cancelled all (1)", TestBoot.Run("click Canvas/Popup(Clone)/0"));
        Assert.Empty(Manager.Instance.Scheduled);

        // After the item has run, another click on More leaves no popup.
        TestBoot.Run("click Canvas/More");
        Assert.Null(At("Canvas/Popup(Clone)"));
    }

    [Fact]
    public void ToggleAndInputFieldKeepTheirValuesAfterARestart()
    {
        BootInitialized();
        TestBoot.Run("type Canvas/Title Hello", "click Canvas/Repeat");

        // Rebooting with prefs kept must restore the typed title and the toggle; Send then uses
        // both.
        BootInitialized(keepPrefs: true);
        Assert.Equal("Hello", At("Canvas/Title").GetComponent<InputField>().text);
        Assert.True(At("Canvas/Repeat").GetComponent<Toggle>().isOn);
        Assert.Contains("'Hello' 'repeating'", TestBoot.Run("click Canvas/Send"));
    }

    [Fact]
    public void AValueMissingThePatternMarksItIncorrectAndDisablesTheDependentButton()
    {
        BootInitialized();
        var send = At("Canvas/Send").GetComponent<Button>();
        var label = At("Canvas/Send/Text").GetComponent<Text>();

        // Both non-numeric text and an empty field fail the pattern; each time, "42" must undo the
        // marks.
        foreach (string wrong in new[] { "abc", "" })
        {
            TestBoot.Run("type Canvas/Id " + wrong);
            Assert.True(At("Canvas/Id/Incorrect").activeSelf);
            Assert.False(send.interactable);
            Assert.Equal(send.GetComponent<ButtonHelper>().DisabledColor, label.color);
            Assert.DoesNotContain("scheduled", TestBoot.Run("click Canvas/Send"));

            TestBoot.Run("type Canvas/Id 42");
            Assert.False(At("Canvas/Id/Incorrect").activeSelf);
            Assert.True(send.interactable);
            Assert.Equal(Color.white, label.color);
            // The typed id becomes the scheduled notification's id.
            Assert.Contains("scheduled #42", TestBoot.Run("click Canvas/Send"));
        }
    }

    [Fact]
    public void WaitForInitializedKeepsTheObjectInactiveUntilTheManagerIsInitialized()
    {
        TestBoot.Boot("NotificationsSample");
        // Half a second after boot the manager is not ready, so Send stays inactive; by one second
        // it is initialized and Send is active.
        Assert.False(At("Canvas/Send").activeSelf);
        TestBoot.Run("wait 0.5");
        Assert.False(At("Canvas/Send").activeSelf);

        Assert.Contains("[notifications] initialized", TestBoot.Run("wait 0.5"));
        Assert.True(At("Canvas/Send").activeSelf);

        // A scene loaded once the manager is initialized shows the object at once.
        SceneManager.LoadScene("NotificationsSample");
        TestBoot.Run("wait 0.1");
        Assert.True(At("Canvas/Send").activeSelf);
    }
}
