namespace ImClient.Context
{
    /// <summary>
    /// 运行时状态：IsOnline 为 false 时不再连接 XMPP 并提示重新登录
    /// </summary>
    public class RuntimeContext
    {
        private static readonly RuntimeContext context = new RuntimeContext();

        public static RuntimeContext GetContext()
        {
            return context;
        }

        public bool IsOnline { get; set; }
    }
}
