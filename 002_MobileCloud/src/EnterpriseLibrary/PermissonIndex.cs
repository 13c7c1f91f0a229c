/*
 * Numbers permission kinds with explicit, consecutive values, from zero for visit to eight for
 * log.
 */
namespace MobileCloud.EnterpriseLibrary
{
    public enum PermissonIndex
    {
        PermissonVisit = 0,
        PermissonRead = 1,
        PermissonWrite = 2,
        PermissonUpload = 3,
        PermissonRename = 4,
        PermissonDelete = 5,
        PermissonOutLib = 6,
        PermissonHistoryVersion = 7,
        PermissonLog = 8
    }
}
