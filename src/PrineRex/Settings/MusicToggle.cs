/*
 * View type that lets SettingsModule bind the music mediator.
 */
namespace PrineRex.Settings
{
    public class MusicToggle : AudioToggle
    {

    }
}
