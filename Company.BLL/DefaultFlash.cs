/*
 * Reads and updates the default flash URL and link through a new data-layer object per call,
 * returning the update result as text.
 */
#region DefaultFlash

using System.Data;

namespace Company.BLL
{
    public class DefaultFlash
    {
        public string upDefaultFlash(string DefaultFlashUrl, string DefaultFlashLink)
        {
            return new Company.DAL.DefaultFlash().upDefaultFlash(DefaultFlashUrl, DefaultFlashLink).ToString();
        }
        public DataTable GetDefaultFlash()
        {
            return new Company.DAL.DefaultFlash().GetDefaultFlash();
        }
    }
}
#endregion
