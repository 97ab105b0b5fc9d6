/*
 * Calls the domain service endpoints over raw HTTP, without the client contexts, to check query
 * results, change-set submits and fault replies as they cross the wire. Send makes every request.
 * The alias selects the server assembly's RIADragDrop.Web types, and replies are compared with
 * rows read through Scalar.
 */
extern alias server;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;
using server::RIADragDrop.Web;
using Xunit;

namespace Tests
{
    public class WebHostTests : Server
    {
        /// <summary>
        /// Known types for the serializer: ChangeSetEntry holds its entities without their concrete
        /// type, so User and Subscriber must be listed for them to be written and read back.
        /// </summary>
        private static readonly System.Type[] EntityTypes = { typeof(User), typeof(Subscriber) };

        /// <summary>
        /// Sends a GET when body is null, and otherwise a POST of body written as a data contract;
        /// the reply is read back as T. A 500 reply makes GetResponse throw WebException, which the
        /// fault test depends on.
        /// </summary>
        private T Send<T>(string path, object body)
        {
            var request = WebRequest.Create(this.Address + "ClientBin/" + path);
            if (body != null)
            {
                request.Method = "POST";
                using (Stream stream = request.GetRequestStream())
                {
                    new DataContractSerializer(body.GetType(), EntityTypes).WriteObject(stream, body);
                }
            }
            using (WebResponse response = request.GetResponse())
            {
                return (T)new DataContractSerializer(typeof(T), EntityTypes).ReadObject(response.GetResponseStream());
            }
        }

        [Fact]
        public void QueriesListTheDatabaseRows()
        {
            // Scalar also runs plain statements; its result is ignored here, and this is the only
            // subscriber row.
            this.Scalar("INSERT INTO \"Subscriber\" (\"Name\") VALUES ('Alice')");
            var users = this.Send<QueryResult<User>>("RIADragDrop-Web-UsersDomainService.svc/GetUsers", null);
            var subscribers = this.Send<QueryResult<Subscriber>>("RIADragDrop-Web-SubscribersDomainService.svc/GetSubscribers", null);
            Assert.Equal(new[] { "Alice", "Bob", "Carol" }, users.RootResults.Select(u => u.UserName));
            Assert.Equal("Alice", subscribers.RootResults.Single().Name);
        }

        [Fact]
        public void SubmitsReachTheDatabaseAndAnswerTheKeys()
        {
            // The Ids pair each reply entry with its request. The insert goes out with key 0, and
            // its reply carries the database key, 4 after the seeded keys 1 to 3. The update sends
            // Bob's original values alongside the new ones, and the delete removes Carol at key 3.
            var entries = this.Send<List<ChangeSetEntry>>("RIADragDrop-Web-UsersDomainService.svc/SubmitChanges", new List<ChangeSetEntry>
            {
                new ChangeSetEntry { Id = 0, Operation = DomainOperation.Insert, Entity = User.CreateUser(0, "Dave", true) },
                new ChangeSetEntry { Id = 1, Operation = DomainOperation.Update, Entity = User.CreateUser(2, "Bobby", false), OriginalEntity = User.CreateUser(2, "Bob", true) },
                new ChangeSetEntry { Id = 2, Operation = DomainOperation.Delete, Entity = User.CreateUser(3, "Carol", false) },
            });
            var subscriber = this.Send<List<ChangeSetEntry>>("RIADragDrop-Web-SubscribersDomainService.svc/SubmitChanges", new List<ChangeSetEntry>
            {
                new ChangeSetEntry { Id = 0, Operation = DomainOperation.Insert, Entity = Subscriber.CreateSubscriber(0, "Carol") },
            });
            Assert.Equal(4, ((User)entries[0].Entity).UserID);
            Assert.Equal(1, ((Subscriber)subscriber[0].Entity).SubscriberID);
            // Active comes back as 1 or 0, and Carol's row is gone, so the rows are Alice, the
            // renamed and now inactive Bobby, and Dave.
            Assert.Equal("1,Alice,1;2,Bobby,0;4,Dave,1", this.Scalar("SELECT group_concat(UserID || ',' || UserName || ',' || Active, ';') FROM \"User\""));
            Assert.Equal("Carol", this.Scalar("SELECT Name FROM \"Subscriber\" WHERE SubscriberID = 1"));
        }

        [Fact]
        public void AFailedSubmitAnswersAFault()
        {
            // Deleting key 99, which matches no row, makes the server reply with status 500 and a
            // serialized DomainServiceFault whose message reports 0 affected rows.
            var error = Assert.Throws<WebException>(() => this.Send<List<ChangeSetEntry>>("RIADragDrop-Web-UsersDomainService.svc/SubmitChanges", new List<ChangeSetEntry>
            {
                new ChangeSetEntry { Id = 0, Operation = DomainOperation.Delete, Entity = User.CreateUser(99, "Gone", false) },
            }));
            Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)error.Response).StatusCode);
            var fault = (DomainServiceFault)new DataContractSerializer(typeof(DomainServiceFault)).ReadObject(error.Response.GetResponseStream());
            Assert.Contains("unexpected number of rows (0)", fault.ErrorMessage);
        }
    }
}
