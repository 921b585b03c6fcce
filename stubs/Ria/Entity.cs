// Replacement for the RIA Services preview's client Entity (System.Windows.Ria.Data): validation,
// change tracking and change notification for the generated entity classes.
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace System.Windows.Ria.Data
{
    /// <summary>
    /// Base of the generated entities: a data member is validated before it is set and its change tracked.
    /// </summary>
    public abstract class Entity : INotifyPropertyChanged
    {
        /// <summary>
        /// Set while loaded or returned values are copied in, which neither validates nor marks a change.
        /// </summary>
        [ThreadStatic]
        internal static bool Materialising;

        internal EntityState State;

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual object GetIdentity()
        {
            return null;
        }

        protected void ValidateProperty(string propertyName, object value)
        {
            if (!Materialising)
            {
                Validator.ValidateProperty(value, new ValidationContext(this) { MemberName = propertyName });
            }
        }

        protected void RaiseDataMemberChanging(string propertyName)
        {
            if (!Materialising && this.State == EntityState.Unmodified)
            {
                this.State = EntityState.Modified;
            }
        }

        protected void RaiseDataMemberChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// What a submit does with the entity; the site reads these names.
    /// </summary>
    internal enum EntityState
    {
        Unmodified,
        Modified,
        New,
        Deleted
    }
}
