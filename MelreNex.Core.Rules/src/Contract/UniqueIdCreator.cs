namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    ///     Provides the ability to create a unique id.
    /// </summary>
    public class UniqueIdCreator : IUniqueIdCreator
    {
        /// <summary>
        /// Lazy builds one shared instance on first access, thread-safely.
        /// </summary>
        private static System.Lazy<IUniqueIdCreator> _instance = new System.Lazy<IUniqueIdCreator>(() => new UniqueIdCreator());

        public string NewUniqueId()
        {
            // The default "D" format yields 36 lowercase hex characters with hyphens.
            return System.Guid.NewGuid().ToString();
        }

        public static IUniqueIdCreator Instance
        {
            get { return _instance.Value; }
        }
    }
}
