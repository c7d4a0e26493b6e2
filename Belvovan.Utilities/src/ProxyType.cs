/*
 * Proxy choices numbered from 1, so the default 0 names no member.
 */
namespace Belvovan.Utilities
{
	public enum ProxyType
	{
		NoProxy = 1,

		SystemProxy,

		ManualProxy
	}
}
