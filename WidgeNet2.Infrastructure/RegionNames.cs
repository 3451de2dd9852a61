namespace WidgeNet2.Infrastructure
{
	/// <summary>
	/// Constants must match region names declared in the shell markup.
	/// </summary>
	public static class RegionNames
	{
		//Toolbar region
		public const string ToolBarRegion = "ToolBarRegion";
		//The main region is where top-level content is injected, for example a view.
		public const string MainRegion = "MainRegion";
		//Solution Region
		public const string SolutionRegion = "SolutionRegion";
	}
}
