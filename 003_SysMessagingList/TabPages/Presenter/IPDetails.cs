/*
 * Plain data holder of four public string fields; the constructor leaves the two address fields
 * null and the two coordinate fields empty.
 */
namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    public class IPDetails
    {
        public string SourceIP;
        public string DestinationDomainName;
        public string Latitude;
        public string Longitude;

        public IPDetails()
        {
            SourceIP = null;
            DestinationDomainName = null;
            Latitude             =    string.Empty;
            Longitude            =    string.Empty;
        }
    }       
}
