/*
 * Saves one member lock-in link by wrapping it in a one-item list and inserting it, updating the
 * row instead on a duplicate key.
 */
using System.Collections.Generic;
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.Billing;
using System.Data;

namespace TELBELIA.Persistence.Billing
{
    public class MemberLockInProviderFacade : BaseFacadeWC<MemberLockInProvider>
    {
        public static void Save(MemberLockInProvider lockin, IDbConnection conn, IDbTransaction tran)
        {
            SaverWC.FastInsertOnDuplicateUpdate(new List<MemberLockInProvider>() { lockin }, conn, tran, null, null, x => x.REF);
        }
    }
}
