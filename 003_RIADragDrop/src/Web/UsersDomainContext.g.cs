namespace RIADragDrop.Web
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;


    /// <summary>
    /// The 'User' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/RIADragDrop.Web")]
    public sealed class User : Entity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="User"/> class.
        /// </summary>
        public User()
        {
        }

        /// <summary>
        /// Gets or sets the 'Active' value.
        /// </summary>
        [DataMember()]
        public bool Active
        {
            get
            {
                return this._active;
            }
            set
            {
                if ((this._active != value))
                {
                    this.RaiseDataMemberChanging("Active");
                    this.ValidateProperty("Active", value);
                    this._active = value;
                    this.RaiseDataMemberChanged("Active");
                }
            }
        }
        private bool _active;

        /// <summary>
        /// Gets or sets the 'UserID' value.
        /// </summary>
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [DataMember()]
        [RoundtripOriginal()]
        public int UserID
        {
            get
            {
                return this._userID;
            }
            set
            {
                if ((this._userID != value))
                {
                    this.ValidateProperty("UserID", value);
                    this._userID = value;
                    this.RaisePropertyChanged("UserID");
                }
            }
        }
        private int _userID;

        /// <summary>
        /// Gets or sets the 'UserName' value.
        /// </summary>
        [Required()]
        [StringLength(50)]
        [DataMember()]
        public string UserName
        {
            get
            {
                return this._userName;
            }
            set
            {
                if ((this._userName != value))
                {
                    this.RaiseDataMemberChanging("UserName");
                    this.ValidateProperty("UserName", value);
                    this._userName = value;
                    this.RaiseDataMemberChanged("UserName");
                }
            }
        }
        private string _userName;

        /// <summary>
        /// Computes a value from the key fields that uniquely identifies this entity instance.
        /// </summary>
        /// <returns>An object instance that uniquely identifies this entity instance.</returns>
        public override object GetIdentity()
        {
            return this._userID;
        }
    }

    /// <summary>
    /// The 'UsersDomainContext' DomainContext.
    /// </summary>
    public sealed class UsersDomainContext : DomainContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UsersDomainContext"/> class.
        /// </summary>
        public UsersDomainContext() : 
                this(new WebDomainClient<IUsersDomainServiceContract>(new System.Uri("RIADragDrop-Web-UsersDomainService.svc", System.UriKind.Relative)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UsersDomainContext"/> class.
        /// </summary>
        /// <param name="serviceUri">The URI of the service.</param>
        public UsersDomainContext(System.Uri serviceUri) : 
                this(new WebDomainClient<IUsersDomainServiceContract>(serviceUri))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UsersDomainContext"/> class.
        /// </summary>
        /// <param name="domainClient">The DomainClient instance to use for this DomainContext.</param>
        public UsersDomainContext(DomainClient domainClient) : 
                base(domainClient)
        {
        }

        /// <summary>
        /// Gets the set of <see cref="User"/> entities that can be loaded or modified.
        /// </summary>
        public EntitySet<User> Users
        {
            get
            {
                return base.EntityContainer.GetEntitySet<User>();
            }
        }

        /// <summary>
        /// Asynchronously invokes the 'GetUsers' operation.
        /// </summary>
        /// <returns>Returns an EntityQuery that represents the asynchronous operation.</returns>
        public EntityQuery<User> GetUsersQuery()
        {
            this.ValidateMethod("GetUsersQuery", null);
            return base.CreateQuery<User>("GetUsers", null, false, true);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="EntityContainer"/> for the 'UsersDomainContext' DomainContext.
        /// </summary>
        /// <returns>A new <see cref="EntityContainer"/> instance.</returns>
        protected override EntityContainer CreateEntityContainer()
        {
            return new UsersDomainContextEntityContainer();
        }

        /// <summary>
        /// A <see cref="EntityContainer"/> implementation that provides a client-side container for the entities and associations used in the
        /// 'UsersDomainContext' DomainContext.
        /// </summary>
        internal sealed class UsersDomainContextEntityContainer : EntityContainer
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="UsersDomainContextEntityContainer"/> class.
            /// </summary>
            public UsersDomainContextEntityContainer()
            {
                this.CreateEntitySet<User>(EntitySetOperations.Add | EntitySetOperations.Remove | EntitySetOperations.Edit);
            }
        }

        /// <summary>
        /// Contract used by the UsersDomainService Web service.
        /// </summary>
        [System.ServiceModel.ServiceContractAttribute()]
        public interface IUsersDomainServiceContract
        {
            /// <summary>
            /// Asynchronously invokes the service operation corresponding to the '<see cref="UsersDomainContext.GetUsersQuery()">GetUsersQuery</see>' DomainOperationEntry.
            /// </summary>
            /// <param name="callback">The callback method that will be invoked upon completion of the asynchronous call.</param>
            /// <param name="asyncState">A consumer-specified opaque object that is returned when the asynchronous call completes.</param>
            /// <returns>An <see cref="System.IAsyncResult"/> that represents the status of the asynchronous call.</returns>
            [System.ServiceModel.FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/UsersDomainService/GetUsersDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/UsersDomainService/GetUsers", ReplyAction="http://tempuri.org/UsersDomainService/GetUsersResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetUsers(System.AsyncCallback callback, object asyncState);

            /// <summary>
            /// Asynchronously invokes the service operation corresponding to the '<see cref="UsersDomainContext.GetUsersQuery()">GetUsersQuery</see>' DomainOperationEntry.
            /// </summary>
            /// <param name="result">The <see cref="System.IAsyncResult"/> instance returned when the asynchronous call was made.</param>
            /// <returns>The <see cref="System.ServiceModel.DomainServices.Client.QueryResult&lt;User&gt;"/> that represents the results of the service operation.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<User> EndGetUsers(System.IAsyncResult result);

            /// <summary>
            /// Asynchronously invokes the service operation corresponding to the 'SubmitChanges' service method.
            /// </summary>
            /// <param name="changeSet">The set of changes to submit to the server.</param>
            /// <param name="callback">The callback method that will be invoked upon completion of the asynchronous call.</param>
            /// <param name="asyncState">A consumer-specified opaque object that is returned when the asynchronous call completes.</param>
            /// <returns>An <see cref="System.IAsyncResult"/> that represents the status of the asynchronous call.</returns>
            [System.ServiceModel.FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/UsersDomainService/SubmitChangesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/UsersDomainService/SubmitChanges", ReplyAction="http://tempuri.org/UsersDomainService/SubmitChangesResponse")]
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
