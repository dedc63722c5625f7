// Stand-in for the Telerik pivot controls: the busy indicator, the pivot grid and its field list, and
// the local data provider that groups its items by the row and column properties and sums the
// aggregated one. The grid prints its table and the field list its fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telerik.Pivot.Core;
using Telerik.Pivot.DataProviders;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation/pivot", "Telerik.Pivot.Core")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation/pivot", "Telerik.Pivot.DataProviders")]

namespace Telerik.Windows.Controls {
    public class RadBusyIndicator : ContentControl {
        public bool IsBusy { get; set; }
        internal override string Details { get { return " IsBusy=" + IsBusy; } }
    }

    public class RadPivotGrid : FrameworkElement {
        public LocalDataSourceProvider DataProvider { get; set; }
        internal override IEnumerable Parts { get { return DataProvider.Table(); } }
    }

    public class RadPivotFieldList : FrameworkElement {
        public LocalDataSourceProvider DataProvider { get; set; }
        internal override IEnumerable Parts { get { return DataProvider.Fields(); } }
    }
}

namespace Telerik.Pivot.Core {
    public class PropertyGroupDescription {
        public string PropertyName { get; set; }
    }

    public class PropertyAggregateDescription {
        public string PropertyName { get; set; }
    }
}

namespace Telerik.Pivot.DataProviders {
    public class LocalDataSourceProvider {
        public LocalDataSourceProvider() {
            RowGroupDescriptions = new List<PropertyGroupDescription>();
            ColumnGroupDescriptions = new List<PropertyGroupDescription>();
            AggregateDescriptions = new List<PropertyAggregateDescription>();
        }

        public IEnumerable ItemsSource { get; set; }
        public List<PropertyGroupDescription> RowGroupDescriptions { get; private set; }
        public List<PropertyGroupDescription> ColumnGroupDescriptions { get; private set; }
        public List<PropertyAggregateDescription> AggregateDescriptions { get; private set; }

        internal IEnumerable<string> Table() {
            // Only the first aggregate description is used, and it is always summed; Telerik's
            // provider handles every description with its own aggregate function.
            string aggregate = AggregateDescriptions[0].PropertyName;
            List<Tuple<string, string, double>> items = (ItemsSource ?? new object[0]).Cast<object>()
                .Select(i => Tuple.Create(Group(i, RowGroupDescriptions), Group(i, ColumnGroupDescriptions), Convert.ToDouble(Value(i, aggregate)))).ToList();
            List<string> rows = items.Select(i => i.Item1).Distinct().OrderBy(r => r).ToList();
            List<string> columns = items.Select(i => i.Item2).Distinct().OrderBy(c => c).ToList();
            List<string> lines = new List<string> { Line(new[] { "Sum of " + aggregate }.Concat(columns).Concat(new[] { "Grand Total" })) };
            foreach (string row in rows.Concat(new string[] { null })) {
                List<string> cells = new List<string> { row ?? "Grand Total" };
                foreach (string column in columns.Concat(new string[] { null })) {
                    List<Tuple<string, string, double>> cell = items.Where(i => (row == null || i.Item1 == row) && (column == null || i.Item2 == column)).ToList();
                    cells.Add(cell.Count == 0 ? "" : cell.Sum(i => i.Item3).ToString(CultureInfo.InvariantCulture));
                }
                lines.Add(Line(cells));
            }
            return lines;
        }

        internal IEnumerable<string> Fields() {
            Type itemType = ItemsSource == null ? null : ItemsSource.GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
            return new[] {
                "Fields: " + (itemType == null ? "" : string.Join(", ", itemType.GetProperties().Select(p => p.Name).OrderBy(n => n))),
                "Rows: " + string.Join(", ", RowGroupDescriptions.Select(d => d.PropertyName)),
                "Columns: " + string.Join(", ", ColumnGroupDescriptions.Select(d => d.PropertyName)),
                "Values: " + string.Join(", ", AggregateDescriptions.Select(d => "Sum of " + d.PropertyName))
            };
        }

        private static string Group(object item, IEnumerable<PropertyGroupDescription> descriptions) {
            // Several descriptions become one flat key joined by " / ", where the Telerik grid
            // nests them as levels with their own subtotals.
            return string.Join(" / ", descriptions.Select(d => Convert.ToString(Value(item, d.PropertyName), CultureInfo.InvariantCulture)));
        }

        private static object Value(object item, string propertyName) {
            return item.GetType().GetProperty(propertyName).GetValue(item, null);
        }

        private static string Line(IEnumerable<string> cells) {
            return string.Join(" ", cells.Select(c => c.PadRight(16))).TrimEnd();
        }
    }
}
