using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Composite.Presentation.Commands;
using WidgeNet2.Infrastructure;
using EditableListboxApp.Modules.Weebit.Services;

namespace EditableListboxApp.Modules.Weebit.Views
{
    /// <summary>
    /// Presentation model for the editor view. Tracks one item being edited at a time through a
    /// three-state machine; New, Select, Save and Cancel are enabled according to that state.
    /// </summary>
    public class EditorPresentationModel : INotifyPropertyChanged
    {
        private ObservableCollection<WeebitPresentationModel> weebitListItems;
        private IWeebitService weebitService;

        //commands
        private readonly DelegateCommand<string> newButtonCommand;
        private readonly DelegateCommand<string> saveButtonCommand;
        private readonly DelegateCommand<string> cancelButtonCommand;
        private readonly DelegateCommand<string> selectButtonCommand;

        //internal state
        private enum ViewStates { NoSelect, EditingExisting, EditingNew };
        /// <summary>
        /// Starts in NoSelect, so only New and Select are available until an item is loaded for
        /// editing.
        /// </summary>
        private ViewStates currentState = ViewStates.NoSelect;

        //the focus weebit is that which the user is currently selecting or creating.
        //the editing weebit is that which is currently loaded for editing
        private WeebitPresentationModel focusWeebit = null;
        private WeebitPresentationModel editWeebit = null;

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// The view gets this model as its data context before the list is filled. The collection
        /// is built from the service once here and is not reloaded afterwards.
        /// </summary>
        public EditorPresentationModel(IWeebitEditor view, IWeebitService weebitService)
		{
            View = view;
            View.SetModel(this);

            this.weebitService = weebitService;

            weebitListItems = new ObservableCollection<WeebitPresentationModel>();

            //get data from service
            foreach (WeebitData w in weebitService.GetWeebits())
            {
                weebitListItems.Add(new WeebitPresentationModel(w));
            }

            //setup button commands
            newButtonCommand = new DelegateCommand<string>(OnNew, CanNew);
            // Prism DelegateCommand does not requery on its own. The item setters call
            // CommandManager.InvalidateRequerySuggested so Save re-checks validity as the user
            // types.
            saveButtonCommand = new DelegateCommand<string>(OnSave, CanSave);
            cancelButtonCommand = new DelegateCommand<string>(OnCancel, CanCancel);
            selectButtonCommand = new DelegateCommand<string>(OnSelect, CanSelect);
		}

        public IWeebitEditor View { get; set; }

        //button commands
        public ICommand NewButtonCommand
        {
            get
            {
                return newButtonCommand;
            }
        }

        public ICommand SaveButtonCommand
        {
            get
            {
                return saveButtonCommand;
            }
        }

        public ICommand CancelButtonCommand
        {
            get
            {
                return cancelButtonCommand;
            }
        }

        public ICommand SelectButtonCommand
        {
            get
            {
                return selectButtonCommand;
            }
        }


        /// <summary>
        /// Edits whichever item is focused. CanSelect keeps this from running before the list has
        /// set FocusWeebitItem, since editWeebit is dereferenced right away.
        /// </summary>
        private void OnSelect(string notused)
        {
            //switch to edit existing
            editWeebit = focusWeebit;
            currentState = ViewStates.EditingExisting;
            editWeebit.IsItemEnabled = true;
            // The name is the lookup key in the service, so it is locked while editing an existing
            // item.
            editWeebit.IsNameEnabled = false;            
            ReEvaluateButtons();
        }

        private bool CanSelect(string notused)
        {
            if (currentState == ViewStates.NoSelect && focusWeebit != null)
                return true;
            return false;
        }

        /// <summary>
        /// The new item is added to the bound list at once, so Cancel must remove it again. The
        /// FocusWeebitItem notification moves the list selection onto it.
        /// </summary>
        private void OnNew(string notused)
        {
            currentState = ViewStates.EditingNew;
            editWeebit = new WeebitPresentationModel(new WeebitData());
            editWeebit.IsItemEnabled = true;
            weebitListItems.Add(editWeebit);
            focusWeebit = editWeebit;
            OnPropertyChanged("FocusWeebitItem");
            ReEvaluateButtons();
        }

        private bool CanNew(string notused)
        {
            bool ret = false;
            if (currentState == ViewStates.NoSelect)
                ret = true;

            return ret;
        }

        /// <summary>
        /// Clears the edit state only when the service reports success; otherwise the item stays
        /// in edit so it can be corrected or cancelled.
        /// </summary>
        private void OnSave(string notused)
        {

            if (currentState == ViewStates.EditingNew)
            {
                if (!editWeebit.Save(true, weebitService))
                    return;
            }
            else
            {
                if (!editWeebit.Save(false, weebitService))
                    return;
            }

            currentState = ViewStates.NoSelect;
            editWeebit = null;
            ReEvaluateButtons();
        }

        /// <summary>
        /// Save is only possible while editing and while the item passes its own validation.
        /// </summary>
        private bool CanSave(string notused)
        {
            bool ret = false;

            if (currentState == ViewStates.EditingExisting ||
                currentState == ViewStates.EditingNew)
                ret = editWeebit.IsValid();

            return ret;
        }

        /// <summary>
        /// A new item has no stored row, so it is dropped from the list. An existing item reloads
        /// its stored values instead.
        /// </summary>
        private void OnCancel(string notused)
        {
            //cancel new item
            if (currentState == ViewStates.EditingNew)
                weebitListItems.Remove(editWeebit);
            else
                editWeebit.Cancel(weebitService);

            editWeebit = null;
            currentState = ViewStates.NoSelect;
            ReEvaluateButtons();
        }

        private bool CanCancel(string notused)
        {
            bool ret = false;
            if (currentState == ViewStates.EditingExisting ||
                currentState == ViewStates.EditingNew)
                ret = true;

            return ret;
        }


		//get the list source
		public ObservableCollection<WeebitPresentationModel> WeebitListItems
		{
			get
			{
				return weebitListItems;
			}
		}

        //get and set the focused weebit
        public WeebitPresentationModel FocusWeebitItem
        {
            get
            {
                return focusWeebit;
            }
            set
            {
                // Null is ignored, so the list deselecting an item does not clear the focus.
                if (value != null &&  focusWeebit != value)
                {
                    focusWeebit = value;
                    ReEvaluateButtons();
                }
            }
        }

        //get the visibility for the select button. reacts to view state
        public Visibility SelectorVisibility
        {
            // While editing, only the row whose focus matches the edited item shows its Select
            // button. Changing focus or state raises SelectorVisibility so the rows re-evaluate.
            get
            {
                //visible only if state is noselect or if we are editing
                //this item. otherwise hide it.
                if (currentState == ViewStates.NoSelect)
                    return Visibility.Visible;
                else
                {
                    if (focusWeebit == editWeebit)
                        return Visibility.Visible;
                    else
                        return Visibility.Hidden;
                }                 
            }
        }



        //property change handling
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        //commands do not requery on their own, so every state or focus change refreshes the
        //buttons and the select button visibility
        private void ReEvaluateButtons()
        {
            newButtonCommand.RaiseCanExecuteChanged();
            saveButtonCommand.RaiseCanExecuteChanged();
            cancelButtonCommand.RaiseCanExecuteChanged();
            selectButtonCommand.RaiseCanExecuteChanged();
            OnPropertyChanged("SelectorVisibility");
        }
    }
}
