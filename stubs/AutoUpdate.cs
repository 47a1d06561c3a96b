// Stand-in for the maker's update service client: the version list comes from the file that
// web.config's appSetting "AutoUpdateVersionList" names (a site path such as ~/config/updatelist.config).
using System.IO;
using System.Web;
using System.Configuration;

namespace autoup
{
    public class AutoUpdate
    {
        public int Timeout;

        public string GetVersionList()
        {
            return File.ReadAllText(HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["AutoUpdateVersionList"]));
        }
    }
}
