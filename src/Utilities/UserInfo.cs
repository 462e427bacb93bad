namespace CytaDor.Utilities.Login
{
    /// <summary>
    /// One account of the user store: its name and its LogInHandler.Authorities mask.
    /// </summary>
    public class UserInfo
    {
        public string Name { get; private set; }

        /// <summary>
        /// Bit mask of LogInHandler.Authorities values.
        /// </summary>
        public uint Authority { get; private set; }

        public UserInfo(string name, uint authority)
        {
            Name = name;
            Authority = authority;
        }
    }
}
