// Stand-in for the RIA Services DomainDataSource control and its DomainDataSourceView.
using System.Collections;
using System.ServiceModel.DomainServices.Client;

namespace System.Windows.Controls
{
    public class DomainDataSource : FrameworkElement
    {
        private bool autoLoad;

        public DomainContext DomainContext { get; set; }

        /// <summary>
        /// The name of the context's query method.
        /// </summary>
        public string QueryName { get; set; }

        /// <summary>
        /// Loads once the page is built: the load waits in the dispatcher queue.
        /// </summary>
        public bool AutoLoad
        {
            get
            {
                return this.autoLoad;
            }
            set
            {
                this.autoLoad = value;
                if (value)
                {
                    Deployment.Current.Dispatcher.BeginInvoke(this.Load);
                }
            }
        }

        public DomainDataSourceView Data { get; } = new DomainDataSourceView();

        public void Load()
        {
            var query = (EntityQuery)this.DomainContext.GetType().GetMethod(this.QueryName).Invoke(this.DomainContext, null);
            this.Data.EntitySet = this.DomainContext.EntityContainer.GetEntitySet(query.EntityType);
            this.DomainContext.Load(query);
        }

        public void SubmitChanges()
        {
            this.DomainContext.SubmitChanges();
        }
    }

    /// <summary>
    /// The loaded entities; added and removed ones are pending changes of the entity set.
    /// </summary>
    public sealed class DomainDataSourceView : IEnumerable
    {
        internal EntitySet EntitySet { get; set; }

        public void Add(object item)
        {
            this.EntitySet.Add((Entity)item);
        }

        public void Remove(object item)
        {
            this.EntitySet.Remove((Entity)item);
        }

        public IEnumerator GetEnumerator()
        {
            return (this.EntitySet ?? (IEnumerable)new object[0]).GetEnumerator();
        }
    }
}
