using System.ServiceModel.DomainServices.Client.ApplicationServices;

namespace PivotAndRia {
    /// <summary>
    /// Base class that encapsulates the current Silverlight authentication state for the application.
    /// </summary>
    public sealed class WebContext : WebContextBase {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="WebContext" /> class.
        /// </summary>
        public WebContext() {
        }

        /// <summary>
        /// Gets the current instance of the <see cref="WebContext"/> class.
        /// </summary>
        public new static WebContext Current {
            get {
                // The cast assumes the registered context is this type; if another WebContextBase
                // subclass was registered, this throws InvalidCastException, and it returns null
                // if none was set.
                return (WebContext)WebContextBase.Current;
            }
        }
    }
}
