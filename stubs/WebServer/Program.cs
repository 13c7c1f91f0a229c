namespace WebServer { static class Program { static void Main(string[] args) { } } }
