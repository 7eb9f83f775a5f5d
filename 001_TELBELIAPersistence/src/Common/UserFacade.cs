/*
 * Caches every user from the database in a static dictionary keyed by Id and tracks which one is
 * logged in. Load must run before GetById, CurrentUser or Login can find anyone, since they only
 * read this cache. Authentificate hands the shared login service a callback that reloads the cache
 * and lists the users, plus Login, with "Id" and "Name" as the member names, then reports whether
 * a current user was set.
 */
using System.Collections.Generic;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Common;
using System.Data;
using Utils;
using Utils.Service;

namespace TELBELIA.Persistence.Common
{
    public class UserFacade : BaseFacadeWC<User>
    {
        private static UserFacade instance_;
        /// <summary>
        /// Created on first access; Load uses it only to run the inherited List query.
        /// </summary>
        private static UserFacade Instance
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new UserFacade();
                }
                return instance_;
            }
        }

        public static bool Authentificate(IDbConnection conn = null)
        {
            Utils.Service.Login.Authentificate(new Utils.Service.Login.LoadUsersMethod(() => {
                                        Load(conn);
                                        return Users.ToList<object>();
                                 }),
                                 new Utils.Service.Login.LoginUserMethod(Login),
                                 "Id", "Name");
            return CurrentUser != null;
        }

        /// <summary>
        /// With 0, CurrentUser is null unless some user really has Id 0.
        /// </summary>
        private static int currentUserId_ = 0;
        private static Dictionary<int, User> users_ = new Dictionary<int, User>();

        public static List<User> Users
        {
            // ToList builds a new list on each call, so callers changing it leave the cache
            // intact.
            get { return users_.Values.ToList(); }
        }

        public static void Load(IDbConnection conn = null)
        {
            // Clearing first drops users no longer in the database; rows sharing an Id keep the
            // last one.
            users_.Clear();
            List<User> allUsers = Instance.List(conn);
            allUsers.ForEach(c => users_[c.Id] = c);
        }

        public static string GetUserName(int userId)
        {
            User user = GetById(userId);
            // An unknown Id gives an empty string instead of null.
            return user == null ? "" : user.Name;
        }

        public static User GetById(int id)
        {
            return users_.ContainsKey(id) ? users_[id] : null;
        }

        public static int CurrentUserId
        {
            get { return currentUserId_; }
        }

        public static User CurrentUser
        {
            get { return GetById(CurrentUserId); }
        }

        private static User CheckLogin(int userId, string password)
        {
            User user = GetById(userId);
            if (user != null)
            {
                // Both encodings of the typed password are built because the stored value may be
                // in either form.
                string encodedUnicode = text.EncodeUserPasswordUnicode(password);
                string encodedBase64 = text.EncodeUserPasswordBase64(password);
                if ((user.Password == encodedUnicode) ||
                    (user.Password == encodedBase64) ||
                    ((users_.Count == 1) && (user.Password == password)))
                    return user;
            }

            return null;
        }

        public static bool Login(int userId, string password)
        {
            User user = CheckLogin(userId, password);
            if (user != null)
            {
                currentUserId_ = userId;
                return true;
            }
            else
            {
                // A failed attempt also logs out whoever was logged in before.
                currentUserId_ = 0;
                return false;
            }
        }
    }
}
