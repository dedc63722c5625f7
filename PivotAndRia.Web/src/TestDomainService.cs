/*
 * Publishes stored orders to clients through a domain service whose one query returns the entity
 * context's whole Orders set, unfiltered.
 */
namespace PivotAndRia.Web
{
    using System.Linq;
    using System.ServiceModel.DomainServices.EntityFramework;
    using System.ServiceModel.DomainServices.Hosting;
    using System.ServiceModel.DomainServices.Server;

    [EnableClientAccess()]
    public class TestDomainService : LinqToEntitiesDomainService<TestDBEntities>
    {

        public IQueryable<Order> GetOrders()
        {
            // Returned as a query rather than a list, so filtering and paging requested by callers
            // can still be composed onto it.
            return this.ObjectContext.Orders;
        }
    }
}
