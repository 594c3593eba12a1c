// Stand-in for the Boo runtime that UnityScript compiles against, which no registry serves.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, object right)
		{
			return left + right;
		}
	}
}
