/*
 * Identifies the settings, pause, finish and hint buttons.
 */
namespace Menu
{
    public enum ButtonsID
    {
        settings,
        pause,
        finish,
        hint
    }
}
