#pragma warning disable 1591

namespace ValidationSystem.Web
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Web.Ria.Data;
    using System.Windows.Ria.Data;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The 'DemonstrInValEntities' DomainContext.
    /// </summary>
    public sealed partial class NorthwindContext : DomainContext
    {
        
        #region Generated Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindContext"/> class.
        /// </summary>
        public NorthwindContext() : 
                base(new HttpDomainClient(new Uri("DataService.axd/ValidationSystem-Web-NorthwindService/", global::System.UriKind.RelativeOrAbsolute)))
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindContext"/> class with the specified service URI.
        /// </summary>
        /// <param name="serviceUri">Service Uri.</param>
        public NorthwindContext(System.Uri serviceUri) : 
                base(new HttpDomainClient(serviceUri))
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindContext"/> class with the specified <see cref="DomainClient"/> instance.
        /// </summary>
        /// <param name="domainClient">DomainClient instance.</param>
        public NorthwindContext(DomainClient domainClient) : 
                base(domainClient)
        {
        }
        
        #endregion
        
        /// <summary>
        /// Gets the set of <see cref="Products"/> entities in the <see cref="DomainContext"/>'s local cache.
        /// </summary>
        public EntityList<Products> Products
        {
            // Returns the client-side cache only; it is empty until a LoadProducts call completes,
            // and binding to it picks up loaded rows later.
            get
            {
                return base.Entities.GetEntityList<Products>();
            }
        }
        
        /// <summary>
        /// Gets the set of query results for the <see cref="LoadProducts()"/> query in the <see cref="DomainContext"/>'s local cache.
        /// </summary>
        public static IQueryable<Products> ProductsQuery
        {
            // An always-empty in-memory queryable, useful only as a root to compose a query on
            // before passing it to LoadProducts.
            get
            {
                return _ProductsQuery;
            }
        }
        
        /// <summary>
        /// Loads the set of results for the <see cref="LoadProducts()"/> query.
        /// </summary>
        [LoadMethod(typeof(Products))]
        public void LoadProducts(IQueryable<Products> query, MergeOption mergeOption, object userState)
        {
            // "GetProducts" must match the query method name on the server-side service, otherwise
            // the load fails at run time.
            this.Load("GetProducts", null, query, mergeOption, userState);
        }
        
        /// <summary>
        /// Loads the set of results for the <see cref="LoadProducts()"/> query.
        /// </summary>
        [LoadMethod(typeof(Products))]
        public void LoadProducts()
        {
            // KeepCurrentValues means a reload does not overwrite fields the user has already
            // edited in the cache.
            this.LoadProducts(null, MergeOption.KeepCurrentValues, null);
        }
        
        /// <summary>
        /// Loads the set of results for the <see cref="LoadProducts()"/> query with a user-defined state object.
        /// </summary>
        /// <param name="query">A custom query instance or instance with composition.</param>
        /// <param name="userState">An arbitrary user-defined object that is returned in the <see cref="OperationBase.UserState"/> when the operation completes. This could be used to differentiate between calls to the same query or in any other manner that the client finds useful.</param>
        [LoadMethod(typeof(Products))]
        public void LoadProducts(IQueryable<Products> query, object userState)
        {
            // Same merge rule as the parameterless overload; only the query and user state vary.
            this.LoadProducts(query, MergeOption.KeepCurrentValues, userState);
        }
        
        /// <summary>
        /// Called by the DomainContext base to build the container that holds the entity lists.
        /// </summary>
        protected override EntityContainer CreateEntityContainer()
        {
            return new NorthwindContextEntityContainer();
        }
        
        #region Query Fields
        
        /// <summary>
        /// Zero-length array, so enumerating this query yields nothing; it exists to be composed
        /// on, not run locally.
        /// </summary>
        private static IQueryable<Products> _ProductsQuery = new Products[0].AsQueryable();
        #endregion
        
        /// <summary>
        /// Holds the entity set definitions for the 'DemonstrInValEntities' DomainContext.
        /// </summary>
        internal sealed partial class NorthwindContextEntityContainer : EntityContainer
        {
            public NorthwindContextEntityContainer()
            {
                // EntityListOperations.All permits add, edit and delete on products; narrowing it
                // would make SubmitChanges reject those changes.
                this.CreateEntityList<Products>(EntityListOperations.All);
            }
        }
    }
}

#pragma warning restore 1591
