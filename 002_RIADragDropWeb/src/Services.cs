/*
 * Exposes the User and Subscriber tables to clients as two domain services, each working over its
 * own TestDragDropEntities context. Queries return the context's set as an IQueryable, so
 * client-side filters compose into the store query. Insert, update and delete only mark entity
 * state on the context, and the base service persists those changes when it submits the change
 * set.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Linq;
using System.ServiceModel.DomainServices.EntityFramework;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;

namespace RIADragDrop.Web
{
    // Implements application logic using the TestDragDropEntities context.
    [EnableClientAccess()]
    public class UsersDomainService : LinqToEntitiesDomainService<TestDragDropEntities>
    {

        public IQueryable<User> GetUsers()
        {
            return this.ObjectContext.Users;

        }

        public void InsertUser(User user)
        {
            // An entity the context already tracks only needs its state switched, while a detached
            // entity sent by the client must be added to the set so the context starts tracking
            // it.
            if ((user.EntityState != EntityState.Detached))
            {
                this.ObjectContext.ObjectStateManager.ChangeObjectState(user, EntityState.Added);
            }
            else
            {
                this.ObjectContext.Users.AddObject(user);
            }
        }

        public void UpdateUser(User currentUser)
        {
            // Attaches the client's entity as modified and passes the original values taken from
            // the change set.
            this.ObjectContext.Users.AttachAsModified(currentUser, this.ChangeSet.GetOriginal(currentUser));
        }

        public void DeleteUser(User user)
        {
            if ((user.EntityState != EntityState.Detached))
            {
                this.ObjectContext.ObjectStateManager.ChangeObjectState(user, EntityState.Deleted);
            }
            else
            {
                // A detached entity must be attached before DeleteObject, which only acts on
                // objects the context tracks.
                this.ObjectContext.Users.Attach(user);
                this.ObjectContext.Users.DeleteObject(user);
            }
        }
    }


    [EnableClientAccess()]
    public class SubscribersDomainService : LinqToEntitiesDomainService<TestDragDropEntities>
    {

        public IQueryable<Subscriber> GetSubscribers()
        {
            return this.ObjectContext.Subscribers;
        }

        public void InsertSubscriber(Subscriber subscriber)
        {
            // Uses the same tracked-versus-detached split as InsertUser.
            if ((subscriber.EntityState != EntityState.Detached))
            {
                this.ObjectContext.ObjectStateManager.ChangeObjectState(subscriber, EntityState.Added);
            }
            else
            {
                this.ObjectContext.Subscribers.AddObject(subscriber);
            }
        }

        public void UpdateSubscriber(Subscriber currentSubscriber)
        {
            this.ObjectContext.Subscribers.AttachAsModified(currentSubscriber, this.ChangeSet.GetOriginal(currentSubscriber));
        }

        public void DeleteSubscriber(Subscriber subscriber)
        {
            if ((subscriber.EntityState != EntityState.Detached))
            {
                this.ObjectContext.ObjectStateManager.ChangeObjectState(subscriber, EntityState.Deleted);
            }
            else
            {
                this.ObjectContext.Subscribers.Attach(subscriber);
                this.ObjectContext.Subscribers.DeleteObject(subscriber);
            }
        }
    }
}
