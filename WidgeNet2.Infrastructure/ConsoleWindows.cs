/*
 * Holds string keys that name the status, report and solution console windows.
 */
using System.Windows;

namespace WidgeNet2.Infrastructure
{
	public static class ConsoleWindows
	{
		public const string StatusWnd = "StatusWnd";
		public const string ReportWnd = "ReportsWnd";
		public const string SolutionWnd = "SolutionWnd";

	}
}
