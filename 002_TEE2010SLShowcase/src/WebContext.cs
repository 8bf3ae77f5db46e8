using System.ServiceModel.DomainServices.Client.ApplicationServices;

namespace TEE2010SLShowcase
{
    public sealed class WebContext : WebContextBase
    {
        public WebContext()
        {
        }

        /// <summary>
        /// Returns the current shared instance of the <see cref="WebContext"/> for use
        /// in client code.
        /// </summary>
        public new static WebContext Current
        {
            get
            {
                // Typed view of the shared base instance; the cast throws if Current holds another
                // WebContextBase type.
                return (WebContext)WebContextBase.Current;
            }
        }
    }
}
