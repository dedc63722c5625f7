namespace PivotAndRia.Web {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;
    using System.ServiceModel.Web;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    
    
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/PivotAndRia.Web")]
    public sealed partial class Order : global::System.ServiceModel.DomainServices.Client.Entity {
        
        private string _country;
        
        private double _price;
        
        private string _product;
        
        private long _quantity;
        
        /// <summary>
        /// Every column is part of the key, so rows that match on all four values collapse to one
        /// entity when loaded into the set.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.KeyAttribute()]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute()]
        [global::System.ComponentModel.DataAnnotations.StringLengthAttribute(50)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.EditableAttribute(false, AllowInitialValue=true)]
        [global::System.ComponentModel.DataAnnotations.RoundtripOriginalAttribute()]
        public string Country {
            get {
                return this._country;
            }
            set {
                // Skipping equal values avoids validation and a change notification when nothing
                // changed.
                if ((this._country != value)) {
                    // Validation runs before the field is set, so a value over 50 characters or a
                    // missing value is rejected and the old value is kept.
                    this.ValidateProperty("Country", value);
                    this._country = value;
                    this.RaisePropertyChanged("Country");
                }
            }
        }
        
        /// <summary>
        /// Price is a double key, so identity relies on exact equality; a value like 0.1+0.2 will
        /// not match a stored 0.3.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.EditableAttribute(false, AllowInitialValue=true)]
        [global::System.ComponentModel.DataAnnotations.RoundtripOriginalAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.KeyAttribute()]
        public double Price {
            get {
                return this._price;
            }
            set {
                if ((this._price != value)) {
                    this.ValidateProperty("Price", value);
                    this._price = value;
                    this.RaisePropertyChanged("Price");
                }
            }
        }
        
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute()]
        [global::System.ComponentModel.DataAnnotations.KeyAttribute()]
        [global::System.ComponentModel.DataAnnotations.StringLengthAttribute(50)]
        [global::System.ComponentModel.DataAnnotations.EditableAttribute(false, AllowInitialValue=true)]
        [global::System.ComponentModel.DataAnnotations.RoundtripOriginalAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Product {
            get {
                return this._product;
            }
            set {
                if ((this._product != value)) {
                    this.ValidateProperty("Product", value);
                    this._product = value;
                    this.RaisePropertyChanged("Product");
                }
            }
        }
        
        /// <summary>
        /// Key members are editable only on first assignment, so changing Quantity after the entity
        /// is attached is refused.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.EditableAttribute(false, AllowInitialValue=true)]
        [global::System.ComponentModel.DataAnnotations.RoundtripOriginalAttribute()]
        [global::System.ComponentModel.DataAnnotations.KeyAttribute()]
        public long Quantity {
            get {
                return this._quantity;
            }
            set {
                if ((this._quantity != value)) {
                    this.ValidateProperty("Quantity", value);
                    this._quantity = value;
                    this.RaisePropertyChanged("Quantity");
                }
            }
        }
        
        /// <summary>
        /// Returns an <see cref="EntityKey"/> instance to be used as the identity of this
        /// entity.
        /// </summary>
        public override object GetIdentity() {
            // Country and Product are required key parts, so without them the entity has no
            // identity yet; Price and Quantity are value types and always have a value.
            if (((this._country == null) 
                        || (this._product == null))) {
                return null;
            }
            // All four properties form the key, so two orders differing only in quantity, e.g. 3
            // versus 4 of the same product, count as distinct entities.
            return EntityKey.Create(new object[] {
                    this._country, 
                    this._price, 
                    this._product, 
                    this._quantity});
        }
        
    }
    
    /// <summary>
    /// The 'TestDomainContext' DomainContext.
    /// </summary>
    public sealed partial class TestDomainContext : DomainContext {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TestDomainContext"/> class.
        /// </summary>
        public TestDomainContext() : 
                this(new WebDomainClient<ITestDomainServiceContract>(new System.Uri("PivotAndRia-Web-TestDomainService.svc", System.UriKind.Relative))) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TestDomainContext"/> class.
        /// </summary>
        /// <param name="serviceUri">Uri of the Domain Service.</param>
        public TestDomainContext(System.Uri serviceUri) : 
                this(new WebDomainClient<ITestDomainServiceContract>(serviceUri)) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TestDomainContext"/> class.
        /// </summary>
        /// <param name="domainClient">The DomainClient instance to use for this context.</param>
        public TestDomainContext(DomainClient domainClient) : 
                base(domainClient) {
        }
        
        /// <summary>
        /// Gets the set of <see cref="Order"/> entities that can be queried using
        /// this <see cref="DomainContext"/>.
        /// </summary>
        public EntitySet<Order> Orders {
            get {
                return base.EntityContainer.GetEntitySet<Order>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{T}"/> to query <see cref="Order"/> entities.
        /// </summary>
        /// <returns>
        /// A new <see cref="EntityQuery{Order}"/> that can be executed to retrieve
        /// <see cref="Order"/> entities.
        /// </returns>
        public EntityQuery<Order> GetOrdersQuery() {
            // Checks the call against the context before building the query; no parameters are
            // passed.
            this.ValidateMethod("GetOrdersQuery", null);
            // GetOrders is the operation name on the service; the query has no side effects and is
            // composable.
            return base.CreateQuery<Order>("GetOrders", null, false, true);
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityContainer"/> that can contain entities returned by
        /// this <see cref="DomainContext"/>.
        /// </summary>
        /// <returns>A new <see cref="EntityContainer"/>.</returns>
        protected override EntityContainer CreateEntityContainer() {
            return new TestDomainContextEntityContainer();
        }
        
        /// <summary>
        /// Service contract for accessing the operations exposed by 'TestDomainService'.
        /// </summary>
        [ServiceContract()]
        public interface ITestDomainServiceContract {
            
            [OperationContract(AsyncPattern=true, Action="http://tempuri.org/TestDomainService/GetOrders", ReplyAction="http://tempuri.org/TestDomainService/GetOrdersResponse")]
            [WebGet()]
            [FaultContract(typeof(DomainServiceFault), Action="http://tempuri.org/TestDomainService/GetOrdersDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetOrders(System.AsyncCallback callback, object asyncState);
            
            QueryResult<Order> EndGetOrders(System.IAsyncResult result);
        }
        
        /// <summary>
        /// An <see cref="EntityContainer"/> subclass that defines an implementation of the sets
        /// that can be queried using the associated <see cref="DomainContext"/> of
        /// <see cref="TestDomainContext"/> type.
        /// </summary>
        internal sealed class TestDomainContextEntityContainer : EntityContainer {
        
            /// <summary>
            /// Initializes a new instance of the <see cref="TestDomainContextEntityContainer"/> class.
            /// </summary>
            public TestDomainContextEntityContainer() {
                // None means the set allows no adds, edits or deletes on the client, matching a
                // read-only query service.
                this.CreateEntitySet<Order>(EntitySetOperations.None);
            }
        }
    }
}
