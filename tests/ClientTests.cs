/*
 * Each test runs the client in-process via Launch, which captures standard output as trimmed
 * screen lines and standard error as the script sent to the page. Orders come from
 * WebTests.AddOrders, whose unique product name picks a test's own rows out of the shared
 * database. The last test drives the domain context directly, pumping the dispatcher after each
 * load.
 */
extern alias client;

using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Windows;
using client::PivotAndRia.Web;
using Xunit;

// The client runs on one dispatcher and one application at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PivotAndRia.Tests {
    public class ClientTests {
        /// <summary>
        /// Splitting on '\n' and trimming drops carriage returns and indentation, so the assertions
        /// match exact lines.
        /// </summary>
        private static string[] Launch(string site, out string script) {
            StringWriter screen = new StringWriter(), console = new StringWriter();
            Console.SetOut(screen);
            Console.SetError(console);
            Launcher.Main(new[] { "PivotAndRia", site });
            script = console.ToString();
            return screen.ToString().Split('\n').Select(line => line.Trim()).ToArray();
        }

        [Fact]
        public void StartShowsThePivotOfTheStoredOrders() {
            string product = WebTests.AddOrders("Germany", 3L, "USA", 5L, "Germany", 4L);
            string script;
            string[] screen = Launch(WebTests.Site, out script);
            Assert.Contains("RadBusyIndicator BusyIndicator IsBusy=False", screen);
            // The two Germany orders sum to 3 + 4 = 7, USA has 5, and the row total is 12.
            // Removing empty entries makes the check independent of column padding.
            Assert.Equal(new[] { product, "7", "5", "12" }, screen.Single(line => line.StartsWith(product + " ")).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            Assert.Contains("Fields: Country, Price, Product, Quantity", screen);
            Assert.Equal("", script);
            Assert.Same(Application.Current.ApplicationLifetimeObjects[0], client::PivotAndRia.WebContext.Current);
        }

        [Fact]
        public void FailedLoadClearsTheBusyIndicatorAndIsReportedToThePage() {
            string script;
            string[] screen = Launch("http://127.0.0.1:8099/", out script);
            Assert.Contains("RadBusyIndicator BusyIndicator IsBusy=False", screen);
            // With nothing loaded the pivot has no data rows, so the second line after the grid's
            // own line is the grand total.
            Assert.Equal("Grand Total", screen[Array.IndexOf(screen, "RadPivotGrid Pivot") + 2]);
            // The error output must be one throw statement whose message starts with the GetOrders
            // load failure and holds a backslash-n escape, not a raw line break.
            Assert.Matches("^throw new Error\\(\"Unhandled Error in Silverlight Application Load operation failed for query 'GetOrders'\\.[^\"\r\n]*\\\\n[^\"\r\n]*\"\\);\r?\n$", script);
        }

        [Fact]
        public void OrderRefusesABadCountryAndKeepsTheOldOne() {
            Order order = new Order { Country = "Germany" };
            Assert.Throws<ValidationException>(() => order.Country = new string('x', 51));
            Assert.Throws<ValidationException>(() => order.Country = null);
            Assert.Equal("Germany", order.Country);
        }

        [Fact]
        public void LoadingAgainKeepsOneEntityPerRowWithItsKeyFixed() {
            WebTests.AddOrders("USA", 2L);
            TestDomainContext context = new TestDomainContext(new Uri(WebTests.Site + "PivotAndRia-Web-TestDomainService.svc"));
            int loaded = 0;
            for (int i = 0; i < 2; i++) {
                context.Load(context.GetOrdersQuery(), operation => loaded = operation.Entities.Count(), null);
                Deployment.Current.Dispatcher.Run();
            }
            // The second load must merge into the entities already held, so the set size equals
            // one reply's count.
            Assert.Equal(loaded, context.Orders.Count());
            Assert.Throws<InvalidOperationException>(() => context.Orders.First().Quantity = 99);
        }
    }
}
