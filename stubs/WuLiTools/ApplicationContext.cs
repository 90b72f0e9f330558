// Stands in for the maker's WuLiTools library, which can't be had.
namespace WuLiTools.Application
{
    /// <summary>
    /// The running application's context; the application that starts fills it.
    /// </summary>
    public static class ApplicationContext
    {
        public static ApplicationLaunchArgs ApplicationLaunchArgs { get; } = new ApplicationLaunchArgs();
    }
}
