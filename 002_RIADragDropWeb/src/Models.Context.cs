/*
 * Wraps the TestDragDropEntities container in an Entity Framework ObjectContext that exposes User
 * and Subscriber sets. Each constructor takes its connection from a different source and turns on
 * lazy loading. Each set is created on first read and then cached. The AddTo methods queue new
 * objects under the same entity set names.
 */
namespace RIADragDrop.Web
{
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.EntityClient;

    public class TestDragDropEntities : ObjectContext
    {
        /// <summary>
        /// Resolves the connection string through the configuration entry named
        /// TestDragDropEntities.
        /// </summary>
        public TestDragDropEntities()
            : base("name=TestDragDropEntities",  "TestDragDropEntities")
        {
         	ContextOptions.LazyLoadingEnabled = true;
        }

        public TestDragDropEntities(string connectionString)
            : base(connectionString, "TestDragDropEntities")
        {
         	ContextOptions.LazyLoadingEnabled = true;
        }

        public TestDragDropEntities(EntityConnection connection)
            : base(connection, "TestDragDropEntities")
        {
         	ContextOptions.LazyLoadingEnabled = true;
        }

        private ObjectSet<User> _Users;
        private ObjectSet<Subscriber> _Subscribers;

        public ObjectSet<User> Users
        {
            get
            {
                // Created once and cached, so every read of Users returns the same ObjectSet
                // instance.
                if (_Users == null)
                {
                    _Users = CreateObjectSet<User>("Users");
                }
                return _Users;
            }
        }

        public ObjectSet<Subscriber> Subscribers
        {
            get
            {
                if (_Subscribers == null)
                {
                    _Subscribers = CreateObjectSet<Subscriber>("Subscribers");
                }
                return _Subscribers;
            }
        }

        public void AddToUsers(User user)
        {
            base.AddObject("Users", user);
        }

        public void AddToSubscribers(Subscriber subscriber)
        {
            base.AddObject("Subscribers", subscriber);
        }
    }
}
