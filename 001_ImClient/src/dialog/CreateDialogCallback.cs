/*
 * Implemented by whatever drives the group dialogs: CreateDisFirst calls FirstOk, and
 * CreateDisSecond calls SecondPre, SecondCreate and Modify.
 */
using System.Collections.Generic;

namespace ImClient.dialog
{
    /// <summary>
    /// 新建/重命名讨论组(第一步)、选择成员(第二步)与修改成员的回调
    /// </summary>
    public interface CreateDialogCallback
    {
        void FirstOk(string name, bool isRename, string discussGroupId);
        void SecondPre();
        void SecondCreate(List<string> userIds);
        void Modify(string disGroupId, List<string> userIds);
    }
}
