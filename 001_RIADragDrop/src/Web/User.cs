/*
 * Client entity for one user row, with an integer key, a required name of at most 50 characters
 * and an active flag. Each setter does nothing when the value is unchanged; otherwise it validates
 * the new value, stores it and raises change notifications so bindings and change tracking see the
 * edit.
 */
using System.ComponentModel.DataAnnotations;
using System.ServiceModel.DomainServices.Client;
using System.Runtime.Serialization;

namespace RIADragDrop.Web
{
    /// <summary>
    /// This class represents a row of data from the 'User' table.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RIADragDrop.Web")]
    public sealed partial class User : Entity
    {
        #region Extensibility Method Definitions

        /// <summary>
        /// This method is invoked from the constructor once initialization is complete and
        /// can be used for further object setup.
        /// </summary>
        partial void OnCreated();

        #endregion
    
        public User()
        {
            this.OnCreated();
        }

        #region Property UserID

        /// <summary>
        /// The key cannot be edited after being set, except for its first value; RoundtripOriginal
        /// sends its original value back with changes so the service can locate the row.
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
                // Skipping equal values keeps unchanged assignments from being validated or
                // recorded as edits.
                if ((this._userID != value))
                {
                    this.ValidateProperty("UserID", value);
                    this._userID = value;
                    // Only a property-changed notification is raised here, with no data-member
                    // changing or changed calls as the other two setters make.
                    this.RaisePropertyChanged("UserID");
                }
            }
        }
        private int _userID;

        #endregion

        #region Property UserName

        /// <summary>
        /// UserName is copied into Subscriber.Name on a drop, and both carry the same 50-character
        /// limit.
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
                    // The changing notice comes before validation and the changed notice after the
                    // field is stored, bracketing the edit for the entity's change tracking.
                    this.RaiseDataMemberChanging("UserName");
                    this.ValidateProperty("UserName", value);
                    this._userName = value;
                    this.RaiseDataMemberChanged("UserName");
                }
            }
        }
        private string _userName;

        #endregion
   
        #region Property Active

        /// <summary>
        /// No validation attributes, so any bool passes ValidateProperty.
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

        #endregion

        /// <summary>
        /// Returns the identity of this Entity.
        /// </summary>
        public override object GetIdentity()
        {
            // Entity identity is the key alone, so two users with the same UserID count as the
            // same entity within one set.
            return this._userID;
        }
    }
}
