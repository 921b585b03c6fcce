// Replacement for the RIA Services preview's client EntityContainer and EntityList
// (System.Windows.Ria.Data): the client-side cache of entities, one list a type.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Ria.Data
{
    public abstract class EntityContainer
    {
        private readonly List<EntityList> lists = new List<EntityList>();

        /// <summary>
        /// The operations argument is ignored, so every list accepts adds and removals, whereas RIA
        /// Services limits a list to the operations its flags name.
        /// </summary>
        protected void CreateEntityList<T>(EntityListOperations operations) where T : Entity
        {
            this.lists.Add(new EntityList<T>());
        }

        public EntityList<T> GetEntityList<T>() where T : Entity
        {
            return this.lists.OfType<EntityList<T>>().Single();
        }

        internal EntityList GetEntityList(string typeName)
        {
            return this.lists.Single(list => list.EntityType.Name == typeName);
        }

        internal List<Entity> GetChanges()
        {
            return this.lists.SelectMany(list => list.Entities.Where(entity => entity.State != EntityState.Unmodified).Concat(list.Removed)).ToList();
        }
    }

    public abstract class EntityList : IEnumerable
    {
        internal readonly List<Entity> Entities = new List<Entity>();

        internal readonly List<Entity> Removed = new List<Entity>();

        internal readonly Type EntityType;

        internal EntityList(Type entityType)
        {
            this.EntityType = entityType;
        }

        internal void Merge(Entity entity)
        {
            if (!this.Entities.Concat(this.Removed).Any(cached => object.Equals(cached.GetIdentity(), entity.GetIdentity())))
            {
                this.Entities.Add(entity);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.Entities.GetEnumerator();
        }
    }

    public sealed class EntityList<T> : EntityList, IEnumerable<T> where T : Entity
    {
        internal EntityList() : base(typeof(T))
        {
        }

        public void Add(T entity)
        {
            entity.State = EntityState.New;
            this.Entities.Add(entity);
        }

        public void Remove(T entity)
        {
            if (this.Entities.Remove(entity) && entity.State != EntityState.New)
            {
                entity.State = EntityState.Deleted;
                this.Removed.Add(entity);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.Entities.Cast<T>().GetEnumerator();
        }
    }

    public enum EntityListOperations
    {
        All
    }
}
