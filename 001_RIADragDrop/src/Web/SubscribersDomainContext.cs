/*
 * Client-side context for the subscriber service: it holds a container with one Subscriber entity
 * set, builds the GetSubscribers query, and talks to the service through a WebDomainClient over
 * the contract interface declared inside it. Loaded subscribers and local additions or removals
 * live in the Subscribers set until SubmitChanges sends them as a change set.
 */
namespace RIADragDrop.Web
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;
    using System.Windows;
    
    
    public sealed partial class SubscribersDomainContext : DomainContext
    {
        
        /// <summary>
        /// The relative service address is resolved against the application's own location, so the
        /// page must be served from the same site as the service.
        /// </summary>
        public SubscribersDomainContext() : 
                this(new WebDomainClient<ISubscribersDomainServiceContract>(new System.Uri("RIADragDrop-Web-SubscribersDomainService.svc", System.UriKind.Relative)))
        {
        }
        
        public SubscribersDomainContext(System.Uri serviceUri) : 
                this(new WebDomainClient<ISubscribersDomainServiceContract>(serviceUri))
        {
        }
        
        /// <summary>
        /// Both other constructors end here; the DomainClient given here carries every query and
        /// submit made by this context.
        /// </summary>
        public SubscribersDomainContext(DomainClient domainClient) : 
                base(domainClient)
        {
        }
        
        /// <summary>
        /// The set comes from the container built by CreateEntityContainer, so it is the same
        /// instance on every call for one context.
        /// </summary>
        public EntitySet<Subscriber> Subscribers
        {
            get
            {
                return this.EntityContainer.GetEntitySet<Subscriber>();
            }
        }
        
        public EntityQuery<Subscriber> GetSubscribersQuery()
        {
            this.ValidateMethod("GetSubscribersQuery", null);
            // Names the GetSubscribers service operation with no parameters and no side effects,
            // and marks the query as composable so callers can add filtering or sorting.
            return this.CreateQuery<Subscriber>("GetSubscribers", null, false, true);
        }
        
        /// <summary>
        /// Registers only the Subscriber set; loading any other entity type through this context
        /// has no set to hold it.
        /// </summary>
        protected override EntityContainer CreateEntityContainer()
        {
            return new SubscribersDomainContextEntityContainer();
        }
        
        /// <summary>
        /// Uses the Begin/End asynchronous pattern, so each operation is split into a start call
        /// and a matching End call that returns its result.
        /// </summary>
        [ServiceContractAttribute()]
        public interface ISubscribersDomainServiceContract
        {
            
            [System.ServiceModel.Web.WebGetAttribute()]
            [OperationContractAttribute(AsyncPattern=true, ReplyAction="http://tempuri.org/SubscribersDomainService/GetSubscribersResponse", Action="http://tempuri.org/SubscribersDomainService/GetSubscribers")]
            [FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/SubscribersDomainService/GetSubscribersDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetSubscribers(System.AsyncCallback callback, object asyncState);
            
            QueryResult<Subscriber> EndGetSubscribers(System.IAsyncResult result);
            
            [OperationContractAttribute(AsyncPattern=true, ReplyAction="http://tempuri.org/SubscribersDomainService/SubmitChangesResponse", Action="http://tempuri.org/SubscribersDomainService/SubmitChanges")]
            [FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/SubscribersDomainService/SubmitChangesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginSubmitChanges(System.Collections.Generic.IEnumerable<ChangeSetEntry> changeSet, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Returns the entries sent in the change set, which the context uses to update its
            /// local entities after the submit.
            /// </summary>
            System.Collections.Generic.IEnumerable<ChangeSetEntry> EndSubmitChanges(System.IAsyncResult result);
        }

        internal sealed class SubscribersDomainContextEntityContainer : EntityContainer
        {
            
            public SubscribersDomainContextEntityContainer()
            {
                // EntitySetOperations.All lets the set accept adds, edits and removals, which the
                // drop handler's Add relies on.
                this.CreateEntitySet<Subscriber>(EntitySetOperations.All);
            }
        }
    }
}
