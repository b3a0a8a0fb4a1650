// Stand-in for Adapdev's StringUtil (Adapdev is served by no package registry):
// only the member the project calls.
namespace Adapdev.Text
{
    using System.Linq;
    using System.Reflection;

    public static class StringUtil
    {
        public static string ToString(object o)
        {
            var properties = o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0)
                .Select(p => p.Name + "=" + p.GetValue(o, null));
            return o.GetType().Name + " [" + string.Join(", ", properties) + "]";
        }
    }
}
