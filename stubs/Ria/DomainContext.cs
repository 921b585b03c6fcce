// Replacement for the RIA Services preview's client DomainContext (System.Windows.Ria.Data): loads
// entities from a domain service into its cache and submits their changes.
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.Json;

namespace System.Windows.Ria.Data
{
    public abstract class DomainContext
    {
        private readonly DomainClient domainClient;

        protected DomainContext(DomainClient domainClient)
        {
            this.domainClient = domainClient;
            this.Entities = this.CreateEntityContainer();
        }

        public EntityContainer Entities { get; private set; }

        protected abstract EntityContainer CreateEntityContainer();

        /// <summary>
        /// Applies the composed query to what the named query returned; a cached entity keeps its values.
        /// </summary>
        protected void Load(string queryName, IDictionary<string, object> parameters, IQueryable query, MergeOption mergeOption, object userState)
        {
            // Unlike the RIA Services client, whose Load returns at once and completes
            // asynchronously, this stub blocks on the HTTP call; it also ignores parameters,
            // mergeOption and userState, so a cached entity always keeps its values.
            JsonElement answer = JsonDocument.Parse(this.domainClient.Query(queryName)).RootElement;
            EntityList list = this.Entities.GetEntityList(answer.GetProperty("type").GetString());
            IQueryable results = null;
            Materialise(delegate { results = ((Array)answer.GetProperty("entities").Deserialize(list.EntityType.MakeArrayType(), JsonSerializerOptions.Web)).AsQueryable(); });
            if (query != null)
            {
                results = results.Provider.CreateQuery(new QueryRoot(results).Visit(query.Expression));
            }
            foreach (Entity entity in results)
            {
                list.Merge(entity);
            }
        }

        /// <summary>
        /// Validates each added and edited entity, sends the changes and takes back what was stored.
        /// </summary>
        public void SubmitChanges()
        {
            List<Entity> changes = this.Entities.GetChanges();
            foreach (Entity entity in changes.Where(change => change.State != EntityState.Deleted))
            {
                Validator.ValidateObject(entity, new ValidationContext(entity), true);
            }
            string changeSet = JsonSerializer.Serialize(changes.Select(change => new { operation = change.State.ToString(), entity = (object)change }), JsonSerializerOptions.Web);
            JsonElement stored = JsonDocument.Parse(this.domainClient.Submit(changeSet)).RootElement;
            for (int i = 0; i < changes.Count; i++)
            {
                Entity entity = changes[i];
                Type type = entity.GetType();
                this.Entities.GetEntityList(type.Name).Removed.Remove(entity);
                Materialise(delegate
                {
                    Entity answer = (Entity)stored[i].Deserialize(type, JsonSerializerOptions.Web);
                    foreach (PropertyInfo property in type.GetProperties().Where(member => member.IsDefined(typeof(DataMemberAttribute))))
                    {
                        property.SetValue(entity, property.GetValue(answer));
                    }
                });
                entity.State = EntityState.Unmodified;
            }
        }

        private static void Materialise(Action action)
        {
            Entity.Materialising = true;
            try
            {
                action();
            }
            finally
            {
                Entity.Materialising = false;
            }
        }

        /// <summary>
        /// Puts the loaded entities in place of the query's root.
        /// </summary>
        private sealed class QueryRoot : ExpressionVisitor
        {
            private readonly IQueryable results;

            public QueryRoot(IQueryable results)
            {
                this.results = results;
            }

            protected override Expression VisitConstant(ConstantExpression node)
            {
                return node.Value is IQueryable ? Expression.Constant(this.results) : node;
            }
        }
    }

    /// <summary>
    /// The RIA Services enum also has options that overwrite cached values with loaded ones; this
    /// stub offers only KeepCurrentValues.
    /// </summary>
    public enum MergeOption
    {
        KeepCurrentValues
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class LoadMethodAttribute : Attribute
    {
        public LoadMethodAttribute(Type entityType)
        {
        }
    }
}
