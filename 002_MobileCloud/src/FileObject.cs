/*
 * Models one node of a tree of files and folders, where each node records whether it was seen
 * locally, remotely or in both places. Each node also carries its identity, size, hash, times, and
 * permission and lock flags. Nodes link to a parent and a list of children. A node's full local
 * path is rebuilt on every read by walking up through the parents to a root that stores its own
 * path. AddChild is the merge point: when a new child matches an existing sibling by path or Id,
 * the sibling is replaced or upgraded and the location types are combined. The Find methods then
 * look nodes up by path, Id or key id, locking each children list while they scan it.
 */
using log4net;
using log4net.Repository;
using MobileCloud.Model;
using MobileCloud.Model.Enumeration;
using MobileCloud.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace MobileCloud
{
    public class FileObject
    {
        /// <summary>
        /// Integer copies of the FileType enum values, the same values that FileType, IsFold and
        /// IsFile compare against.
        /// </summary>
        public const int FILE_TYPE_FILE = (int)MobileCloud.Model.Enumeration.FileType.FILE, FILE_TYPE_FOLD = (int)MobileCloud.Model.Enumeration.FileType.FOLD;
        /// <summary>
        /// Taken from Util.GenerateId() when the object is created. ChildrenKeyIds and
        /// FindChildByKeyId identify children by this value, not by Id or path.
        /// </summary>
        private long keyId = Util.GenerateId();

        public long KeyId
        {
            get { return keyId; }
            set { keyId = value; }
        }

        private string id = "";
        private string parentId = "";
        private string ownerType = ""; // 0 个人或部门
        private string ownerId = "";
        /// <summary>
        /// Defaults to a file, so AddChild refuses children on a new node until FileType is set to
        /// the folder value.
        /// </summary>
        private int fileType = (int)MobileCloud.Model.Enumeration.FileType.FILE;
        private string fileName = "";
        private long fileSize = 0;
        private string hash = "";
        private string mtime = ""; // 修改时间
        private string localCreationTime = ""; // 创建时间
        private string localLastWriteTime = ""; // 修改时间
        private NorsarelFileInfo cloudFileInfo = null;
        private FileObject parent = null;
        private List<FileObject> children = new List<FileObject>();
        private string localPath = "";
        /// <summary>
        /// Starts as NULL. AddChild overwrites it with the location the child was added under, or
        /// with REMOTE_AND_LOCAL when the child merges with an existing sibling.
        /// </summary>
        private int fileLocationType = (int)MobileCloud.Model.Enumeration.FileLocationType.NULL; // 文件的位置类型

        //true:文件被删除，刷新不刷新显示
        //false:文件未被删除，刷新一定刷新显示
        private bool isValid = true;

        private int fileStatus = (int)MobileCloud.Model.Enumeration.FileStatus.NOSTATUS;
		private bool uploadPermission = true;
		private bool downloadPermission = true;
		private bool deletePermission = true;
		private bool renamePermission = true;
		private int lockType;
		private string lockUserId;

        public bool RenamePermission
        {
            get { return renamePermission; }
            set { renamePermission = value; }
        }
        public bool DeletePermission
        {
            get { return deletePermission; }
            set { deletePermission = value; }
        }
        public bool DownloadPermission
        {
            get { return downloadPermission; }
            set { downloadPermission = value; }
        }
        public bool UploadPermission
        {
            get { return uploadPermission; }
            set { uploadPermission = value; }
        }
        public string LockUserId
        {
            get { return lockUserId; }
            set { lockUserId = value; }
        }
        public int LockType
        {
            get { return lockType; }
            set { lockType = value; }
        }

        /// <summary>
        /// Only a lockType of exactly 1 counts as locked; the default 0 and every other value read
        /// as not locked.
        /// </summary>
        public bool IsLock()
        {
            return lockType == 1;
        }

        public int FileStatus
        {
            get { return fileStatus; }
            set { fileStatus = value; }
        }

        public NorsarelFileInfo CloudFileInfo
        {
            get { return cloudFileInfo; }
            set { cloudFileInfo = value; }
        }

        public bool IsValid
        {
            get { return isValid; }
            set { isValid = value; }
        }

        public int FileLocationType
        {
            get { return fileLocationType; }
            set { fileLocationType = value; }
        }

        public string LocalPath
        {
            get
            {
                // The path is rebuilt recursively from the root's stored path. For example, a root
                // with localPath C:\Sync, a child folder docs and a grandchild a.txt give
                // C:\Sync\docs\a.txt on Windows.
                if (parent != null)
                {
                    return parent.LocalPath + System.IO.Path.DirectorySeparatorChar + fileName;
                }
                else
                {
                    return localPath;
                }
            }
            // The getter reads this stored value back only on a root. For a node with a parent the
            // value is ignored here, though FindFoldChildByPath still compares against it.
            set { localPath = value; }
        }

        /// <summary>
        /// 本地创建时间
        /// </summary>
        public string LocalCreationTime
        {
            get { return localCreationTime; }
            set { localCreationTime = value; }
        }

        /// <summary>
        /// 本地修改时间
        /// </summary>
        public string LocalLastWriteTime
        {
            get { return localLastWriteTime; }
            set { localLastWriteTime = value; }
        }

        public FileObject Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public List<FileObject> Children
        {
            get { return children; }
            set { children = value; }
        }

        /// <summary>
        /// 清空该文件的children
        /// </summary>
        public void ClearChildren()
        {
            children.Clear();
        }

        /// <summary>
        /// 根据基本文件删除他下面匹配的文件
        /// </summary>
        /// <param name="child"></param>
        public void RemoveChild(FileObject child)
        {
            children.Remove(child);
        }

        /// <summary>
        /// 子节点
        /// </summary>
        /// <param name="child"></param>
        public void AddChild(FileObject child, int locationtType, bool isBackup = false, bool isBackupRecovery = false)
        {
            // Merges a child into this folder's list. A file node never takes children, so the
            // call is dropped and the child's Parent is left unchanged.
            if (IsFile())
            {
                return;
            }

            // Parent is set before the loop because the comparisons below read child.LocalPath,
            // which is computed through the parent. The link stays set even on paths that end
            // without adding the child.
            child.Parent = this;
            // On each match the old entry is removed, the newcomer is appended at the end and the
            // method returns at once. The return is required: continuing a foreach after the list
            // has changed throws InvalidOperationException. The replaced node's own Children are
            // not moved to the newcomer.
            foreach (FileObject item in children)
            {
                // For a remote child, a local sibling with the same path becomes one
                // REMOTE_AND_LOCAL entry. A remote sibling with the same Id is replaced and stays
                // REMOTE, and a merged sibling matching by path or Id stays REMOTE_AND_LOCAL.
                // Example: local R\a.txt is present and a remote a.txt arrives under R; the paths
                // match, the local entry is removed and the remote node is appended as
                // REMOTE_AND_LOCAL.
                if (locationtType == (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE)
                {
                    //备份时判断本地和云盘
                    if (isBackup && !isBackupRecovery && item.FileLocationType == (int)MobileCloud.Model.Enumeration.FileLocationType.LOCAL && string.Equals(child.LocalPath, item.LocalPath))
                    {
                        children.Remove(item);
                        child.FileLocationType = (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE_AND_LOCAL;
                        children.Add(child);
                        return;
                    }

                    //判断云盘和云盘
                    if (item.FileLocationType == (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE && string.Equals(child.Id, item.Id))
                    {
                        children.Remove(item);
                        child.FileLocationType = (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE;
                        children.Add(child);
                        return;
                    }

                    //判断本地和云盘
                    if (item.FileLocationType == (int)MobileCloud.Model.Enumeration.FileLocationType.LOCAL && string.Equals(child.LocalPath, item.LocalPath))
                    {
                        children.Remove(item);
                        child.FileLocationType = (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE_AND_LOCAL;
                        children.Add(child);
                        return;
                    }

                    //判断云盘和本地
                    if (item.FileLocationType == (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE_AND_LOCAL && (string.Equals(child.LocalPath, item.LocalPath) || string.Equals(child.Id, item.Id)))
                    {
                        children.Remove(item);
                        child.FileLocationType = (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE_AND_LOCAL;
                        children.Add(child);
                        return;
                    }
                }
                else if (locationtType == (int)MobileCloud.Model.Enumeration.FileLocationType.LOCAL)
                {
                    //判断云盘和本地
                    if (item.FileLocationType == (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE && string.Equals(child.LocalPath, item.LocalPath))
                    {
                        item.FileLocationType = (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE_AND_LOCAL;
                        return;
                    }

                    //判断本地和本地
                    if (item.FileLocationType == (int)MobileCloud.Model.Enumeration.FileLocationType.LOCAL && string.Equals(child.LocalPath, item.LocalPath))
                    {
                        children.Remove(item);
                        child.FileLocationType = (int)MobileCloud.Model.Enumeration.FileLocationType.LOCAL;
                        children.Add(child);
                        return;
                    }

                    //判断云盘和本地
                    if (item.FileLocationType == (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE_AND_LOCAL && (string.Equals(child.LocalPath, item.LocalPath) || string.Equals(child.Id, item.Id)))
                    {
                        children.Remove(item);
                        child.FileLocationType = (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE_AND_LOCAL;
                        children.Add(child);
                        return;
                    }
                }
                else if (locationtType == (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE_AND_LOCAL && !isBackup)
                {
                    //判断云盘和云盘
                    if (item.FileLocationType == (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE || item.FileLocationType == (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE_AND_LOCAL)
                    {
                        if (string.Equals(child.LocalPath, item.LocalPath) || string.Equals(child.Id, item.Id))
                        {
                            children.Remove(item);
                            child.FileLocationType = (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE_AND_LOCAL;
                            children.Add(child);
                            return;
                        }
                    }

                    //判断本地和本地
                    if (item.FileLocationType == (int)MobileCloud.Model.Enumeration.FileLocationType.LOCAL && string.Equals(child.LocalPath, item.LocalPath))
                    {
                        children.Remove(item);
                        child.FileLocationType = (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE_AND_LOCAL;
                        children.Add(child);
                        return;
                    }
                }
            }

            // No sibling matched. During a non-recovery backup a remote child is not added,
            // although its Parent link was already set above. In every other case the child is
            // appended and stamped with the location it was added under.
            if (isBackup && !isBackupRecovery && locationtType == (int)MobileCloud.Model.Enumeration.FileLocationType.REMOTE)
            {
                //本地备份和云端备份直接走文件目录扫描那部分的逻辑
            }
            else
            {
                children.Add(child);
                child.FileLocationType = locationtType;
            }
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }

        public string OwnerType
        {
            get { return ownerType; }
            set { ownerType = value; }
        }

        public string OwnerId
        {
            get { return ownerId; }
            set { ownerId = value; }
        }

        public int FileType
        {
            get { return fileType; }
            set { fileType = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public long FileSize
        {
            get { return fileSize; }
            set { fileSize = value; }
        }

        public string Hash
        {
            get { return hash; }
            set { hash = value; }
        }

        public string Mtime
        {
            get { return mtime; }
            set { mtime = value; }
        }

        public bool IsFold()
        {
            return FileType == (int)MobileCloud.Model.Enumeration.FileType.FOLD;
        }

        /// <summary>
        /// IsFile is the exact negation of IsFold, so any FileType other than the folder value,
        /// including unexpected numbers, counts as a file.
        /// </summary>
        public bool IsFile()
        {
            return FileType != (int)MobileCloud.Model.Enumeration.FileType.FOLD;
        }

        public FileObject FindChildByPath(string filePath)
        {
            // Searches the subtree below this node but not the node itself. It checks every direct
            // child first, then goes depth-first through each folder child in list order, so a
            // shallower match wins. string.Compare is case-sensitive, so paths that differ only in
            // letter case do not match. Nested calls take the child's lock while the parent's lock
            // is still held.
            lock (children)
            {
                foreach (FileObject item in children)
                {
                    if (string.Compare(filePath, item.LocalPath) == 0)
                    {
                        return item;
                    }
                }

                foreach (FileObject item in children)
                {
                    if (item.IsFold())
                    {
                        FileObject entity = item.FindChildByPath(filePath);
                        if (entity != null)
                        {
                            return entity;
                        }
                    }
                }
            }

            return null;
        }

        public FileObject FindFoldChildByPath(string filePath)
        {
            if (IsFile())
            {
                return null;
            }

            // Compares against the stored localPath field, not the computed LocalPath property, so
            // a node under a parent matches here only on a path assigned to it directly.
            if (string.Compare(filePath, localPath) == 0)
            {
                return this;
            }

            lock (children)
            {
                foreach (FileObject item in children)
                {
                    if (item.IsFold() && string.Compare(filePath, item.LocalPath) == 0)
                    {
                        return item;
                    }
                }

                // Deeper levels are searched through FindChildByPath, so a match below the direct
                // children may be a file as well as a folder.
                foreach (FileObject item in children)
                {
                    if (item.IsFold())
                    {
                        FileObject entity = item.FindChildByPath(filePath);
                        if (entity != null)
                        {
                            return entity;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 根据ID查找文件夹
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public FileObject FindFoldChildById(string fileId)
        {
            // Depth-first search for a folder by Id. It checks this node first, then the direct
            // folder children, then recurses into each folder, and every level is restricted to
            // folders.
            if (IsFile())
            {
                return null;
            }

            if (string.Compare(this.Id, fileId) == 0)
            {
                return this;
            }

            lock (children)
            {
                foreach (FileObject item in children)
                {
                    // An empty Id on either side never matches a child, so child nodes with an
                    // empty Id cannot be found this way.
                    if (item.IsFold() && !string.IsNullOrEmpty(fileId) && !string.IsNullOrEmpty(item.Id) && string.Compare(fileId, item.Id) == 0)
                    {
                        return item;
                    }
                }

                foreach (FileObject item in children)
                {
                    if (item.IsFold())
                    {
                        FileObject entity = item.FindFoldChildById(fileId);
                        if (entity != null)
                        {
                            return entity;
                        }
                    }
                }
            }

            return null;
        }

        public FileObject FindChildById(string id)
        {
            // Looks only at direct children, folders or files, without recursing. A null or empty
            // id always returns null.
            if (IsFile())
            {
                return null;
            }

            lock (children)
            {
                foreach (FileObject item in children)
                {
                    if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(item.Id) && string.Compare(id, item.Id) == 0)
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        public List<long> ChildrenKeyIds()
        {
            // Copies the direct children's KeyIds in list order. Unlike the Find methods, it scans
            // without taking the children lock.
            List<long> kids = new List<long>();
            foreach (FileObject item in this.children)
            {
                kids.Add(item.KeyId);
            }

            return kids;
        }

        public FileObject FindChildByKeyId(long keyId)
        {
            // Checks direct children only, matching on the KeyId from Util.GenerateId(). File
            // nodes return null.
            if (IsFile())
            {
                return null;
            }

            lock (children)
            {
                foreach (FileObject item in children)
                {
                    if (keyId == item.KeyId)
                    {
                        return item;
                    }
                }
            }

            return null;
        }
    }
}
