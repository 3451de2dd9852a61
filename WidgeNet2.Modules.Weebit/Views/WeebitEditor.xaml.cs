/*
 * Hosts the editor XAML as the module's IWeebitEditor, under a fixed view name.
 */
using System.Windows.Controls;

using Microsoft.Practices.Composite.Regions;
using WidgeNet2.Infrastructure;

namespace WidgeNet2.Modules.Weebit.Views
{
	/// <summary>
	/// Interaction logic for WeebitEditor.xaml
	/// </summary>
	public partial class WeebitEditor : UserControl, IWeebitEditor
	{
		public WeebitEditor()
		{
			this.InitializeComponent();
		}

		public string ViewName
		{
			get { return "Weebit Editor"; }
		}

		public void SetModel(WeebitPresentationModel model)
		{
			// XAML bindings resolve against the model set here.
			this.DataContext		= model;
		}
	}
}
