/*
 * Tracks which user is logged in and what they may do. The user name, a stay-logged-in flag and a
 * bit mask of rights are kept in GarraTixSettings.Default. Rights are single bits of Authorities,
 * tested with a bitwise AND against a user's mask or the stored one. SetUser and ClearUser write
 * all three settings and save them, and UserLogedIn reads them back. A shared UserContext is
 * created and initiated on first access, while each instance fills its own table of display names
 * for the rights.
 */
using CytaDor.Utilities.Login;
using System.Collections.Generic;

namespace CytaDor.Utilities
{
    public class LogInHandler
    {
        public enum Authorities
        {
            /// <summary>
            /// Each value is a distinct power of two, so a mask such as 10 means Update plus
            /// HandleUsers.
            /// </summary>
            WriteProtected = 1,
            Update = 2,
            Log = 4,
            HandleUsers = 8,
            FactoryServices = 16,
            ProductionTest = 32,
            ServiceSettings = 64,
            Developer = 128
        }

        public Dictionary<Authorities, string> AuthorityNames = new Dictionary<Authorities, string>();

        private static UserContext _userContext = null;

        public static UserContext userContext
        {
            get
            {
                if (_userContext == null)
                {
                    _userContext = new UserContext();
                    _userContext.Initiate();
                }
                return _userContext;
            }
        }

        public LogInHandler()
        {
            LoadStrings();
        }

        private void LoadStrings()
        {
            AuthorityNames.Add(Authorities.WriteProtected, OptionManager.GetOptionFormString("WriteProtected"));
            AuthorityNames.Add(Authorities.Update, OptionManager.GetOptionFormString("Update"));
            AuthorityNames.Add(Authorities.Log, OptionManager.GetOptionFormString("Log"));
            AuthorityNames.Add(Authorities.HandleUsers, OptionManager.GetOptionFormString("HandleUsers"));
            AuthorityNames.Add(Authorities.FactoryServices, OptionManager.GetOptionFormString("FactoryServices"));
            AuthorityNames.Add(Authorities.ProductionTest, OptionManager.GetOptionFormString("ProductionTest"));
            AuthorityNames.Add(Authorities.ServiceSettings, OptionManager.GetOptionFormString("ServiceSettings"));
            AuthorityNames.Add(Authorities.Developer, OptionManager.GetOptionFormString("Developer"));
        }

        public static bool UserHasAuthority(UserInfo user, Authorities authority)
        {
            uint auth = (uint)authority;
            // A single set bit suffices: with mask 10 and Log (4), 10 & 4 is 0 and gives false,
            // while HandleUsers (8) gives true. Passing several OR-ed rights asks whether any one
            // of them is held.
            return (user.Authority & auth) != 0;
        }

        public static bool CurrentUserHasAuthority(Authorities authority)
        {
            return (GarraTixSettings.Default.UserAuthority & (uint)authority) != 0;
        }

        public static bool UserLogedIn()
        {
            // Both a nonzero mask and a non-empty name are needed, so a user with no rights counts
            // as logged out.
            if (GarraTixSettings.Default.UserAuthority > 0 && GarraTixSettings.Default.UserCurrentyLogedIn != "")
            {
                return true;
            }
            return false;
        }

        public static bool KeepUserLoggedIn()
        {
            return GarraTixSettings.Default.UserStayLogIn;
        }

        public static void SetUser(string user, bool StayLogedIn, uint authority)
        {
            GarraTixSettings.Default.UserCurrentyLogedIn = user;
            GarraTixSettings.Default.UserStayLogIn = StayLogedIn;
            GarraTixSettings.Default.UserAuthority = authority;
            GarraTixSettings.Default.Save();
        }

        public static void ClearUser()
        {
            GarraTixSettings.Default.UserCurrentyLogedIn = "";
            GarraTixSettings.Default.UserStayLogIn = false;
            GarraTixSettings.Default.UserAuthority = 0;
            GarraTixSettings.Default.Save();
        }
    }
}
