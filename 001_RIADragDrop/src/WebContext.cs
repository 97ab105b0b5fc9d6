/*
 * Exposes the application-wide WebContextBase instance typed as this class, registered at startup.
 */
using System.ServiceModel.DomainServices.Client.ApplicationServices;

namespace RIADragDrop
{
    public sealed class WebContext : WebContextBase
    {
		public new static WebContext Current
        {
            get
            {
				return (WebContext) WebContextBase.Current;
            }
        }
    }
}
