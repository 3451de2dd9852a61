/*
 * Code-behind for a XAML user control that only loads its markup, which supplies all its
 * behaviour.
 */
using System.Windows;
using System.Windows.Controls;


using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Unity;

namespace WidgeNet2.Modules.Weebit.Views
{
	/// <summary>
	/// Interaction logic for WeebitItemCtl.xaml
	/// </summary>
	public partial class WeebitItemCtl : UserControl
	{
		public WeebitItemCtl()
		{
			this.InitializeComponent();
		}
	}
}
