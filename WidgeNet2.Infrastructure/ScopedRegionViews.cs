namespace WidgeNet2.Infrastructure
{
	/// <summary>
	/// Holds universal declarations for scope names
	/// </summary>
	public static class ScopedRegionViews
	{
		/// <summary>
		/// Static field rather than const, so it can be reassigned at run time.
		/// </summary>
		public static string SolutionViews = "SolutionViews";
	}
}
