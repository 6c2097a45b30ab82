/*
 * Horizontal alignment choices for controls; ButtonControl defaults to None.
 */
namespace GarraLia.Controls.GUI
{
    public enum HorizontalAlignment
    {
        None,

        Left,
        Center,
        Right
    }
}
