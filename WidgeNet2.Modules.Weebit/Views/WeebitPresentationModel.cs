using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;


using Microsoft.Practices.Composite.Presentation;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Unity;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Events;

using WidgeNet2.Infrastructure;
using WidgeNet2.Modules.Weebit.Services;

namespace WidgeNet2.Modules.Weebit.Views
{
	/// <summary>
	/// Drives the list and its buttons through three states: nothing being edited, editing an
	/// existing entry, or editing a new one.
	/// </summary>
	public class WeebitPresentationModel : INotifyPropertyChanged
	{
		// States to determine which buttons are active/enabled
		enum ViewStates {NoSelect, EditingExisting, EditingNew};

		private ObservableCollection<WeebitViewModel> weebitListItems;
		private IWeebitService weebitService;

		// controller specific
		private ViewStates currentState	= ViewStates.NoSelect;
		private WeebitViewModel focusWeebit = null;
		private WeebitViewModel editWeebit	= null;

		private readonly DelegateCommand<string> newButtonCommand;
		private readonly DelegateCommand<string> saveButtonCommand;
		private readonly DelegateCommand<string> cancelButtonCommand;
		private readonly DelegateCommand<string> selectButtonCommand;
		

		private IWeebitEditor _view;
		public IWeebitEditor View
		{
			get { return _view; }
			set { _view = value; }
		}


		public event PropertyChangedEventHandler PropertyChanged = delegate { };

		/// <summary>
		/// The view is created by the container and handed in; it is bound to this model before the
		/// list is filled.
		/// </summary>
		public WeebitPresentationModel(IWeebitEditor view, IWeebitService weebitService)
		{
			View						= view;
			View.SetModel(this);
			this.weebitService			= weebitService;
			this.weebitListItems		= new ObservableCollection<WeebitViewModel>();

			// create weebits into the list box
			foreach (WeebitData weebit in weebitService.GetWeebits())
			{
				weebitListItems.Add(new WeebitViewModel(weebit, weebitService));
			}

			// initialize command callback functions
			this.newButtonCommand		= new DelegateCommand<string>(OnNew, CanNew);
			this.saveButtonCommand		= new DelegateCommand<string>(OnSave, CanSave);
			this.cancelButtonCommand	= new DelegateCommand<string>(OnCancel, CanCancel);
			this.selectButtonCommand	= new DelegateCommand<string>(OnSelect, CanSelect);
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
			// CanSelect keeps this from running before an entry has been focused.
			this.editWeebit					= this.focusWeebit;
			this.currentState				= ViewStates.EditingExisting;
			this.editWeebit.IsItemEnabled	= true;
			// The name is locked while editing an existing entry because it is the key
			// UpdateWeebit uses to find the row.
			this.editWeebit.IsNameEnabled	= false;
			this.ReEvaluateButtons();
		}

		private bool CanSelect(string notused)
		{
			// nothing to edit until an entry is focused
			if (this.focusWeebit == null) return false;
			// as long as we are not processing do allow
			if (this.currentState == ViewStates.NoSelect) return true;
			// While editing an existing entry, selecting is allowed only while the focused entry is
			// the one being edited; an unsaved new entry is never selected.
			if (this.currentState == ViewStates.EditingExisting && this.focusWeebit == this.editWeebit) return true;
			else return false;
		}

		private void OnNew(string notused)
		{
			this.currentState				= ViewStates.EditingNew;
			// The new entry is appended to the list at once so it can be edited in place; Cancel
			// removes it again.
			this.editWeebit					= new WeebitViewModel(new WeebitData(), this.weebitService);
			this.editWeebit.IsItemEnabled	= true;
			weebitListItems.Add(this.editWeebit);
			this.ReEvaluateButtons();
		}

		private bool CanNew(string notused)
		{
			bool retVal	= false;

			if (this.currentState == ViewStates.NoSelect)	retVal = true;
			
			return retVal;
		}

		/// <summary>
		/// The state returns to NoSelect only when Save succeeds; after a failure, which the service
		/// has reported, the entry stays in edit to be corrected or cancelled.
		/// </summary>
		private void OnSave(string notused)
		{
			// if we are editing a new one
			if (this.currentState == ViewStates.EditingNew)
			{
				if (!this.editWeebit.Save(true)) return;
			}
			else // but not a new one
			{
				if (!this.editWeebit.Save(false)) return;
			}
			this.currentState				= ViewStates.NoSelect;
			this.editWeebit					= null;
			this.ReEvaluateButtons();
		}

		private bool CanSave(string notused)
		{
			bool retVal	= false;

			if (this.currentState == ViewStates.EditingExisting ||
				this.currentState == ViewStates.EditingNew)	retVal = true;
			
			return retVal;
		}

		/// <summary>
		/// A new entry is dropped from the list, since it exists nowhere else; an existing one is
		/// reloaded from the service.
		/// </summary>
		private void OnCancel(string notused)
		{
			if (this.currentState == ViewStates.EditingNew)
			{
				// if we darent save it, so delete it.
				weebitListItems.Remove(this.editWeebit);
			}
			else
			{
				// otherwise, revert the edit back
				this.editWeebit.Cancel();
			}
			this.editWeebit					= null;
			this.currentState				= ViewStates.NoSelect;
			this.ReEvaluateButtons();
		}

		private bool CanCancel(string notused)
		{
			bool retVal	= false;

			if (this.currentState == ViewStates.EditingExisting ||
				this.currentState == ViewStates.EditingNew) retVal = true;
			
			return retVal;
		}


		// properties associated with INotifyPropertyChanged protocol
		// Selector Sections
		public WeebitViewModel FocusWeebitItem
		{
			get
			{
				return focusWeebit;
			}
			set
			{
				// Null is ignored so clearing the list selection keeps the last focused entry.
				if (value != null && this.focusWeebit != value)
				{
					this.focusWeebit	= value;
					this.ReEvaluateButtons();
				}
			}
		}

		// used to control visibility of the Top Stack panel
		// we will show it when we are not editing
		public Visibility	SelectorVisibility
		{
			// Visible when idle or when the focused entry is the one being edited; otherwise
			// hidden.
			get
			{
				if (this.currentState == ViewStates.NoSelect) return Visibility.Visible;
				if (this.focusWeebit == this.editWeebit) return Visibility.Visible;
				else return Visibility.Hidden;
			}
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

		public ObservableCollection<WeebitViewModel> WeebitListItems
		{
			get { return weebitListItems; }
		}

		private void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler	= this.PropertyChanged;

			if (handler != null)
			{
				// raise the event
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Commands do not track state themselves, so every state or focus change must call this to
		/// refresh the buttons and the select button visibility.
		/// </summary>
		private void ReEvaluateButtons()
		{
			// force UI update for commands
			cancelButtonCommand.RaiseCanExecuteChanged();
			saveButtonCommand.RaiseCanExecuteChanged();
			newButtonCommand.RaiseCanExecuteChanged();
			selectButtonCommand.RaiseCanExecuteChanged();
			OnPropertyChanged("SelectorVisibility");
		}
	}
}
