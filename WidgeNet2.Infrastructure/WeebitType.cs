/*
 * Weebit kinds numbered from one, so a default zero matches neither.
 */
namespace WidgeNet2.Infrastructure
{
	public enum WeebitType
	{
		Standard = 1,
		Custom = 2
	}
}
