using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Practices.Composite.Presentation.Commands;

namespace WidgeNet2.Modules.Weebit.Controllers
{
	/// <summary>
	/// Tracks view states and exposes commands; New and Save are never enabled by these checks and
	/// Save does nothing.
	/// </summary>
	public class WeebitViewController
	{
		// States to determine which buttons are active/enabled
		enum ViewStates {NoSelect, SelectionMade, EditingExisting, EditingNew};

		private readonly ICommand newButtonCommand;
		private readonly ICommand saveButtonCommand;
		private readonly ICommand cancelButtonCommand;
		private readonly ICommand selectButtonCommand;
		

		// controller specific
		private ViewStates currentState	= ViewStates.NoSelect;
		
		public WeebitViewController()
		{
			// initialize commands
			this.newButtonCommand		= new DelegateCommand<string>(OnNew, CanNew);
			this.saveButtonCommand		= new DelegateCommand<string>(OnSave, CanSave);
			this.cancelButtonCommand	= new DelegateCommand<string>(OnCancel, CanCancel);
			this.selectButtonCommand	= new DelegateCommand<string>(OnSelect);
		}


		// setup command interface for the view to bind to
		public ICommand NewButtonCommand
		{
			get { return this.newButtonCommand; }
		}
		public ICommand SaveButtonCommand
		{
			get { return this.saveButtonCommand; }
		}
		public ICommand CancelButtonCommand
		{
			get { return this.cancelButtonCommand; }
		}
		public ICommand SelectButtonCommand
		{
			get { return this.selectButtonCommand; }
		}

		
		// controller actions
		private void OnSelect(string notused)
		{
			// SelectionMade exists only here; the presentation model has no such state.
			this.currentState			= ViewStates.SelectionMade;
		}

		private void OnNew(string notused)
		{
			this.currentState			= ViewStates.EditingNew;
		}

		private bool CanNew(string notused)
		{
			bool retVal					= false;

			

			return retVal;
		}

		private void OnSave(string notused)
		{
		}

		private bool CanSave(string notused)
		{
			bool retVal					= false;

			

			return retVal;
		}

		private void OnCancel(string notused)
		{
			this.currentState			= ViewStates.NoSelect;
		}

		private bool CanCancel(string notused)
		{
			bool retVal					= true;

			

			return retVal;
		}


		// used to determine if we can allow Presenter to enable and disable this presenter
		// will only allow while in the noselect state
		public bool CanEnablePresenter
		{
			get
			{
				if (this.currentState == ViewStates.NoSelect) return true;
				else return false;
			}
		}

	}
}
