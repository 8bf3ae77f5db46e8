// Stand-in for the RIA client's WebContextBase: the application's shared context, which becomes
// Current when it is made (App.xaml makes it among the ApplicationLifetimeObjects).
namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    public abstract class WebContextBase
    {
        protected WebContextBase() { Current = this; }

        public static WebContextBase Current { get; private set; }
    }
}
