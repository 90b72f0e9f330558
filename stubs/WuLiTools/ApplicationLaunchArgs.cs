// Stands in for the maker's WuLiTools library, which can't be had.
namespace WuLiTools.Application
{
    public class ApplicationLaunchArgs
    {
        /// <summary>
        /// The running application's instance name; null while none is set.
        /// </summary>
        public string InstanceName { get; set; }
    }
}
