/*
 * Defines three record shapes for shared data. RemoteFile and RemoteFilePage map to the
 * telbelia_global.pdffile and pdffilepage tables through their nested maps, and each page points
 * back to its file by RemoteFileId. VKDCClient is bound to the telbelia_global.v_allclients view
 * through MapAll. It also adds get-only properties that join phone, address and name parts into
 * display strings.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using DBMapper;
using TELBELIA.DomainModel.Common;

namespace TELBELIA.DomainModel.Cloud.Common {
  public class RemoteFile {
     public virtual int RemoteFileId { get; set; }
     public virtual string Title { get; set; }
     public virtual string UID { get; set; }
     public virtual string Ext { get; set; }
     public virtual int? DataFormId { get; set; }
     public virtual bool IsProcessed { get; set; }
     public virtual int? PageCount { get; set; }

     public virtual DateTime DateCreate { get; set; }
     public virtual DateTime DateUpdate { get; set; }
     public virtual string UserCreate { get; set; }
     public virtual string UserUpdate { get; set; }

     /// <summary>
     /// RemoteFileMap lists no column for Pages, so this map does not fill it. Pages relate to a
     /// file only through RemoteFilePage.RemoteFileId.
     /// </summary>
     public virtual IList<RemoteFilePage> Pages { get; set; }

     public class RemoteFileMap : BaseMap<RemoteFile> {
       public RemoteFileMap() {
         Table("telbelia_global.pdffile");
         Map(x => x.RemoteFileId).Identity();
         Map(x => x.Title, x => x.UID, x => x.PageCount, x => x.IsProcessed, x => x.Ext);
         Map(x => x.UserCreate, x => x.UserUpdate, x => x.DateCreate, x => x.DateUpdate, x => x.DataFormId);
       }
     }
  }

  public class RemoteFilePage {
    public virtual int RemoteFilePageId { get; set; }
    public virtual int RemoteFileId { get; set; }
    public virtual int PageNumber { get; set; }
    public virtual int? DataFormId { get; set; }

    public virtual DateTime DateCreate { get; set; }
    public virtual DateTime DateUpdate { get; set; }
    public virtual string UserCreate { get; set; }
    public virtual string UserUpdate { get; set; }

    public class RemoteFilePageMap : BaseMap<RemoteFilePage> {
      public RemoteFilePageMap() {
        Table("telbelia_global.pdffilepage");
        Map(x => x.RemoteFilePageId).Identity();
        Map(x => x.RemoteFileId, x => x.PageNumber);
        Map(x => x.UserCreate, x => x.UserUpdate, x => x.DateCreate, x => x.DateUpdate, x => x.DataFormId);
      }
    }
  }

  public class VKDCClient {
     public int? RemoteId { get; set; }
     public int SourceId { get; set; }
     public string DB { get; set; }

     public string Firstname { get; set; }
     public string Middlename { get; set; }
     public string Lastname { get; set; }

     public string LegalAddress1 { get; set; }
     public string Phone1 { get; set; }
     public string Phone2 { get; set; }
     public string PhoneExt1 { get; set; }
     public string PhoneExt2 { get; set; }
     /// <summary>
     /// Each extension is added in parentheses only when it is non-empty. The trailing Trim removes
     /// commas, dashes and spaces from both ends. For example, Phone1 "555-1234" with an empty
     /// Phone2 gives "555-1234, ", which trims to "555-1234". All parts empty gives ", ", which
     /// trims to "". The same trim would also strip a dash at either end of a phone value.
     /// </summary>
     public string Phones { 
        get {
           return string.Format("{0}{1}, {2}{3}",
                  Phone1, string.IsNullOrEmpty(PhoneExt1) ? "" : " (" + PhoneExt1 + ")",
                  Phone2, string.IsNullOrEmpty(PhoneExt2) ? "" : " (" + PhoneExt2 + ")").Trim(',', '-', ' ');
        }
     }

     /// <summary>
     /// Nothing is trimmed here, so empty parts still leave their separators. With no apartment,
     /// "12 Main St", city "Springfield", state "IL" and zip "62701" give "12 Main St, Springfield
     /// IL, 62701". An apartment "4B" adds " (4B) " right after the comma and space.
     /// </summary>
     public string FullLegalAddress {
       get {
         return string.Format("{0}, {1}{2} {3}, {4}",
           LegalAddress1,
           string.IsNullOrEmpty(LegalApt) ? "" : " (" + LegalApt + ") ",
           LegalCity, LegalState, LegalZip);
       }
     }

     /// <summary>
     /// Uses the same layout and rules as FullLegalAddress, but takes Address1, Apt, City, State
     /// and Zip.
     /// </summary>
     public string FullRealAddress {
       get {
         return string.Format("{0}, {1}{2} {3}, {4}",
           Address1,
           string.IsNullOrEmpty(Apt) ? "" : " (" + Apt + ") ",
           City, State, Zip);
       }
     }

     public string LegalApt { get; set; }
     public string LegalCity { get; set; }
     public string LegalState { get; set; }
     public string LegalZip { get; set; }

     public string Address1 { get; set; }
     public string City { get; set; }
     public string Zip { get; set; }
     public string State { get; set; }
     public string Apt { get; set; }

     public DateTime BirthDate { get; set; }          // Родной
     public DateTime? LegalBirthday { get; set; }      // Legal

     public int? MaritalId { get; set; }
     public int? Race { get; set; }
     public int? SexId { get; set; }

     public string SSNCode { get; set; }
     public string Medicaid { get; set; }

     public string DoctorName { get; set; }
     public string DoctorUpin { get; set; }
     public string DoctorPhone { get; set; }

     public string PharmacyName { get; set; }
     public string PharmacyPhone { get; set; }

     public string Hospital1 { get; set; }
     public string Hospital2 { get; set; }

     public string Location { get; set; }
     public string Transportation { get; set; }
     public string UserName { get; set; }

     public DateTime? DateRecord { get; set; }

     public int? CountyId { get; set; }
     public int? LegalCountyId { get; set; }


     public string MapAddress { get; set; }

     /// <summary>
     /// Trim strips only whitespace at the ends. A null Middlename turns "Doe, John " into "Doe,
     /// John", but an empty Lastname still leaves a leading comma, as in ", John".
     /// </summary>
     public string FullName { get { return (Lastname + ", " + Firstname + " " + Middlename).Trim(); } }

    public class VKDCClientMap : BaseMap<VKDCClient> {
       public VKDCClientMap() {
         Table("telbelia_global.v_allclients");
         MapAll();
       }
     }
  }
}
