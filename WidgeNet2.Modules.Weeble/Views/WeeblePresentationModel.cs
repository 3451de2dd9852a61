/*
 * Drives the weeble editor view through bound properties and commands, moving between three
 * states: nothing being edited, editing an existing weeble and editing a new one. The state
 * decides which fields are enabled and which commands can run, and each state or selection change
 * re-queries all five commands. The weeble shown is the object returned by the service, and edits
 * go straight into it until Save hands it back to IWeebleService or Cancel reloads or drops it.
 * Weebit names arrive through WeebitCreatedEvent and fill the list that parts are added from.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Presentation.Events;
using WidgeNet2.Infrastructure;
using WidgeNet2.Modules.Weeble.Services;

namespace WidgeNet2.Modules.Weeble.Views
{
    public class WeeblePresentationModel : INotifyPropertyChanged
    {
        // States to determine which buttons are active/enabled
        private enum ViewStates { NoSelect, EditingExisting, EditingNew };

        private readonly IEventAggregator eventAggregator;
        private readonly IWeebleService weebleService;
        private readonly ObservableCollection<string> weebleNames;
        /// <summary>
        /// Starts empty and grows only through WeebitCreated, so weebits created before this model
        /// subscribed are not listed.
        /// </summary>
        private readonly ObservableCollection<string> weebitNames = new ObservableCollection<string>();
        private readonly DelegateCommand<string> newButtonCommand;
        private readonly DelegateCommand<string> editButtonCommand;
        private readonly DelegateCommand<string> saveButtonCommand;
        private readonly DelegateCommand<string> cancelButtonCommand;
        private readonly DelegateCommand<string> addButtonCommand;
        /// <summary>
        /// SetState is the only place this changes.
        /// </summary>
        private ViewStates currentState = ViewStates.NoSelect;
        /// <summary>
        /// Null when nothing is shown; Name and Description read through it.
        /// </summary>
        private WeebleData weeble;
        private string selectedWeeble;
        private string focusWeebit;

        public WeeblePresentationModel(IWeebleEditor view, IEventAggregator eventAggregator, IWeebleService weebleService)
        {
            this.weebleService = weebleService;
            // Names are read once here; afterwards the list changes only when OnSave adds a new
            // weeble.
            this.weebleNames = new ObservableCollection<string>(weebleService.GetWeebleNames());
            this.newButtonCommand = new DelegateCommand<string>(OnNew, CanNew);
            this.editButtonCommand = new DelegateCommand<string>(OnEdit, CanEdit);
            // Save and Cancel share one predicate, so both are enabled exactly while a weeble is
            // being edited.
            this.saveButtonCommand = new DelegateCommand<string>(OnSave, IsEditing);
            this.cancelButtonCommand = new DelegateCommand<string>(OnCancel, IsEditing);
            this.addButtonCommand = new DelegateCommand<string>(OnAdd, CanAdd);
            View = view;
            // SetModel makes this model the view's DataContext, so the bindings resolve against
            // these properties.
            View.SetModel(this);
            this.eventAggregator = eventAggregator;
            // UIThread delivery keeps changes to the bound weebitNames collection on the thread
            // the view uses.
            this.eventAggregator.GetEvent<WeebitCreatedEvent>().Subscribe(WeebitCreated, ThreadOption.UIThread);
        }

        private IWeebleEditor _view;

        public IWeebleEditor View
        {
            get { return _view; }
            set { _view = value; }
        }

        public ObservableCollection<string> WeebleNames
        {
            get { return weebleNames; }
        }

        public ObservableCollection<string> WeebitNames
        {
            get { return weebitNames; }
        }

        public ICommand NewButtonCommand
        {
            get { return newButtonCommand; }
        }

        public ICommand EditButtonCommand
        {
            get { return editButtonCommand; }
        }

        public ICommand SaveButtonCommand
        {
            get { return saveButtonCommand; }
        }

        public ICommand CancelButtonCommand
        {
            get { return cancelButtonCommand; }
        }

        public ICommand AddButtonCommand
        {
            get { return addButtonCommand; }
        }

        /// <summary>
        /// The selected name shows that weeble, but only while nothing is being edited.
        /// </summary>
        public string SelectedWeeble
        {
            get { return selectedWeeble; }
            set
            {
                selectedWeeble = value;
                // While editing, a new selection is stored but does not replace the weeble being
                // edited; a name with no stored weeble shows null and clears the fields.
                if (currentState == ViewStates.NoSelect)
                    ShowWeeble(weebleService.GetWeeble(value));
                // CanEdit depends on whether a weeble is shown, so the buttons are re-queried
                // after every selection.
                ReEvaluateButtons();
            }
        }

        public string FocusWeebit
        {
            get { return focusWeebit; }
            set
            {
                focusWeebit = value;
                ReEvaluateButtons();
            }
        }

        public string Name
        {
            get { return weeble == null ? null : weeble.Name; }
            // Writes straight into the shown object; IsNameEnabled and IsDescriptionEnabled are
            // true only in states where a weeble is shown.
            set { weeble.Name = value; }
        }

        public string Description
        {
            get { return weeble == null ? null : weeble.Description; }
            set { weeble.Description = value; }
        }

        // The name is the lookup key, so only a new weeble may set it.
        public bool IsNameEnabled
        {
            get { return currentState == ViewStates.EditingNew; }
        }

        public bool IsDescriptionEnabled
        {
            get { return currentState != ViewStates.NoSelect; }
        }

        public void WeebitCreated(WeebitData weebit)
        {
            // A name that is already listed is added again.
            weebitNames.Add(weebit.Name);
        }

        private void OnNew(string notused)
        {
            WeebleData newWeeble = new WeebleData();
            // An empty array rather than null, so OnAdd can copy it into a list.
            newWeeble.Recipe = new WeebleItem[0];
            ShowWeeble(newWeeble);
            SetState(ViewStates.EditingNew);
        }

        private bool CanNew(string notused)
        {
            return currentState == ViewStates.NoSelect;
        }

        private void OnEdit(string notused)
        {
            // Nothing is copied: edits go into the object GetWeeble returned, which is why Cancel
            // reads it again.
            SetState(ViewStates.EditingExisting);
        }

        private bool CanEdit(string notused)
        {
            return currentState == ViewStates.NoSelect && weeble != null;
        }

        private void OnSave(string notused)
        {
            if (currentState == ViewStates.EditingNew)
            {
                // The name is listed only if the service stored the weeble; a rejected one is not
                // listed, yet the view still leaves editing below.
                if (weebleService.NewWeeble(weeble))
                    weebleNames.Add(weeble.Name);
            }
            else
            {
                // The result is ignored; after a failed update the edited values stay in the shown
                // object.
                weebleService.UpdateWeeble(weeble);
            }
            SetState(ViewStates.NoSelect);
        }

        /// <summary>
        /// A new weeble is dropped; an existing one is shown as stored again.
        /// </summary>
        private void OnCancel(string notused)
        {
            if (currentState == ViewStates.EditingNew)
                ShowWeeble(null);
            else
                ShowWeeble(weebleService.GetWeeble(weeble.Name));
            SetState(ViewStates.NoSelect);
        }

        private bool IsEditing(string notused)
        {
            return currentState != ViewStates.NoSelect;
        }

        /// <summary>
        /// Appends a part for the focused weebit, centred at 0,0 and not rotated.
        /// </summary>
        private void OnAdd(string notused)
        {
            WeebleItem item = new WeebleItem();
            item.WeebitName = focusWeebit;
            // Arrays cannot grow, so the recipe is copied to a list, extended and stored as a new
            // array.
            List<WeebleItem> recipe = new List<WeebleItem>(weeble.Recipe);
            recipe.Add(item);
            weeble.Recipe = recipe.ToArray();
        }

        // UpdateWeeble changes existing parts only, so parts are added to a new weeble alone.
        private bool CanAdd(string notused)
        {
            return currentState == ViewStates.EditingNew && focusWeebit != null;
        }

        private void ShowWeeble(WeebleData shown)
        {
            // Raising both names makes the bound fields read through the new object; null clears
            // them.
            weeble = shown;
            OnPropertyChanged("Name");
            OnPropertyChanged("Description");
        }

        private void SetState(ViewStates state)
        {
            currentState = state;
            // The enabled flags derive from currentState, so they are announced before the
            // commands are re-queried.
            OnPropertyChanged("IsNameEnabled");
            OnPropertyChanged("IsDescriptionEnabled");
            ReEvaluateButtons();
        }

        private void ReEvaluateButtons()
        {
            // Each call makes bound controls ask that command's predicate again.
            newButtonCommand.RaiseCanExecuteChanged();
            editButtonCommand.RaiseCanExecuteChanged();
            saveButtonCommand.RaiseCanExecuteChanged();
            cancelButtonCommand.RaiseCanExecuteChanged();
            addButtonCommand.RaiseCanExecuteChanged();
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copied to a local so a handler removed between the check and the call cannot cause a
            // null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
