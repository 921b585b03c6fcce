// Replacement for the RIA Services preview's System.Web.Ria.Data.SharedAttribute: marks code that the
// client and the site both compile.
namespace System.Web.Ria.Data
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SharedAttribute : Attribute
    {
    }
}
