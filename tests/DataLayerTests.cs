/*
 * Exercises the entity model and the SQLite provider directly, without the web host. Keys assigned
 * on insert come back into the entities, and an update plus a delete from a second context
 * persist.
 */
extern alias server;
using System.Linq;
using server::RIADragDrop.Web;
using Xunit;

namespace Tests
{
    public class DataLayerTests : Database
    {
        [Fact]
        public void SavedRowsGetTheirKeysAndPersist()
        {
            using (var context = new TestDragDropEntities())
            {
                Assert.Equal(new[] { "Alice", "Bob", "Carol" }, context.Users.ToList().Select(u => u.UserName));
                User user = User.CreateUser(0, "Dave", true);
                Subscriber subscriber = Subscriber.CreateSubscriber(0, "Alice");
                context.AddToUsers(user);
                context.AddToSubscribers(subscriber);
                context.SaveChanges();
                // Seeded users hold keys 1 to 3, so Dave gets 4. The Subscriber table starts
                // empty, so the new subscriber gets 1.
                Assert.Equal(4, user.UserID);
                Assert.Equal(1, subscriber.SubscriberID);
            }
            using (var context = new TestDragDropEntities())
            {
                var users = context.Users.ToList();
                users.Single(u => u.UserName == "Bob").Active = false;
                context.DeleteObject(users.Single(u => u.UserID == 1));
                context.SaveChanges();
            }
            Assert.Equal(false, this.Scalar("SELECT Active FROM \"User\" WHERE UserName = 'Bob'"));
            // Four rows after Dave, minus Alice (UserID 1), gives 3.
            Assert.Equal(3L, this.Scalar("SELECT COUNT(*) FROM \"User\""));
        }
    }
}
