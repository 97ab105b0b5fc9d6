namespace RIADragDrop
{
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;


    /// <summary>
    /// Contains application-specific context information provided by the application.
    /// </summary>
    public sealed class WebContext : WebContextBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WebContext"/> class.
        /// </summary>
        public WebContext()
        {
        }

        /// <summary>
        /// Gets the current application-specific context.
        /// </summary>
        public new static WebContext Current
        {
            get
            {
                return (WebContext)WebContextBase.Current;
            }
        }
    }
}
