namespace RIADragDrop.Web
{
    [global::System.ComponentModel.DataAnnotations.MetadataTypeAttribute(typeof(Subscriber.SubscriberMetadata))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="TestDragDropModel", Name="Subscriber")]
    [global::System.Serializable()]
    public class Subscriber : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// معادل متد سازنده برای ایجاد شیء تایپ شده جدید نوع Subscriber.
        /// </summary>
        /// <param name="subscriberID">مقدار اولیه ویژگی SubscriberID.</param>
        /// <param name="name">مقدار اولیه ویژگی Name.</param>
        public static Subscriber CreateSubscriber(global::System.Int32 subscriberID, global::System.String name)
        {
            Subscriber subscriber = new Subscriber();
            subscriber.SubscriberID = subscriberID;
            subscriber.Name = name;
            return subscriber;
        }

        #endregion
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int32 SubscriberID
        {
            get
            {
                return _SubscriberID;
            }
            set
            {
                if (_SubscriberID != value)
                {
                    ReportPropertyChanging("SubscriberID");
                    _SubscriberID = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SubscriberID");
                }
            }
        }
        private global::System.Int32 _SubscriberID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;

        #endregion

        internal sealed class SubscriberMetadata
        {
            private SubscriberMetadata()
            {
            }

            public string Name
            {
                get;
                set;
            }

            public string SubscriberID
            {
                get;
                set;
            }
        }
    }
}
