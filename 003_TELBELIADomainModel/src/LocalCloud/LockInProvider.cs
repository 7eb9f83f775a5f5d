/*
 * Describes a provider with contact fields, an optional ParentLockInProviderId and a
 * LockInProviderType, and builds display text from them. FullName joins ProviderTypeName,
 * ShortName, ReferenceNumber and Alias; the map targets telbelia_global.lockinprovider with
 * LockInProviderId passed to Identity().
 */
using System;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.LocalCloud
{
    public class LockInProvider
    {
        public const int PrivateProviderId = 100;

        public virtual int LockInProviderId { get; set; }
        public virtual string Name { get; set; }
        public virtual string Phone { get; set; }
        public virtual string Address1 { get; set; }
        public virtual string Address2 { get; set; }
        public virtual string City { get; set; }
        public virtual int? ParentLockInProviderId { get; set; }
        public virtual string ShortName { get; set; }
        public virtual string ReferenceNumber { get; set; }
        public virtual bool IsUsedForScreeningForm { get; set; }
        public virtual LockInProviderType ProviderTypeId { get; set; }
        public virtual string Fax { get; set; }
        public virtual string Zip { get; set; }
        public virtual string Alias { get; set; }
        public virtual int? DbId { get; set; }
        public string FullName
        {
            // string.Format writes null parts as empty text, so a provider with only ShortName set
            // still yields the spaces and an empty "()".
            get { return string.Format("{0} {1} {2} ({3})", ProviderTypeName, ShortName, ReferenceNumber, Alias); }
        }

        public virtual string ProviderTypeName
        {
            // Enum.GetName returns null when ProviderTypeId holds a number with no named member,
            // which FullName then shows as empty.
            get { return Enum.GetName(typeof(LockInProviderType), ProviderTypeId); }
        }

        public class LockInProviderMap : BaseMap<LockInProvider>
        {
            public LockInProviderMap()
            {
                Table("telbelia_global.lockinprovider");
                Map(x => x.LockInProviderId).Identity();
                MapAll();
            }
        }
    }
}
