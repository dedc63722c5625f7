/*
 * Holds server-side tests and the shared seeding helper. AddOrders writes orders through the
 * entity context, and the tests read them back through both context constructors and check
 * CreateOrder's null check. They also query the running service over HTTP, deserializing its reply
 * with DataContractSerializer, and expect an unknown query to answer 404.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Entity.Core.EntityClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using PivotAndRia.Web;
using Xunit;

namespace PivotAndRia.Tests {
    public class WebTests {
        // The web part that setup.sh starts for the tests.
        public const string Site = "http://127.0.0.1:8091/";

        /// <summary>
        /// Arguments alternate country and quantity, and each quantity must be boxed as a long: an
        /// int such as 3 fails the unboxing cast, and an odd count runs past the array end. Each
        /// call uses a fresh product of P plus eight hex digits and a price of 2.5.
        /// </summary>
        public static string AddOrders(params object[] countriesAndQuantities) {
            string product = "P" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (TestDBEntities entities = new TestDBEntities()) {
                for (int i = 0; i < countriesAndQuantities.Length; i += 2) {
                    entities.AddToOrders(Order.CreateOrder(2.5, product, (string)countriesAndQuantities[i], (long)countriesAndQuantities[i + 1]));
                }
                entities.SaveChanges();
            }
            return product;
        }

        [Fact]
        public void StoredOrderIsReadBackThroughEachConstructor() {
            string product = AddOrders("Germany", 3L);
            string connectionString = ConfigurationManager.ConnectionStrings["TestDBEntities"].ConnectionString;
            using (TestDBEntities byString = new TestDBEntities(connectionString))
            using (TestDBEntities byConnection = new TestDBEntities(new EntityConnection(connectionString))) {
                foreach (TestDBEntities entities in new[] { byString, byConnection }) {
                    Assert.Equal(3L, entities.Orders.AsEnumerable().Single(o => o.Product == product && o.Country == "Germany").Quantity);
                }
            }
        }

        [Fact]
        public void CreateOrderRefusesNullProduct() {
            Assert.Throws<ConstraintException>(() => Order.CreateOrder(1, null, "Germany", 1));
        }

        [Fact]
        public void GetOrdersAnswersTheStoredRows() {
            string product = AddOrders("Germany", 3L, "USA", 5L);
            using (Stream reply = new WebClient().OpenRead(Site + "PivotAndRia-Web-TestDomainService.svc/GetOrders")) {
                Order[] orders = (Order[])new DataContractSerializer(typeof(Order[])).ReadObject(reply);
                // Filtering by product ignores other tests' rows, and sorting makes the check
                // independent of reply order.
                Assert.Equal(new[] { "Germany:3", "USA:5" }, orders.Where(o => o.Product == product).Select(o => o.Country + ":" + o.Quantity).OrderBy(s => s));
            }
        }

        [Fact]
        public void UnknownQueryAnswersNotFound() {
            WebException error = Assert.Throws<WebException>(() => new WebClient().DownloadString(Site + "PivotAndRia-Web-TestDomainService.svc/GetCustomers"));
            // DownloadString throws for an error status, so the status code is read from the
            // attached response.
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)error.Response).StatusCode);
        }
    }
}
