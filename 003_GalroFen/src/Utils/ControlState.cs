namespace GalroFen.Utils
{
    public enum ControlState
    {
        Normal,
        Highlight,
        Down,
        Focus,
        Disabled,
        Selected,
        None
    }
}
