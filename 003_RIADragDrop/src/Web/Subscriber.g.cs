namespace RIADragDrop.Web
{
    using System.ComponentModel.DataAnnotations;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;
    
    
    /// <summary>
    /// Represents the Subscriber entity
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/RIADragDrop.Web")]
    public sealed class Subscriber : Entity
    {
        
        private string _name;

        private int _subscriberID;

        /// <summary>
        /// Initializes a new instance of the <see cref="Subscriber"/> class.
        /// </summary>
        public Subscriber()
        {
        }

        /// <summary>
        /// Gets or sets the 'Name' value.
        /// </summary>
        [Required()]
        [StringLength(50)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    this.RaiseDataMemberChanging("Name");
                    this.ValidateProperty("Name", value);
                    this._name = value;
                    this.RaiseDataMemberChanged("Name");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'SubscriberID' value.
        /// </summary>
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int SubscriberID
        {
            get
            {
                return this._subscriberID;
            }
            set
            {
                if ((this._subscriberID != value))
                {
                    this.ValidateProperty("SubscriberID", value);
                    this._subscriberID = value;
                    this.RaisePropertyChanged("SubscriberID");
                }
            }
        }
        
        /// <summary>
        /// Computes the value of the entity's key.
        /// </summary>
        /// <returns>The value of the entity's key.</returns>
        public override object GetIdentity()
        {
            return this._subscriberID;
        }
    }
}
