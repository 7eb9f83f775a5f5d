/*
 * Posts requests to the Robot controller of the cloud web application without an authcode, either
 * as the model's form serialization or as JSON. A failed call yields a new T that holds the raw
 * reply with Ok false. A successful call is deserialized from the reply body.
 */
using TELBELIA.DomainModel.Cloud;
using Newtonsoft.Json;
using System;
using Utils;

namespace TELBELIA.Persistence.Facade.Cloud
{
    public class CloudRobotHttpService
    {
        /// <summary>
        /// As a static initializer, this reads Environment.Current.Url once, when the type is first
        /// used, so later changes to that URL are not picked up here.
        /// </summary>
        static string url = $@"{Environment.Current.Url}/Robot";
 
        public string RemoteUrl(string action)
        {
            return $@"{url}/{action}";
        }

        public T Post<T>(CloudBaseRequest model, string action) where T : CloudBaseResponse, new()
        {
            string returns = "";
            var ok = Http.postForm(RemoteUrl(action), ref returns, model.Serialize());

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

        public T PostJSon<T>(CloudBaseRequest model, string action) where T : CloudBaseResponse, new()
        {
            string returns = "";
            var ok = Http.postJSon(RemoteUrl(action), ref returns, Newtonsoft.Json.JsonConvert.SerializeObject(model));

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

        public void Test()
        {
        }

    }
}
