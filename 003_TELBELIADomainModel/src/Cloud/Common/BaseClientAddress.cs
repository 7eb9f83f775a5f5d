/*
 * Holds a client's postal address parts, county data and two flags. FullAddress joins the address
 * parts into one display line.
 */
namespace TELBELIA.DomainModel.Cloud.Common
{
    public class BaseClientAddress
    {
        public int ClientId { get; set; }


        public string FullAddress
        {
            get
            {
                // The room is wrapped in parentheses with a space on each side. With Address "1 A
                // St", Room "2", City "X", State "Y" and Zip "9", the result is "1 A St,  (2) X Y,
                // 9". With no room it is "1 A St, X Y, 9". Null parts format as empty text.
                return string.Format("{0}, {1}{2} {3}, {4}", Address, 
                    string.IsNullOrEmpty(Room)?"": " ("+Room+") ",  City, State, Zip);
            }
        }
        public string Address { get; set; }
        public string Room { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }

        public int? CountyId { get; set; }
        public string MapAddress { get; set; }
        public string CountyName { get; set; }
        public bool IsEmpty { get; set; }
        public bool IsRemote { get; set; }
    }
}
