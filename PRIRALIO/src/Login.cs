namespace PRIRALIO
{
    /// <summary>
    /// The signed-in operator. The program starts signed in as the administrator.
    /// </summary>
    public class Login
    {
        public static class UserLevel
        {
            public const int admin = 3;
        }

        public static int flag = UserLevel.admin;
        public static string _operator = "admin";
        public static bool bVerifyByKey = false;
    }
}
