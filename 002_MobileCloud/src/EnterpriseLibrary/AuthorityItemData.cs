/*
 * Holds one library permission entry as boolean check flags decoded from nine-character strings of
 * '0' and '1', and encodes the check flags back into such a string. The constructor fills the
 * check flags from the permission string through SetCheckedState, then reads the lock flags from
 * the lock string. After that, SetCheckedState changes a right only while its lock flag is false,
 * and it passes every call on to the attached view. GetPermissinString reverses the constructor's
 * decoding for the nine flags from visit to log.
 */
using System;

namespace MobileCloud.EnterpriseLibrary
{
    public class AuthorityItemData
    {
        private CompanyLibPermission companyLibPermission;
        private AuthorityItem view;
        /// <summary>
        /// Assigned once for each instance, when the object is created.
        /// </summary>
        public readonly long Id = Util.GenerateId();
        public bool checkInfoChecked;
        public bool checkVisitChecked;
        public bool checkReadChecked;
        public bool checkWriteChecked;
        public bool checkUploadChecked;
        public bool checkRenameChecked;
        public bool checkDeleteChecked;
        public bool checkOutLibChecked;
        public bool checkHistoryChecked;
        public bool checkLogChecked;
        public bool checkLockChecked;

        public bool lockReadChecked;
        public bool lockWriteChecked;
        public bool lockUploadChecked;
        public bool lockRenameChecked;
        public bool lockDeleteChecked;
        public bool lockOutLibChecked;
        public bool lockHistoryChecked;
        public bool lockLogChecked;

        public CompanyLibPermission CompanyLibPermission
        {
            get { return companyLibPermission; }
            set { companyLibPermission = value; }
        }

        public AuthorityItem View
        {
            get { return view; }
            set { view = value; }
        }

        public AuthorityItemData(CompanyLibPermission companyLibPermission)
        {
            this.companyLibPermission = companyLibPermission;
            
            // String position i goes to checked-state index i + 1, so position 0 sets visit and
            // position 8 sets log. The lock fields are still false at this point and view is still
            // null, so no lock blocks these loads and nothing is passed to a view.
            for (int i = 0; i < 9; ++i)
            {
                SetCheckedState(i + 1, GetPermission(i));
            }

            checkLockChecked = false;

            // Lock string positions 1 through 8 map to read through log, the same positions those
            // rights hold in the permission string.
            lockReadChecked = IsLockPermission(1);
            lockWriteChecked = IsLockPermission(2);
            lockUploadChecked = IsLockPermission(3);
            lockRenameChecked = IsLockPermission(4);
            lockDeleteChecked = IsLockPermission(5);
            lockOutLibChecked = IsLockPermission(6);
            lockHistoryChecked = IsLockPermission(7);
            lockLogChecked = IsLockPermission(8);
        }

        private bool GetPermission(int index)
        {
            // A string that is null, empty or not exactly nine characters long yields false for
            // every index, and so does an index outside 0 to 8.
            if (string.IsNullOrEmpty(CompanyLibPermission.permission) || CompanyLibPermission.permission.Length != 9 || index < 0 || index >= 9)
            {
                return false;
            }
            // Only the character '1' counts as granted; for "110000001", indexes 0, 1 and 8 return
            // true.
            if (CompanyLibPermission.permission.Substring(index, 1).Equals("1"))
            {
                return true;
            }
            return false;
        }

        public bool IsLockPermission(int index)
        {
            if (string.IsNullOrEmpty(CompanyLibPermission.lockPermission) || CompanyLibPermission.lockPermission.Length != 9 || index < 0 || index >= 9)
            {
                return false;
            }
            if (CompanyLibPermission.lockPermission.Substring(index, 1).Equals("1"))
            {
                return true;
            }
            return false;
        }

        public string GetPermissinString()
        {
            // The order matches the constructor's decoding, so a newly built object with
            // permission "101000000" returns that same string. The info and lock check flags are
            // not part of it.
            string permission = string.Empty;
            permission += checkVisitChecked ? "1" : "0";
            permission += checkReadChecked ? "1" : "0";
            permission += checkWriteChecked ? "1" : "0";
            permission += checkUploadChecked ? "1" : "0";
            permission += checkRenameChecked ? "1" : "0";
            permission += checkDeleteChecked ? "1" : "0";
            permission += checkOutLibChecked ? "1" : "0";
            permission += checkHistoryChecked ? "1" : "0";
            permission += checkLogChecked ? "1" : "0";
            return permission;
        }

        public void SetCheckedState(int index, bool isChecked)
        {
            // Index 0 is info and index 1 is visit, and neither has a lock. Indexes 2 to 9 change
            // only while the matching lock flag is false, and any other index changes no field.
            switch (index)
            {
                case 0:
                    checkInfoChecked = isChecked;
                    break;
                case 1:
                    checkVisitChecked = isChecked;
                    break;
                case 2:
                    if (!lockReadChecked)
                    {
                        checkReadChecked = isChecked;
                    }
                    break;
                case 3:
                    if (!lockWriteChecked)
                    {
                        checkWriteChecked = isChecked;
                    }
                    break;
                case 4:
                    if (!lockUploadChecked)
                    {
                        checkUploadChecked = isChecked;
                    }
                    break;
                case 5:
                    if (!lockRenameChecked)
                    {
                        checkRenameChecked = isChecked;
                    }
                    break;
                case 6:
                    if (!lockDeleteChecked)
                    {
                        checkDeleteChecked = isChecked;
                    }
                    break;
                case 7:
                    if (!lockOutLibChecked)
                    {
                        checkOutLibChecked = isChecked;
                    }
                    break;
                case 8:
                    if (!lockHistoryChecked)
                    {
                        checkHistoryChecked = isChecked;
                    }
                    break;
                case 9:
                    if (!lockLogChecked)
                    {
                        checkLogChecked = isChecked;
                    }
                    break;
                default:
                    break;
            }

            // The view receives the requested state even when a lock or an unknown index left the
            // fields unchanged.
            if (view != null)
            {
                view.SetCheckedState(index, isChecked);
            }
        }
    }
}
