using System.ComponentModel.DataAnnotations;
using System.ServiceModel.DomainServices.Client;
using System.Runtime.Serialization;


namespace RIADragDrop.Web
{
    /// <summary>
    /// This class represents a row of data from the 'Subscriber' table.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RIADragDrop.Web")]
    public sealed partial class Subscriber : Entity
    {
        #region Extensibility Method Definitions

        /// <summary>
        /// This method is invoked from the constructor once initialization is complete and
        /// can be used for further object setup.
        /// </summary>
        partial void OnCreated();

        #endregion
    
        /// <summary>
        /// OnCreated runs last, after field defaults, so a partial implementation sees a fully
        /// built entity.
        /// </summary>
        public Subscriber()
        {
            this.OnCreated();
        }

        #region Property SubscriberID

        /// <summary>
        /// The key may be set once on a new entity but not edited afterwards; its original value is
        /// sent back on submit.
        /// </summary>
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [DataMember()]
        [RoundtripOriginal()]
        public int SubscriberID
        {
            get
            {
                return this._subscriberID;
            }
            set
            {
                // Setting the same value does nothing, so no validation or change notice is
                // raised.
                if ((this._subscriberID != value))
                {
                    this.ValidateProperty("SubscriberID", value);
                    this._subscriberID = value;
                    this.RaisePropertyChanged("SubscriberID");
                }
            }
        }
        private int _subscriberID;

        #endregion
   
        #region Property Name

        [Required()]
        [StringLength(50)]
        [DataMember()]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                // Change tracking is told before validation, so an invalid value that throws still
                // leaves the entity marked changing.
                if ((this._name != value))
                {
                    this.RaiseDataMemberChanging("Name");
                    this.ValidateProperty("Name", value);
                    this._name = value;
                    this.RaiseDataMemberChanged("Name");
                }
            }
        }
        private string _name;

        #endregion

        /// <summary>
        /// Returns the identity of this Entity.
        /// </summary>
        public override object GetIdentity()
        {
            // Identity is the key alone; new unsaved subscribers all share 0 until the server
            // assigns one.
            return this._subscriberID;
        }
    }
}
