// Replacement for the RIA Services preview's client Entity (System.Windows.Ria.Data): validation,
// change tracking and change notification for the generated entity classes.
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace System.Windows.Ria.Data
{
    public abstract class Entity : INotifyPropertyChanged
    {
        /// <summary>
        /// Set while loaded or stored values are copied in: no validation, no change.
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
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    internal enum EntityState
    {
        Unmodified,
        Modified,
        New,
        Deleted
    }
}
