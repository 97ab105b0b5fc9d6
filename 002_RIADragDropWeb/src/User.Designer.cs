namespace RIADragDrop.Web
{
    [global::System.ComponentModel.DataAnnotations.MetadataTypeAttribute(typeof(User.UserMetadata))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="TestDragDropModel", Name="User")]
    [global::System.Serializable()]
    public class User : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// معادل متد سازنده برای ایجاد شیء تایپ شده جدید نوع User.
        /// </summary>
        /// <param name="userID">مقدار اولیه ویژگی UserID.</param>
        /// <param name="userName">مقدار اولیه ویژگی UserName.</param>
        /// <param name="active">مقدار اولیه ویژگی Active.</param>
        public static User CreateUser(global::System.Int32 userID, global::System.String userName, global::System.Boolean active)
        {
            User user = new User();
            user.UserID = userID;
            user.UserName = userName;
            user.Active = active;
            return user;
        }

        #endregion
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int32 UserID
        {
            get
            {
                return _UserID;
            }
            set
            {
                if (_UserID != value)
                {
                    ReportPropertyChanging("UserID");
                    _UserID = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UserID");
                }
            }
        }
        private global::System.Int32 _UserID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                ReportPropertyChanging("UserName");
                _UserName = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("UserName");
            }
        }
        private global::System.String _UserName;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Boolean Active
        {
            get
            {
                return _Active;
            }
            set
            {
                ReportPropertyChanging("Active");
                _Active = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Active");
            }
        }
        private global::System.Boolean _Active;

        #endregion

        internal sealed class UserMetadata
        {
            private UserMetadata()
            {
            }

            public bool Active
            {
                get;
                set;
            }

            public int UserID
            {
                get;
                set;
            }

            public string UserName
            {
                get;
                set;
            }
        }
    }
}
