/*
 * Data classes for cooperations as the server sends them. The role checks compare user ids with
 * the signed-in user's UserId.
 */
using System.Collections.Generic;

namespace MobileCloud.Cooperation
{
    public class UserView
    {
        public string userId { get; set; }
        public string userName { get; set; }
    }

    /// <summary>A cooperation (co-authoring) as /cooperation lists it; the roles are tested against the signed-in user.</summary>
    public class CooperationView
    {
        public string id, name, description, contentPath, state, createTime, updateTime, closedTime, pathId, currentUserType;
        public UserView creator, integeration;
        public List<UserView> readers = new List<UserView>(), editors = new List<UserView>();
        public List<NorsarelFileInfo> files = new List<NorsarelFileInfo>();

        /// <summary>
        /// A null user, or a null list entry, never counts as the signed-in user, so a missing
        /// integration user makes IsIntegrationer false.
        /// </summary>
        private static bool Me(UserView u) { return u != null && u.userId == Program.MainController.UserInfo.UserId; }
        public bool IsReader() { return readers.Exists(Me); }
        public bool IsCooperationer() { return editors.Exists(Me); }
        public bool IsIntegrationer() { return Me(integeration); }
        public bool IsCreator() { return Me(creator); }
    }
}
