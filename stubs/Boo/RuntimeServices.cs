// Stands in for Boo.Lang.Runtime.RuntimeServices (the Boo runtime): only op_Addition(string, string), plain string joining.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs)
        {
            return string.Concat(lhs, rhs);
        }
    }
}
