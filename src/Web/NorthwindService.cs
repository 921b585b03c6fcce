namespace ValidationSystem.Web
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    /// <summary>
    /// The domain service that the client's NorthwindContext calls.
    /// </summary>
    public class NorthwindService
    {
        private readonly DemonstrInValEntities context;

        public NorthwindService(DemonstrInValEntities context)
        {
            this.context = context;
        }

        public IQueryable<Products> GetProducts()
        {
            return this.context.Products;
        }

        /// <summary>
        /// Checks each inserted and updated product with the client's rules, then stores all changes;
        /// a broken rule throws <see cref="ValidationException"/> and nothing is stored.
        /// </summary>
        public void Submit(IList<ChangeSetEntry> changeSet)
        {
            foreach (ChangeSetEntry entry in changeSet.Where(change => change.Operation != "Deleted"))
            {
                Validator.ValidateObject(entry.Entity, new ValidationContext(entry.Entity), true);
            }
            foreach (ChangeSetEntry entry in changeSet)
            {
                switch (entry.Operation)
                {
                    case "New":
                        this.context.Products.Add(entry.Entity);
                        break;
                    case "Modified":
                        this.context.Products.Update(entry.Entity);
                        break;
                    case "Deleted":
                        this.context.Products.Remove(entry.Entity);
                        break;
                }
            }
            this.context.SaveChanges();
        }
    }

    /// <summary>
    /// Operation: "New", "Modified" or "Deleted".
    /// </summary>
    public class ChangeSetEntry
    {
        public string Operation { get; set; }

        public Products Entity { get; set; }
    }
}
