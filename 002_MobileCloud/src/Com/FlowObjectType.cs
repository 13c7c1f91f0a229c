/*
 * Enumerates control visual states and flow object kinds; a default FlowObjectType is Unknow,
 * value zero.
 */
namespace MobileCloud.Com
{
    public enum NorsarelControlState
    {
        Normal,
        Highlight,
        Down,
        Focus,
        Disabled,
        Selected
    }

    public enum FlowObjectType { Unknow, ShareItemData, AuthorityItemData, TransferTaskData, CompleteTaskData }
}
