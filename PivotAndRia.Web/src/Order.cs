namespace PivotAndRia.Web
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="TestDBModel", Name="Order")]
    [MetadataTypeAttribute(typeof(Order.OrderMetadata))]
    public class Order : EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new Order object.
        /// </summary>
        /// <param name="price">Initial value of the Price property.</param>
        /// <param name="product">Initial value of the Product property.</param>
        /// <param name="country">Initial value of the Country property.</param>
        /// <param name="quantity">Initial value of the Quantity property.</param>
        public static Order CreateOrder(global::System.Double price, global::System.String product, global::System.String country, global::System.Int64 quantity)
        {
            // Sets each value through its property setter, so a null product or country throws
            // here rather than at save time.
            Order order = new Order();
            order.Price = price;
            order.Product = product;
            order.Country = country;
            order.Quantity = quantity;
            return order;
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Double Price
        {
            get
            {
                return _Price;
            }
            set
            {
                // Skips the change notifications when the value is unchanged, so the entity is not
                // marked modified for a no-op assignment.
                if (_Price != value)
                {
                    // Changing must be reported before the field is written and Changed after it,
                    // so the state manager records the original value for change tracking.
                    ReportPropertyChanging("Price");
                    // All four properties are flagged as entity key members, so the key is the
                    // combination of price, product, country and quantity; two orders that agree
                    // on all four collide as the same entity.
                    _Price = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Price");
                }
            }
        }
        private global::System.Double _Price;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.String Product
        {
            get
            {
                return _Product;
            }
            set
            {
                if (_Product != value || value == null)
                {
                    ReportPropertyChanging("Product");
                    // The false argument means the value is not nullable; passing null throws
                    // instead of storing it.
                    _Product = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Product");
                }
            }
        }
        private global::System.String _Product;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.String Country
        {
            get
            {
                return _Country;
            }
            set
            {
                if (_Country != value || value == null)
                {
                    ReportPropertyChanging("Country");
                    // Null is rejected here as for Product, since Country is part of the key and
                    // cannot be null.
                    _Country = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Country");
                }
            }
        }
        private global::System.String _Country;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int64 Quantity
        {
            get
            {
                return _Quantity;
            }
            set
            {
                // Quantity is a 64-bit value, matching the Int64 taken by the factory method.
                if (_Quantity != value)
                {
                    ReportPropertyChanging("Quantity");
                    _Quantity = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Quantity");
                }
            }
        }
        private global::System.Int64 _Quantity;

        #endregion

        #region Buddy Classes
        
        /// <summary>
        /// Buddy class linked by the MetadataType attribute; annotations placed on these properties
        /// apply to the matching Order properties, so names and types must stay in step.
        /// </summary>
        internal sealed class OrderMetadata{
            
            // Metadata classes are not meant to be instantiated.
            private OrderMetadata()
            {
            }
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            public global::System.String Country { get; set; }

            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            public global::System.Double Price { get; set; }

            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            public global::System.String Product { get; set; }

            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            public global::System.Int64 Quantity { get; set; }
        }
        #endregion

    }
    
}
