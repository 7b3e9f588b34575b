/*
 * Lists selectable display themes: a default plus black and white high-contrast variants.
 */
namespace SeldaNix.DTOs
{
    public enum Theme
    {
        /// <summary>
        /// Value 0, so an unset Theme is Default.
        /// </summary>
        Default,
        HighContrastBlack,
        HighContrastWhite
    }
}
