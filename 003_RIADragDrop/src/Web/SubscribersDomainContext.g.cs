namespace RIADragDrop.Web
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;
    using System.ServiceModel.Web;


    /// <summary>
    /// The 'SubscribersDomainContext' DomainContext.
    /// </summary>
    public sealed class SubscribersDomainContext : DomainContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SubscribersDomainContext"/> class.
        /// </summary>
        public SubscribersDomainContext() : 
                this(new WebDomainClient<ISubscribersDomainServiceContract>(new System.Uri("RIADragDrop-Web-SubscribersDomainService.svc", System.UriKind.Relative)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SubscribersDomainContext"/> class.
        /// </summary>
        /// <param name="serviceUri">The URI of the service.</param>
        public SubscribersDomainContext(System.Uri serviceUri) : 
                this(new WebDomainClient<ISubscribersDomainServiceContract>(serviceUri))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SubscribersDomainContext"/> class.
        /// </summary>
        /// <param name="domainClient">The DomainClient instance to use for this DomainContext.</param>
        public SubscribersDomainContext(DomainClient domainClient) : 
                base(domainClient)
        {
        }

        /// <summary>
        /// Gets the set of <see cref="Subscriber"/> entities that can be loaded or modified.
        /// </summary>
        public EntitySet<Subscriber> Subscribers
        {
            get
            {
                return base.EntityContainer.GetEntitySet<Subscriber>();
            }
        }

        /// <summary>
        /// Asynchronously invokes the 'GetSubscribers' operation.
        /// </summary>
        /// <returns>Returns an EntityQuery that represents the asynchronous operation.</returns>
        public EntityQuery<Subscriber> GetSubscribersQuery()
        {
            this.ValidateMethod("GetSubscribersQuery", null);
            return base.CreateQuery<Subscriber>("GetSubscribers", null, false, true);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="EntityContainer"/> for the 'SubscribersDomainContext' DomainContext.
        /// </summary>
        /// <returns>A new <see cref="EntityContainer"/> instance.</returns>
        protected override EntityContainer CreateEntityContainer()
        {
            return new SubscribersDomainContextEntityContainer();
        }

        /// <summary>
        /// A <see cref="EntityContainer"/> implementation that provides a client-side container for the entities and associations used in the
        /// 'SubscribersDomainContext' DomainContext.
        /// </summary>
        internal sealed class SubscribersDomainContextEntityContainer : EntityContainer
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="SubscribersDomainContextEntityContainer"/> class.
            /// </summary>
            public SubscribersDomainContextEntityContainer()
            {
                this.CreateEntitySet<Subscriber>(EntitySetOperations.Add | EntitySetOperations.Remove | EntitySetOperations.Edit);
            }
        }

        /// <summary>
        /// Contract used by the SubscribersDomainService Web service.
        /// </summary>
        [System.ServiceModel.ServiceContractAttribute()]
        public interface ISubscribersDomainServiceContract
        {
            /// <summary>
            /// Asynchronously invokes the service operation corresponding to the '<see cref="SubscribersDomainContext.GetSubscribersQuery()">GetSubscribersQuery</see>' DomainOperationEntry.
            /// </summary>
            /// <param name="callback">The callback method that will be invoked upon completion of the asynchronous call.</param>
            /// <param name="asyncState">A consumer-specified opaque object that is returned when the asynchronous call completes.</param>
            /// <returns>An <see cref="System.IAsyncResult"/> that represents the status of the asynchronous call.</returns>
            [System.ServiceModel.FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/SubscribersDomainService/GetSubscribersDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SubscribersDomainService/GetSubscribers", ReplyAction="http://tempuri.org/SubscribersDomainService/GetSubscribersResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetSubscribers(System.AsyncCallback callback, object asyncState);

            /// <summary>
            /// Asynchronously invokes the service operation corresponding to the '<see cref="SubscribersDomainContext.GetSubscribersQuery()">GetSubscribersQuery</see>' DomainOperationEntry.
            /// </summary>
            /// <param name="result">The <see cref="System.IAsyncResult"/> instance returned when the asynchronous call was made.</param>
            /// <returns>The <see cref="System.ServiceModel.DomainServices.Client.QueryResult&lt;Subscriber&gt;"/> that represents the results of the service operation.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Subscriber> EndGetSubscribers(System.IAsyncResult result);

            /// <summary>
            /// Asynchronously invokes the service operation corresponding to the 'SubmitChanges' service method.
            /// </summary>
            /// <param name="changeSet">The set of changes to submit to the server.</param>
            /// <param name="callback">The callback method that will be invoked upon completion of the asynchronous call.</param>
            /// <param name="asyncState">A consumer-specified opaque object that is returned when the asynchronous call completes.</param>
            /// <returns>An <see cref="System.IAsyncResult"/> that represents the status of the asynchronous call.</returns>
            [System.ServiceModel.FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/SubscribersDomainService/SubmitChangesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SubscribersDomainService/SubmitChanges", ReplyAction="http://tempuri.org/SubscribersDomainService/SubmitChangesResponse")]
            System.IAsyncResult BeginSubmitChanges(IEnumerable<ChangeSetEntry> changeSet, System.AsyncCallback callback, object asyncState);

            /// <summary>
            /// Asynchronously invokes the service operation corresponding to the 'SubmitChanges' service method.
            /// </summary>
            /// <param name="result">The <see cref="System.IAsyncResult"/> instance returned when the asynchronous call was made.</param>
            /// <returns>An <see cref="IEnumerable&lt;ChangeSetEntry&gt;"/> that represents the results of the service operation.</returns>
            IEnumerable<ChangeSetEntry> EndSubmitChanges(System.IAsyncResult result);
        }
    }
}
