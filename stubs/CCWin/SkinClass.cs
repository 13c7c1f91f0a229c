// Stand-in for CCWin.SkinClass (CSkin's shared enums): the drawing state of a skin control and the corners to round.
namespace CCWin.SkinClass
{
    public enum ControlState { Normal, Hover, Pressed, Focused }

    public enum RoundStyle { None, All, Left, Right, Top, Bottom }
}
