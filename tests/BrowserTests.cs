/*
 * Runs the client end to end against a live web host and a fresh database. Typed gestures go in on
 * standard input, and the test reads back the printed grids and whatever the app wrote to standard
 * error. It then checks the database directly through Scalar. Each test starts from the seeded
 * users Alice, Bob and Carol (keys 1 to 3) and an empty Subscriber table.
 */
using System;
using System.IO;
using System.Windows;
using RIADragDrop;
using Xunit;

namespace Tests
{
    /// <summary>
    /// App and MainPage as the browser stand-in starts them, with typed gestures.
    /// </summary>
    public class BrowserTests : Server
    {
        private string errors;

        private string Browse(params string[] gestures)
        {
            // Standard output and error are put back in finally, so a throwing Main does not leave
            // xunit writing into these buffers. Standard input is left pointing at the spent
            // reader.
            TextWriter output = Console.Out, error = Console.Error;
            var screen = new StringWriter();
            var script = new StringWriter();
            Console.SetOut(screen);
            Console.SetError(script);
            // Each gesture goes on its own line, followed by quit, so the session ends after the
            // last gesture instead of waiting for input.
            Console.SetIn(new StringReader(string.Join("\n", gestures) + "\nquit\n"));
            try
            {
                Browser.Main(new[] { this.Address });
            }
            finally
            {
                Console.SetOut(output);
                Console.SetError(error);
            }
            // Kept for tests that check what the app reported as an unhandled error.
            this.errors = script.ToString();
            string text = screen.ToString();
            // Only the last printout of the grids is returned, which is the state after the final
            // gesture. If UserGrid: never appears, LastIndexOf gives -1 and Substring throws.
            return text.Substring(text.LastIndexOf("UserGrid:"));
        }

        [Fact]
        public void StartLoadsBothGridsAndTheWebContext()
        {
            // Zoe is the first row, so she gets SubscriberID 1, which the second assertion
            // expects.
            this.Scalar("INSERT INTO \"Subscriber\" (\"Name\") VALUES ('Zoe')");
            string screen = this.Browse();
            Assert.Contains("0: UserID=1, UserName=Alice, Active=True\n  1: UserID=2, UserName=Bob", screen.Replace("\r", ""));
            Assert.Contains("SubscribersGrid:\n  0: SubscriberID=1, Name=Zoe\n[Save Users]", screen.Replace("\r", ""));
            Assert.True(Application.Current.ApplicationLifetimeObjects.Contains(WebContext.Current));
        }

        [Fact]
        public void ADraggedUserBecomesAPendingSubscriberAndADropElsewhereChangesNothing()
        {
            // Bob (row 1) goes to the subscribers. The row 0 drags onto its own grid and onto a
            // name that is no element should leave Alice in place.
            string screen = this.Browse("drag UserGrid 1 SubscribersGrid", "drag UserGrid 0 UserGrid", "drag UserGrid 0 Nowhere");
            Assert.DoesNotContain("Bob, Active", screen);
            Assert.Contains("UserName=Alice", screen);
            Assert.Contains("0: SubscriberID=0, Name=Bob", screen);
            // Still 3 because the move was never saved.
            Assert.Equal(3L, this.Scalar("SELECT COUNT(*) FROM \"User\""));
        }

        [Fact]
        public void SavesReachTheDatabase()
        {
            string screen = this.Browse("drag UserGrid 1 SubscribersGrid", "click Save Users", "click Save Subscribers");
            Assert.Contains("0: SubscriberID=1, Name=Bob", screen);
            Assert.Equal("Alice,Carol", this.Scalar("SELECT group_concat(UserName) FROM \"User\""));
            Assert.Equal("Bob", this.Scalar("SELECT Name FROM \"Subscriber\" WHERE SubscriberID = 1"));
        }

        [Fact]
        public void ACellEditIsValidatedAndARefusedOneIsNotSaved()
        {
            // The first edit has no value, so it sets an empty UserName. Validation refuses it,
            // Alice stays, and the cell shows the error.
            string screen = this.Browse("edit UserGrid 0 UserName", "edit UserGrid 2 UserName Caroline", "click Save Users");
            Assert.Contains("UserName=Alice, Active=True  ! The UserName field is required.", screen);
            Assert.Equal("Alice,Bob,Caroline", this.Scalar("SELECT group_concat(UserName) FROM \"User\""));
        }

        [Fact]
        public void ASaveTheServerRefusesIsReportedAndTheAppGoesOn()
        {
            // The trigger makes Bob's delete fail on the server, while the subscriber insert,
            // which is sent separately, still succeeds with ID 1.
            this.Scalar("CREATE TRIGGER refuse BEFORE DELETE ON \"User\" BEGIN SELECT RAISE(ABORT, 'refused'); END");
            string screen = this.Browse("drag UserGrid 1 SubscribersGrid", "click Save Users", "click Save Subscribers");
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application ", this.errors);
            Assert.Contains("refused", this.errors);
            Assert.Contains("0: SubscriberID=1, Name=Bob", screen);
            Assert.Equal(3L, this.Scalar("SELECT COUNT(*) FROM \"User\""));
        }
    }
}
