namespace LogoPayrollApp.LogoApp.Common
{
    /// <summary>
    /// One shared instance of T, made on first use.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static readonly object _Lock = new object();
        private static T _Instance;

        public static T Instance()
        {
            lock (_Lock)
            {
                return _Instance ?? (_Instance = new T());
            }
        }
    }
}
