/*
 * Drives the client domain contexts against the running web host and checks each load, insert,
 * update and delete against rows read back through Scalar. The assertions expect seeded users
 * Alice, Bob and Carol in that order, with Alice at key 1 and Bob at key 2, and no subscribers.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ServiceModel.DomainServices.Client;
using RIADragDrop.Web;
using Xunit;

namespace Tests
{
    public class DomainContextTests : Server
    {
        /// <summary>
        /// Builds a users context from the host's Address and queues the full users query; callers
        /// read Users as soon as this returns, with no wait.
        /// </summary>
        private UsersDomainContext LoadUsers()
        {
            var context = new UsersDomainContext(new Uri(this.Address + "ClientBin/RIADragDrop-Web-UsersDomainService.svc"));
            context.Load(context.GetUsersQuery());
            return context;
        }

        [Fact]
        public void UsersLoadAndARemovedUserIsDeleted()
        {
            UsersDomainContext context = this.LoadUsers();
            Assert.Equal(new[] { "Alice", "Bob", "Carol" }, context.Users.Select(u => u.UserName));
            context.Users.Remove(context.Users.First());
            context.SubmitChanges();
            Assert.Equal(2, context.Users.Count());
            // group_concat joins the remaining names with commas, so only Bob and Carol should be
            // left after the delete.
            Assert.Equal("Bob,Carol", this.Scalar("SELECT group_concat(UserName) FROM \"User\""));
        }

        [Fact]
        public void AnAddedSubscriberGetsTheKeyTheDatabaseGaveIt()
        {
            var context = new SubscribersDomainContext(new Uri(this.Address + "ClientBin/RIADragDrop-Web-SubscribersDomainService.svc"));
            var subscriber = new Subscriber { Name = "Alice" };
            context.Subscribers.Add(subscriber);
            context.SubmitChanges();
            // The new subscriber starts at key 0; after the submit it holds the key the database
            // assigned, 1 in an empty table, and is no longer pending.
            Assert.Equal(1, subscriber.SubscriberID);
            Assert.Equal(EntityState.Unmodified, subscriber.EntityState);
            Assert.Equal("Alice", this.Scalar("SELECT Name FROM \"Subscriber\" WHERE SubscriberID = 1"));
        }

        [Fact]
        public void AnUpdateReachesTheDatabase()
        {
            UsersDomainContext context = this.LoadUsers();
            User bob = context.Users.Single(u => u.UserName == "Bob");
            // Setting a field on a loaded entity marks it Modified, which is what makes
            // SubmitChanges send it.
            bob.Active = false;
            Assert.Equal(EntityState.Modified, bob.EntityState);
            context.SubmitChanges();
            Assert.Equal(false, this.Scalar("SELECT Active FROM \"User\" WHERE UserID = 2"));
        }

        [Fact]
        public void AFailedSubmitCarriesTheServerMessage()
        {
            // Both contexts load the same rows, and the first deletes Carol. The second still
            // holds Carol and tries the same delete, which touches 0 rows on the server; the
            // server's text arrives in the exception message.
            UsersDomainContext first = this.LoadUsers(), second = this.LoadUsers();
            first.Users.Remove(first.Users.Last());
            first.SubmitChanges();
            second.Users.Remove(second.Users.Last());
            var error = Assert.Throws<InvalidOperationException>(() => second.SubmitChanges());
            Assert.Contains("unexpected number of rows (0)", error.Message);
        }

        [Fact]
        public void NamesAndKeysAreValidated()
        {
            // A fresh entity takes any key, but an empty UserName and a 51-character Name are
            // refused. A loaded entity refuses a key change and keeps UserID 1.
            var user = new User { UserID = 7 };
            Assert.Throws<ValidationException>(() => user.UserName = "");
            Assert.Throws<ValidationException>(() => new Subscriber().Name = new string('x', 51));
            User loaded = this.LoadUsers().Users.First();
            Assert.Throws<ValidationException>(() => loaded.UserID = 9);
            Assert.Equal(1, loaded.UserID);
        }
    }
}
