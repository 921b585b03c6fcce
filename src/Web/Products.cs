/*
 * Defines the client-side product entity: each field is a data member, and its allowed values are
 * set by data-annotation attributes. Every property setter follows the same order. If the value is
 * unchanged, it returns without doing anything. Otherwise it validates the new value against that
 * property's attributes, raises the changing notification, stores the field and then raises the
 * changed notification. GetIdentity returns the same value as the ProductID key.
 */
#pragma warning disable 1591
namespace ValidationSystem.Web
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.Windows.Ria.Data;
    using System.Windows;
    
    
    /// <summary>
    /// Products Class
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ValidationSystem.Web")]
    public sealed partial class Products : Entity
    {
        /// <summary>
        /// Each backing field is read and written only through its property, so every change passes
        /// through that property's validation and notifications.
        /// </summary>
        private Nullable<int> _categoryID;
        
        private bool _discontinued;
        
        private int _productID;
        
        private string _productName;
        
        private string _quantityPerUnit;
        
        private Nullable<short> _reorderLevel;
        
        private Nullable<int> _supplierID;
        
        private Nullable<decimal> _unitPrice;
        
        private Nullable<short> _unitsInStock;
        
        private Nullable<short> _unitsOnOrder;
        
        /// <summary>
        /// The type is nullable, so null can be assigned, but Required rejects a null value when it
        /// is validated.
        /// </summary>
        [DataMember()]
        [Required()]
        public Nullable<int> CategoryID
        {
            get
            {
                return this._categoryID;
            }
            set
            {
                // For nullable values, null compared with null is equal, so assigning null over
                // null skips validation and raises no notifications.
                if ((this._categoryID != value))
                {
                    // Validation is called before the changing notification and the store, so a
                    // new value is checked before anyone is told it is about to change.
                    this.ValidateProperty("CategoryID", value);
                    this.RaiseDataMemberChanging("CategoryID");
                    this._categoryID = value;
                    this.RaiseDataMemberChanged("CategoryID");
                }
            }
        }
        
        /// <summary>
        /// Carries no validation attribute, so any true or false value meets this property's
        /// annotations.
        /// </summary>
        [DataMember()]
        public bool Discontinued
        {
            get
            {
                return this._discontinued;
            }
            set
            {
                if ((this._discontinued != value))
                {
                    this.ValidateProperty("Discontinued", value);
                    this.RaiseDataMemberChanging("Discontinued");
                    this._discontinued = value;
                    this.RaiseDataMemberChanged("Discontinued");
                }
            }
        }
        
        /// <summary>
        /// Marked as the entity's key; GetIdentity returns this same field.
        /// </summary>
        [DataMember()]
        [Key()]
        public int ProductID
        {
            get
            {
                return this._productID;
            }
            set
            {
                if ((this._productID != value))
                {
                    this.ValidateProperty("ProductID", value);
                    this.RaiseDataMemberChanging("ProductID");
                    this._productID = value;
                    this.RaiseDataMemberChanged("ProductID");
                }
            }
        }
        
        /// <summary>
        /// QueryCheck runs after Required; a null name gets Required's message and does not reach
        /// QueryCheck.
        /// </summary>
        [CustomValidation(typeof(ProductNameValidator), "QueryCheck")]
        [DataMember()]
        [Required(ErrorMessage="Lütfen ürün adını giriniz")]
        public string ProductName
        {
            get
            {
                return this._productName;
            }
            set
            {
                if ((this._productName != value))
                {
                    this.ValidateProperty("ProductName", value);
                    this.RaiseDataMemberChanging("ProductName");
                    this._productName = value;
                    this.RaiseDataMemberChanged("ProductName");
                }
            }
        }
        
        /// <summary>
        /// StringLength allows 3 to 20 characters inclusive: "ab" (2) fails, "abc" (3) and a
        /// 20-character text pass, and 21 characters fail. A null value is left to Required.
        /// </summary>
        [DataMember()]
        [Required()]
        [StringLength(20, MinimumLength=3)]
        public string QuantityPerUnit
        {
            get
            {
                return this._quantityPerUnit;
            }
            set
            {
                if ((this._quantityPerUnit != value))
                {
                    this.ValidateProperty("QuantityPerUnit", value);
                    this.RaiseDataMemberChanging("QuantityPerUnit");
                    this._quantityPerUnit = value;
                    this.RaiseDataMemberChanged("QuantityPerUnit");
                }
            }
        }
        
        /// <summary>
        /// Has no validation attributes, so null and any short value meet its annotations.
        /// </summary>
        [DataMember()]
        public Nullable<short> ReorderLevel
        {
            get
            {
                return this._reorderLevel;
            }
            set
            {
                if ((this._reorderLevel != value))
                {
                    this.ValidateProperty("ReorderLevel", value);
                    this.RaiseDataMemberChanging("ReorderLevel");
                    this._reorderLevel = value;
                    this.RaiseDataMemberChanged("ReorderLevel");
                }
            }
        }
        
        /// <summary>
        /// The pattern is checked against the number's text and must match all of it, so it
        /// requires exactly two digits: 5 and 123 fail, 12 passes.
        /// </summary>
        [DataMember()]
        [RegularExpression("^\\d{2}")]
        [Required()]
        public Nullable<int> SupplierID
        {
            get
            {
                return this._supplierID;
            }
            set
            {
                if ((this._supplierID != value))
                {
                    this.ValidateProperty("SupplierID", value);
                    this.RaiseDataMemberChanging("SupplierID");
                    this._supplierID = value;
                    this.RaiseDataMemberChanged("SupplierID");
                }
            }
        }
        
        /// <summary>
        /// The bounds are parsed as decimals and are inclusive: 0 and 300 pass, while -1 and 300.01
        /// fail. Required additionally rejects null.
        /// </summary>
        [DataMember()]
        [Range(typeof(decimal), "0", "300")]
        [Required()]
        public Nullable<decimal> UnitPrice
        {
            get
            {
                return this._unitPrice;
            }
            set
            {
                if ((this._unitPrice != value))
                {
                    this.ValidateProperty("UnitPrice", value);
                    this.RaiseDataMemberChanging("UnitPrice");
                    this._unitPrice = value;
                    this.RaiseDataMemberChanged("UnitPrice");
                }
            }
        }
        
        /// <summary>
        /// The range is narrower than short allows: 1000 passes, but 1001 fails even though a short
        /// can hold up to 32767. Negative values fail as well.
        /// </summary>
        [DataMember()]
        [Range(0, 1000)]
        [Required()]
        public Nullable<short> UnitsInStock
        {
            get
            {
                return this._unitsInStock;
            }
            set
            {
                if ((this._unitsInStock != value))
                {
                    this.ValidateProperty("UnitsInStock", value);
                    this.RaiseDataMemberChanging("UnitsInStock");
                    this._unitsInStock = value;
                    this.RaiseDataMemberChanged("UnitsInStock");
                }
            }
        }
        
        /// <summary>
        /// Unlike UnitsInStock, this property has no range or Required attribute, so null and
        /// negative values meet its annotations.
        /// </summary>
        [DataMember()]
        public Nullable<short> UnitsOnOrder
        {
            get
            {
                return this._unitsOnOrder;
            }
            set
            {
                if ((this._unitsOnOrder != value))
                {
                    this.ValidateProperty("UnitsOnOrder", value);
                    this.RaiseDataMemberChanging("UnitsOnOrder");
                    this._unitsOnOrder = value;
                    this.RaiseDataMemberChanged("UnitsOnOrder");
                }
            }
        }
        
        /// <summary>
        /// Returns the backing field of the [Key] ProductID property, boxed as an object, so this
        /// entity's identity is its product ID.
        /// </summary>
        public override object GetIdentity()
        {
            return _productID;
        }
    }
}
#pragma warning restore 1591
