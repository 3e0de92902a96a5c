/*
 * View type that lets SettingsModule bind the sound-effects mediator.
 */
namespace PrineRex.Settings
{
    public class SfxToggle : AudioToggle
    {

    }
}
