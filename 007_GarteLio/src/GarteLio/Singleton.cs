namespace GarteLio
{
    /// <summary>
    /// One shared instance of a type, made when first asked for.
    /// </summary>
    public static class Singleton<T> where T : new()
    {
        private static T instance;

        public static T GetInstance()
        {
            if (instance == null)
                instance = new T();
            return instance;
        }
    }
}
