/*
 * A flat record of one employee row in personal.employees: name, address, phones, birth date,
 * lookup ids, insurance and pay flags, two parallel sets of Em-prefixed contact fields, and import
 * and migration markers. The nested map renames the Id-suffixed lookup properties to their bare
 * column names and then calls MapAll.
 */
using System;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.Personal
{
  public class CommonEmployee
    {
      public int EmployeeId { get; set; }
      public string LastName { get; set; }
      public string FirstName { get; set; }
      public string MidName { get; set; }
      public string Address { get; set; }
      public string Room { get; set; }
      public string City { get; set; }
      public string State { get; set; }
      public string Zip { get; set; }
      public string Phone1 { get; set; }
      public string Phone2 { get; set; }
      public string PhoneExt1 { get; set; }
      public string PhoneExt2 { get; set; }
      public DateTime? Birthday { get; set; }
      public int? CountyId { get; set; }
      public int? SexId { get; set; }
      public int? MaritalId { get; set; }
      public int? RaceId { get; set; }
      public string SSN { get; set; }
      public string privInsurance { get; set; }
      public Boolean privPay { get; set; }
      public Boolean Indigent { get; set; }
      /// <summary>
      /// Held as a string, unlike the nullable int ids around it, and mapped to the language
      /// column.
      /// </summary>
      public string LanguageId { get; set; }      
      public int? CultureId { get; set; }
      public string Mapaddress { get; set; }
      public Boolean Applicant { get; set; }
      public string Comment { get; set; }
      /// <summary>
      /// Fields ending in 1 and 2 form two parallel sets, with H and W variants for the phones and
      /// their extensions.
      /// </summary>
      public string EmName1 { get; set; }
      public string EmName2 { get; set; }
      public string EmPhone1H { get; set; }
      public string EmPhone1W { get; set; }
      public string EmPhone2H { get; set; }
      public string EmPhone2W { get; set; }
      public string EmRel1 { get; set; }
      public string EmRel2 { get; set; }
      public string EmPhoneExt1H { get; set; }
      public string EmPhoneExt1W { get; set; }
      public string EmPhoneExt2H { get; set; }
      public string EmPhoneExt2W { get; set; }
      public string EmEmail1 { get; set; }
      public string EmEmail2 { get; set; }
      public string Email { get; set; }
      public float? Rate { get; set; }
      public DateTime? Application { get; set; }
      public int? PssImport { get; set; }
      public int? StaffImport { get; set; }
      public DateTime? App_Changed { get; set; }
      public int? MigrationId { get; set; }
      public string Photo { get; set; }
      public string SSNOld { get; set; }
      public string PSW { get; set; }

      public class CommonEmployeeMap : BaseMap<CommonEmployee>
     {
     public CommonEmployeeMap()
     {
     Table("personal.employees");
     // Explicit column names are set before MapAll is called: the key goes to id and each lookup
     // id to a column without the Id suffix, so CountyId maps to county.
     Map(x => x.EmployeeId).Column("id").Identity();
     Map(x => x.CountyId).Column("county");
     Map(x => x.SexId).Column("sex");
     Map(x => x.MaritalId).Column("marital");
     Map(x => x.RaceId).Column("race");
     Map(x => x.LanguageId).Column("language");
     Map(x => x.CultureId).Column("culture");
     Map(x => x.MigrationId).Column("migration");
     MapAll();
     }
     }
    }
}
