/*
 * Builds the page from its markup, then loads orders asynchronously through the domain context and
 * gives them to the pivot's local data source provider.
 */
using PivotAndRia.Web;
using System.ServiceModel.DomainServices.Client;
using System.Windows.Controls;

namespace PivotAndRia {
	public partial class MainPage : UserControl {
		public MainPage() {
            // Must run first, since the load callback reads the provider from Resources and uses
            // BusyIndicator.
            InitializeComponent();

            TestDomainContext context = new TestDomainContext();
            context.Load<Order>(context.GetOrdersQuery(), orders => {
                (Resources["LocalDataSourceProvider"] as Telerik.Pivot.DataProviders.LocalDataSourceProvider).ItemsSource = orders.Entities;
                // The indicator is cleared only inside the load callback, so it stays busy until
                // the order query completes.
                BusyIndicator.IsBusy = false;
            }, null);
		}
	}
}
