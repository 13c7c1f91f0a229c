
/*
 * Numbers node kinds explicitly, from NONE as zero through SITE as five.
 */
namespace MobileCloud.com
{
    enum NodeType
    {
        NONE=0,
        ORG = 1,
        GROUP = 2,
        ROLE = 3, 
        USER = 4,
        SITE = 5
    }
}
