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
        None,
        // 待定: the state a label starts in, before the first mouse event
        PENGDING = None
    }
}
