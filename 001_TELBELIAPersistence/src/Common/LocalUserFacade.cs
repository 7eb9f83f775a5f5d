/*
 * Holds the local users in a static dictionary keyed by Id and tracks which of them is logged in.
 * Load must run before lookups or login can find anyone. Authentificate hands Load and Login to
 * the shared login service, naming the "Id" and "Name" properties, and then reports whether a user
 * ended up logged in.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Common;

namespace TELBELIA.Persistence.Common
{
    public class LocalUserFacade : BaseFacadeWC<LocalUser>
    {

        /// <summary>
        /// Set by Login and reset to 0 after a failed login; CurrentUser is null while no loaded
        /// user has this id.
        /// </summary>
        private static int currentUserId_ = 0;


        public static bool Authentificate(IDbConnection conn = null)
        {
            Utils.Service.Login.Authentificate(new Utils.Service.Login.LoadUsersMethod(() =>
            {
                Load(conn);
                return Users.ToList<object>();
            }), new Utils.Service.Login.LoginUserMethod(Login), "Id", "Name");
            return CurrentUser != null;
        }


        private static Dictionary<int, LocalUser> users_ = new Dictionary<int, LocalUser>();
        public static List<LocalUser> Users
        {
            get
            {
                return users_.Values.ToList();
            }
        }


        public static void Load(IDbConnection conn = null)
        {
            // Clearing first drops users removed since the last load. If two rows share an Id, the
            // later one wins.
            users_.Clear();
            List<LocalUser> lu = LocalUserFacade.Instance.List(conn);
            lu.ForEach(c => users_[c.Id] = c);
        }


        public static string GetUserName(int userId)
        {
            LocalUser user = GetById(userId);
            return user == null ? "" : user.Name;
        }



        public static LocalUser GetById(int id)
        {
            return (users_.ContainsKey(id)) ? users_[id] : null;
        }


        public static int CurrentUserId
        {
            get { return currentUserId_; }
        }


        public static LocalUser CurrentUser
        {
            get
            {
                return LocalUserFacade.GetById(CurrentUserId);
            }
        }


        /// <summary>
        /// The stored password is accepted in either of two encodings of the entered text, so
        /// accounts saved with either encoding can log in.
        /// </summary>
        private static LocalUser CheckLogin(int userId, string password)
        {
            LocalUser lu = GetById(userId);
            if (lu != null)
            {
                string p1 = Utils.text.EncodeUserPasswordUnicode(password);
                string p2 = Utils.text.EncodeUserPasswordBase64(password);
                if (lu.Password == p1 || lu.Password == p2)
                    return lu;
            }
            return null;
        }


        public static bool Login(int userId, string password)
        {
            LocalUser user = CheckLogin(userId, password);
            if (user != null)
            {
                currentUserId_ = userId;
                return true;
            }

            currentUserId_ = 0;
            return false;
        }
    }

}
