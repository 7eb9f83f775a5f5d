/*
 * Declares per-client operations on a REMOTE lookup value: a selection test, a display name, local
 * and remote reads, and a save that returns success and passes a message back through the ref
 * error string.
 */
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Common
{
    public abstract class ClientLookupPropertyService<REMOTE> where REMOTE : class
    {
        public abstract bool SelectForClient(ILocalClient client);
        public abstract string GetName(ILocalClient client);
        public abstract REMOTE Get(ILocalClient client);
        public abstract REMOTE GetRemote(ILocalClient client);
        public abstract bool Save(ILocalClient client, REMOTE item, ref string error);
    }
}
