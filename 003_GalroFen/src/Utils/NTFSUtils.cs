/*
 * Reads and changes NTFS directory ACLs for the LocalSystem account and the current user.
 * AddSystemToAclAndResetSubDir grants SYSTEM read access on a directory and strips explicit SYSTEM
 * rules below it, so those directories inherit the new grant. GetNTFSAttr reports whether SYSTEM
 * can read a path and whether the path is a reparse point, keeping the last answer in a
 * single-entry cache for three seconds. SetFolderAcl toggles Write for the current user.
 */
using log4net;
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace GalroFen.Utils
{
    /// Created on 14-4-29.
    public class NTFSUtils
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(NTFSUtils));

        private static readonly SecurityIdentifier SID_SYSTEM = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);

        /// <summary>
        /// Holds only the most recent lookup; it is volatile so a snapshot stored by one thread is
        /// seen by others, and each snapshot is immutable.
        /// </summary>
        private static volatile NTFSAttr ntfsAttrCache = null;

        /// 只能用于将OWN的对应目录的权限，添加SYSTEM 为LIST, 并将所有子目录的SYSTEM 都设置为Inherit(这样就不会影响子目录的权限了)
        public static void AddSystemToAclAndResetSubDir(String path)
        {
            Preconditions.CheckArgument(!path.EndsWith(Path.DirectorySeparatorChar.ToString()), "path can't end with separator char");

            DirectoryInfo info = new DirectoryInfo(path);
            Preconditions.CheckArgument(info.Exists, "dir don't exists");

            // 处理本级目录
            removeSystemAclWithExplicit(info);

            // Re-read after the removal above was saved, so the new rule is added to the updated
            // ACL.
            DirectorySecurity directoryAcl = info.GetAccessControl(AccessControlSections.Access);
            FileSystemAccessRule fsa = new FileSystemAccessRule(SID_SYSTEM,
                FileSystemRights.Read,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None,
                AccessControlType.Allow);
            directoryAcl.AddAccessRule(fsa);
            info.SetAccessControl(directoryAcl);

            // 处理子目录的,直接添加 SYSTEM为 Inherit，不影响系统目录本身的安全设置
            removeSystemAclOfSubDir(info);
        }

        /// 获取 NTFSAttr， 根据缓存策略，如果缓存命中，则直接从缓存中拿到，否则实时去获取
        public static NTFSAttr GetNTFSAttr(String path)
        {
            // Copied to a local so the validity check and the return use the same snapshot, even
            // if another thread replaces the cache in between.
            NTFSAttr cachedNTFSAttr = ntfsAttrCache;
            if (cachedNTFSAttr != null && cachedNTFSAttr.IsValid(path))
            {
                return cachedNTFSAttr;
            }

            DirectoryInfo dirInfo = new DirectoryInfo(path);
            // 注意这里两个属性的拿法,是以Reparse Point 为对象，而不是以 Path 为对象
            bool isAllowSystemAcl = isAclAllowSystem(dirInfo);
            bool isNTFSLink = isNTFSReparsePoint(dirInfo);
            // Replaces any cached snapshot whatever its path; concurrent callers may each compute
            // and store one, and the last write is kept.
            ntfsAttrCache = new NTFSAttr(path, isAllowSystemAcl, isNTFSLink);
            return ntfsAttrCache;
        }

        private static bool isAclAllowSystem(DirectoryInfo dirInfo)
        {
            Preconditions.CheckNotNull(dirInfo, "dir info can't be null");
            // A missing directory or a non-NTFS volume counts as allowed.
            if (!dirInfo.Exists)
            {
                if (log.IsDebugEnabled) log.DebugFormat("dir don't exist, path: {0}", dirInfo);
                return true;
            }

            if (!DirectoryUtils.IsNTFSPartition(dirInfo.Root.ToString()))
            {
                if (log.IsDebugEnabled) log.DebugFormat("dir don't in a NTFS partition. The system user can always access it, path:{0}", dirInfo);
                return true;
            }

            DirectorySecurity dirAcl = dirInfo.GetAccessControl(AccessControlSections.Access);
            // Explicit and inherited rules are read in the order returned. The first SYSTEM Deny
            // rule, for any rights, gives false, and the first SYSTEM Allow holding all Read bits
            // gives true. SYSTEM Allow rules without full Read are skipped. With no SYSTEM rule
            // the result is false.
            AuthorizationRuleCollection rules = dirAcl.GetAccessRules(true, true, typeof(SecurityIdentifier));
            bool allowed = false;
            foreach (FileSystemAccessRule rule in rules)
            {
                if (rule.IdentityReference == SID_SYSTEM)
                {
                    if (rule.AccessControlType == AccessControlType.Deny) return allowed;
                    if ((rule.FileSystemRights & FileSystemRights.Read) == FileSystemRights.Read) return true;
                }
            }
            return allowed;
        }

        /// 判断目录是否是 NTFS JUNCTION POINT
        private static bool isNTFSReparsePoint(DirectoryInfo dirInfo)
        {
            Preconditions.CheckNotNull(dirInfo, "dir info can't be null");
            if (dirInfo.Exists)
            {
                // A missing directory reports false.
                return (dirInfo.Attributes & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint;
            }
            else
            {
                if (log.IsDebugEnabled) log.DebugFormat("dir don't exist, path: {0}", dirInfo);
                return false;
            }
        }

        private static void removeSystemAclOfSubDir(DirectoryInfo info)
        {
            DirectoryInfo[] subDirArr = info.GetDirectories();
            foreach (DirectoryInfo subInfo in subDirArr)
            {
                // Reparse points are neither changed nor walked into, so a link's target, which
                // may lie outside this tree, is left alone.
                if (isNTFSReparsePoint(subInfo)) continue;
                removeSystemAclWithExplicit(subInfo);
                removeSystemAclOfSubDir(subInfo);
            }
        }

        private static void removeSystemAclWithExplicit(DirectoryInfo info)
        {
            DirectorySecurity dirAcl = info.GetAccessControl(AccessControlSections.Access);
            // Only explicit rules are fetched; inherited SYSTEM rules come from the parent and
            // stay. The ACL is written back even when nothing matched.
            AuthorizationRuleCollection rules = dirAcl.GetAccessRules(true, false, typeof(SecurityIdentifier));
            foreach (FileSystemAccessRule rule in rules)
            {
                if (rule.IdentityReference == SID_SYSTEM)
                {
                    dirAcl.RemoveAccessRule(rule);
                }
            }
            info.SetAccessControl(dirAcl);
        }

        /// 设置 文件夹的权限
        /// 如果true代表设置为只读,否则取消只读
        public static void SetFolderAcl(String path, bool toReadonly)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            if (!di.Exists)
            {
                throw new DirectoryNotFoundException("can't found " + path);
            }
            DirectorySecurity pathAcl = di.GetAccessControl();

            SecurityIdentifier currentUserSID = WindowsIdentity.GetCurrent().User;
            // Looks for the first current-user rule, explicit or inherited, that holds every
            // FileSystemRights.Write bit: Deny means not writable and Allow means writable. Rules
            // covering only part of Write are skipped.
            AuthorizationRuleCollection rules = pathAcl.GetAccessRules(true, true, typeof(SecurityIdentifier));
            FileSystemAccessRule targetRule = null;
            foreach (FileSystemAccessRule rule in rules)
            {
                if (rule.IdentityReference == currentUserSID)
                {
                    bool? isWritable = null;
                    if (rule.AccessControlType == AccessControlType.Deny)
                    {
                        if ((rule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write)
                            isWritable = false;
                    }
                    else
                    {
                        if ((rule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write)
                            isWritable = true;
                    }
                    if (isWritable != null)
                    {
                        // The path is already in the requested state, so targetRule stays null.
                        // For example, toReadonly true with a Deny Write rule gives isWritable
                        // false, so !isWritable is true and the two are equal.
                        if (toReadonly == !isWritable)
                        {
                            break;
                        }
                        else
                        {
                            targetRule = rule;
                            break;
                        }
                    }

                }
            }
            if (targetRule != null)
            {
                AccessControlType newAccessType = toReadonly ? AccessControlType.Deny : AccessControlType.Allow;
                // An inherited rule can't be removed here, so an explicit Write rule of the new
                // type is added beside it.
                if (targetRule.IsInherited)
                {
                    FileSystemAccessRule newRule = new FileSystemAccessRule(currentUserSID,
                        FileSystemRights.Write,
                        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                        PropagationFlags.None,
                        newAccessType);
                    pathAcl.AddAccessRule(newRule);
                }
                else
                {
                    // An explicit rule is split. Its rights minus Write are re-added with the old
                    // type, then Write is added with the new type. For example, Allow Modify with
                    // toReadonly becomes Allow Modify-without-Write plus Deny Write. Both rules
                    // use container and object inheritance whatever the original flags.
                    pathAcl.RemoveAccessRule(targetRule);

                    // setReadonly to current user
                    FileSystemRights rights = targetRule.FileSystemRights & ~FileSystemRights.Write;
                    if (rights != 0)
                    {
                        pathAcl.AddAccessRule(new FileSystemAccessRule(currentUserSID,
                            rights,
                            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                            PropagationFlags.None,
                            targetRule.AccessControlType));
                    }
                    FileSystemAccessRule newRule = new FileSystemAccessRule(currentUserSID,
                        FileSystemRights.Write,
                        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                        PropagationFlags.None,
                        newAccessType);
                    pathAcl.AddAccessRule(newRule);
                }

                // When no rule needed changing, the ACL is not saved.
                di.SetAccessControl(pathAcl);
            }
        }

        /// <summary>
        /// An immutable snapshot of one path's lookup, stamped with its creation time.
        /// </summary>
        public class NTFSAttr
        {
            private static readonly long MAX_CACHED_TIME = TimeSpan.FromSeconds(3).Ticks;

            private readonly long cachedTime;
            private readonly bool isAclAllowSystem;
            private readonly bool isReparsePoint;
            private readonly String path;

            public NTFSAttr(String path, bool isAclAllowSystem, bool isNTFSLink)
            {
                Preconditions.CheckArgument(!path.EndsWith(Path.DirectorySeparatorChar.ToString()));
                this.path = path;
                this.isAclAllowSystem = isAclAllowSystem;
                isReparsePoint = isNTFSLink;
                cachedTime = BasicUtils.GetNowTicks();
            }

            public bool IsValid(String testPath)
            {
                Preconditions.CheckArgument(!testPath.EndsWith(Path.DirectorySeparatorChar.ToString()));
                // Expires once three seconds, counted in TimeSpan ticks, have passed since
                // creation; until then only the same path, ignoring case, matches.
                if (BasicUtils.GetNowTicks() - cachedTime >= MAX_CACHED_TIME)
                {
                    return false;
                }
                return path.Equals(testPath, StringComparison.OrdinalIgnoreCase);
            }

            public bool IsAclAllowSystem
            {
                get { return isAclAllowSystem; }
            }

            public bool IsReparsePoint
            {
                get { return isReparsePoint; }
            }
        }
    }
}
