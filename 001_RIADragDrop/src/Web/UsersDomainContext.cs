/*
 * Client-side context for the user service, holding a container with one User entity set and
 * building the GetUsers query over a WebDomainClient. Removals made through the users grid are
 * stored as pending changes in the Users set and reach the service only when SubmitChanges runs
 * through the contract's Begin/End submit pair.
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
    
    
    public sealed partial class UsersDomainContext : DomainContext
    {
        
        /// <summary>
        /// Relative address, resolved against the hosting application's location, so the user
        /// service must sit beside the page.
        /// </summary>
        public UsersDomainContext() : 
                this(new WebDomainClient<IUsersDomainServiceContract>(new System.Uri("RIADragDrop-Web-UsersDomainService.svc", System.UriKind.Relative)))
        {
        }
        
        public UsersDomainContext(System.Uri serviceUri) : 
                this(new WebDomainClient<IUsersDomainServiceContract>(serviceUri))
        {
        }
        
        /// <summary>
        /// Every constructor finishes here, so the client passed in handles all loads and submits
        /// of this context.
        /// </summary>
        public UsersDomainContext(DomainClient domainClient) : 
                base(domainClient)
        {
        }
        
        /// <summary>
        /// Returns the container's User set; removals from the users view land in this set as
        /// pending deletes.
        /// </summary>
        public EntitySet<User> Users
        {
            get
            {
                return this.EntityContainer.GetEntitySet<User>();
            }
        }
        
        public EntityQuery<User> GetUsersQuery()
        {
            this.ValidateMethod("GetUsersQuery", null);
            // GetUsers takes no parameters, has no side effects and can be composed with further
            // query operators on the client.
            return this.CreateQuery<User>("GetUsers", null, false, true);
        }
        
        /// <summary>
        /// The container holds only the User set, so entities of any other type cannot be tracked
        /// here.
        /// </summary>
        protected override EntityContainer CreateEntityContainer()
        {
            return new UsersDomainContextEntityContainer();
        }
        
        [ServiceContractAttribute()]
        public interface IUsersDomainServiceContract
        {
            
            [System.ServiceModel.Web.WebGetAttribute()]
            [OperationContractAttribute(AsyncPattern=true, ReplyAction="http://tempuri.org/UsersDomainService/GetUsersResponse", Action="http://tempuri.org/UsersDomainService/GetUsers")]
            [FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/UsersDomainService/GetUsersDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetUsers(System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Completes a GetUsers call started with BeginGetUsers and yields the loaded users.
            /// </summary>
            QueryResult<User> EndGetUsers(System.IAsyncResult result);
            
            [OperationContractAttribute(AsyncPattern=true, ReplyAction="http://tempuri.org/UsersDomainService/SubmitChangesResponse", Action="http://tempuri.org/UsersDomainService/SubmitChanges")]
            [FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/UsersDomainService/SubmitChangesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginSubmitChanges(System.Collections.Generic.IEnumerable<ChangeSetEntry> changeSet, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Completes a submit begun with BeginSubmitChanges and returns the processed
            /// change-set entries for the context to apply locally.
            /// </summary>
            System.Collections.Generic.IEnumerable<ChangeSetEntry> EndSubmitChanges(System.IAsyncResult result);
        }

        internal sealed class UsersDomainContextEntityContainer : EntityContainer
        {
            
            public UsersDomainContextEntityContainer()
            {
                // All operations are allowed, so user rows can be added, edited or deleted locally
                // before submitting.
                this.CreateEntitySet<User>(EntitySetOperations.All);
            }
        }
    }
}
