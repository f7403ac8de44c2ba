// Stand-in for Plugin.CurrentActivity, which no registry serves: the current activity is the
// one the Android stand-in's driver (AndroidHost) shows.
using Android.App;
using Android.Content;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; }
        Context AppContext { get; }
        void Init(Application application);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

        sealed class CurrentActivityImplementation : ICurrentActivity
        {
            Application application;
            public Activity Activity => AndroidHost.Current;
            public Context AppContext => application ?? AndroidHost.Application;
            public void Init(Application app) => application = app;
        }
    }
}
