#pragma warning disable 1591

namespace PivotAndRia {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    
    
    public partial class MainPage : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Telerik.Windows.Controls.RadBusyIndicator BusyIndicator;
        
        internal Telerik.Windows.Controls.RadPivotGrid Pivot;
        
        internal Telerik.Windows.Controls.RadPivotFieldList FieldList;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/PivotAndRia;component/MainPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.BusyIndicator = ((Telerik.Windows.Controls.RadBusyIndicator)(this.FindName("BusyIndicator")));
            this.Pivot = ((Telerik.Windows.Controls.RadPivotGrid)(this.FindName("Pivot")));
            this.FieldList = ((Telerik.Windows.Controls.RadPivotFieldList)(this.FindName("FieldList")));
        }
    }
}

#pragma warning restore 1591
