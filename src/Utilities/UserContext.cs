using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace CytaDor.Utilities.Login
{
    /// <summary>
    /// The program's own user store: an XML file "users.xml" in the log database folder, of the
    /// shape &lt;Users&gt;&lt;User name="..." salt="..." password="..." authority="..." /&gt;&lt;/Users&gt;.
    /// The password attribute holds the Base64 SHA-256 hash of the user's salt bytes followed by
    /// the UTF-8 password; authority is the decimal LogInHandler.Authorities mask. When the file
    /// is absent it is created from the "users" resource. User elements without a name are kept
    /// as they are but are not accounts.
    /// </summary>
    public class UserContext
    {
        public const string UserFileName = "users.xml";
        private const string UserElement = "User";
        private const string NameAttribute = "name";
        private const string SaltAttribute = "salt";
        private const string PasswordAttribute = "password";
        private const string AuthorityAttribute = "authority";

        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private XDocument _users;

        /// <summary>
        /// Full path of the user file, fixed when Initiate runs; null when the log database
        /// folder could not be created (the users then live in memory only).
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Loads the user file from the log database folder, creating it from the "users"
        /// resource first when it does not exist.
        /// </summary>
        public void Initiate()
        {
            string directory = OptionManager.GetLogDatabaseDirectory();
            FilePath = directory == null ? null : Path.Combine(directory, UserFileName);
            if (FilePath != null && File.Exists(FilePath))
            {
                _users = XDocument.Load(FilePath);
            }
            else
            {
                _users = XDocument.Parse(Properties.Resources.users);
                try
                {
                    Save();
                }
                catch (Exception ex)
                {
                    // The store then lives in memory only, until a later save succeeds.
                    logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Returns the user with this name and password, or null when there is no such user or
        /// the password does not match.
        /// </summary>
        public UserInfo GetUser(string user, string password)
        {
            XElement element = FindUser(user);
            if (element == null || password == null)
            {
                return null;
            }
            byte[] salt;
            try
            {
                salt = Convert.FromBase64String((string)element.Attribute(SaltAttribute) ?? "");
            }
            catch (FormatException)
            {
                return null;
            }
            if (HashPassword(salt, password) != (string)element.Attribute(PasswordAttribute))
            {
                return null;
            }
            return ToUserInfo(element);
        }

        /// <summary>
        /// All accounts in the store (User elements with a name), without their passwords.
        /// </summary>
        public List<UserInfo> GetUsers()
        {
            return Accounts().Select(ToUserInfo).ToList();
        }

        /// <summary>
        /// Adds a user with a new random salt and saves the file. Returns false, and changes
        /// nothing, when the name is empty or already taken. Save errors are thrown.
        /// </summary>
        public bool AddUser(string user, string password, uint authority)
        {
            if (string.IsNullOrEmpty(user) || FindUser(user) != null)
            {
                return false;
            }
            byte[] salt = new byte[16];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(salt);
            }
            _users.Root.Add(new XElement(UserElement,
                new XAttribute(NameAttribute, user),
                new XAttribute(SaltAttribute, Convert.ToBase64String(salt)),
                new XAttribute(PasswordAttribute, HashPassword(salt, password ?? "")),
                new XAttribute(AuthorityAttribute, authority)));
            Save();
            return true;
        }

        /// <summary>
        /// Removes the named user and saves the file. Returns false when there is no such user.
        /// </summary>
        public bool RemoveUser(string user)
        {
            XElement element = FindUser(user);
            if (element == null)
            {
                return false;
            }
            element.Remove();
            Save();
            return true;
        }

        /// <summary>
        /// Writes the store to FilePath; without a path the store stays in memory. A write
        /// failure is thrown to the caller.
        /// </summary>
        public void Save()
        {
            if (FilePath != null)
            {
                _users.Save(FilePath);
            }
        }

        private IEnumerable<XElement> Accounts()
        {
            return _users.Root.Elements(UserElement).Where(e => !string.IsNullOrEmpty((string)e.Attribute(NameAttribute)));
        }

        private XElement FindUser(string user)
        {
            return Accounts().FirstOrDefault(e => (string)e.Attribute(NameAttribute) == user);
        }

        private static UserInfo ToUserInfo(XElement element)
        {
            uint authority;
            uint.TryParse((string)element.Attribute(AuthorityAttribute), out authority);
            return new UserInfo((string)element.Attribute(NameAttribute), authority);
        }

        private static string HashPassword(byte[] salt, string password)
        {
            byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
            byte[] input = new byte[salt.Length + passwordBytes.Length];
            Buffer.BlockCopy(salt, 0, input, 0, salt.Length);
            Buffer.BlockCopy(passwordBytes, 0, input, salt.Length, passwordBytes.Length);
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(input));
            }
        }
    }
}
