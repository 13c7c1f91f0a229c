namespace MobileCloud
{
    /// <summary>The signed-in user as 001 hands it over in Program.SetUserInfo.</summary>
    public class UserInfo
    {
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string SessionId { get; set; }
        public string Name { get; set; }
        public int BandWidth { get; set; }
        public string PwdMd5 { get; set; }
        public string FileId { get; set; }
        public string UserSiteId { get; set; }
        public string UserDefaultFilePath { get; set; }
    }
}
