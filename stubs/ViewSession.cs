// Stand-in for the Awesome.Iiko.ViewSession library, which shows the plugin's windows on the
// till: it draws nothing.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
