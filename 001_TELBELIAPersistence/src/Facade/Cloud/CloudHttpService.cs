/*
 * Sends requests to the cloud web application's Remote controller, adding an authcode query value
 * to each URL. The code is built by encrypting the username, a timestamp and a fresh GUID. Post
 * sends the model's form serialization and PostJSon sends the model as JSON. Both turn a failed
 * call into a new T that carries the raw reply with Ok false, and otherwise deserialize the reply
 * body into T.
 */
using DBMapper.Model;
using TELBELIA.DomainModel.Cloud;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Utils;

namespace TELBELIA.Persistence.Facade.Cloud
{
    public class CloudHttpService
    {
        static public string RemoteControllerUrl => $@"{Environment.Current.Url}/Remote";

        public string AuthorizedUrl(string action, string username, string overrideUrl = null)
        {
            return $@"{overrideUrl ?? RemoteControllerUrl}/{action}?authcode={AuthCode(username)}";
        }

        /// <summary>
        /// Produces a different code on every call, because the GUID is new each time.
        /// </summary>
        static public string AuthCode(string username)
        {
            var key = "<3DES_KEY>";
            var crypt = new Utils.Crypto3DES(key);
            var data = $"{username},{DateTime.Now.AddMinutes(1).ToString("dd-mm-yyyy-HH-MM-ss")},{Guid.NewGuid().ToString()}";
            data = crypt.Encrypt3DES(data);
            // Swaps +, = and / in the encrypted text for -p-, -e- and -s-, since those characters
            // carry special meaning inside a URL query.
            data = data.Replace("+", "-p-").Replace("=", "-e-").Replace("/", "-s-");

            return data;
        }

        private string AuthCode(CloudBaseRequest model)
        {
            return AuthCode(model.Username);
        }

        public static string PrepareUrl(string url, string action)
        {
            return $@"{url}/{action}";
        }

        public string ActionUrl(string action, string controller)
        {
            return $@"{Environment.Current.Url}/{controller}/{action}";
        }

        public T Post<T>(CloudBaseRequest model, string action) where T : CloudBaseResponse, new()
        {
            string error;
            return Post<T>(model, action, out error);
        }

        /// <summary>
        /// error stays empty on success and holds the raw reply on failure; this overload always
        /// targets the Remote controller URL and ignores any override on the model.
        /// </summary>
        public T Post<T>(CloudBaseRequest model, string action, out string error) where T : CloudBaseResponse, new()
        {
            string returns = "";
            error = "";
            var url = AuthorizedUrl(action, model.Username);
            var ok = Http.postForm(url, ref returns, model.Serialize());

            T res;
            if (!ok)
            {
                error = returns;
                res = new T();
                res.Response = returns;
                res.Ok = ok;
            }
            else
            {
                res = JsonConvert.DeserializeObject<T>(returns);
            }

            return res;
        }

        public T PostJSon<T>(CloudBaseRequest model, string action) where T : CloudBaseResponse, new()
        {
            string returns = "";
            // Unlike Post, honours model.OverrideUrl in place of the Remote controller URL.
            var ok = Http.postJSon(AuthorizedUrl(action, model.Username, model.OverrideUrl), ref returns, Newtonsoft.Json.JsonConvert.SerializeObject(model));

            T res;
            if (!ok)
            {
                res = new T();
                res.Response = returns;
                res.Ok = ok;
            }
            else
            {
                res = JsonConvert.DeserializeObject<T>(returns);
            }

            return res;
        }

    }
}
