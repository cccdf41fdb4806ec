/*
 * Three static mutable long role fields, each zero until something assigns it.
 */
namespace Welbelio.Glow.Lighthouse
{
	public static class SystemRoles
	{
		public static long Administrator;
		public static long User;
		public static long Guest;
	}
}
