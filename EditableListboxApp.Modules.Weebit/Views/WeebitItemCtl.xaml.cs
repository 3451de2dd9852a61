/*
 * Code-behind for an item control that only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EditableListboxApp.Modules.Weebit.Views
{
	public partial class WeebitItemCtl : UserControl
	{
		public WeebitItemCtl()
		{
			this.InitializeComponent();
		}
	}
}
