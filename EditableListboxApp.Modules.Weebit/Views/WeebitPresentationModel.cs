/*
 * Wraps one WeebitData record for a list item in the editor, exposing its fields as bindable
 * properties and forwarding validation to the record. Setters write straight into the wrapped
 * record and raise PropertyChanged, so edits live only in memory until Save hands the record to
 * the service as an insert or an update. Cancel discards those edits by fetching a fresh copy of
 * the record by name and raising change events for the fields that differ. IsItemEnabled and
 * IsNameEnabled are view flags set by the editor model, and Cancel resets them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WidgeNet2.Infrastructure;
using EditableListboxApp.Modules.Weebit.Services;
using Microsoft.Practices.Composite.Presentation.Commands;
using WinFormsColor = System.Drawing.Color;

namespace EditableListboxApp.Modules.Weebit.Views
{
    public class WeebitPresentationModel : INotifyPropertyChanged, IDataErrorInfo
    {
        //our data
        private WeebitData weebitData;

        /// <summary>
        /// isEnabled starts false, so a loaded item stays read-only until the editor selects it;
        /// isNameEnabled starts true and is turned off while an existing item is edited.
        /// </summary>
        private bool isEnabled = false;
        private bool isNameEnabled = true;

        //commands
        private readonly System.Windows.Input.ICommand colorButtonCommand;

        

        /// <summary>
        /// The empty delegate means the event is never null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public WeebitPresentationModel(WeebitData weebitData)
		{
            // A null record is rejected because every property reads through it.
            if (weebitData == null)
                throw new ArgumentNullException("WeebitData");

            this.weebitData = weebitData;

            //setup the command delegates
            colorButtonCommand = new DelegateCommand<string>(OnColor);            
		}

		#region Presentation Data Properties

        public string Name
        {
            get
            {return weebitData.Name;}
            set
            {
                weebitData.Name = value;
                OnPropertyChanged("Name");
                // Besides notifying the binding, each setter asks WPF's CommandManager to re-query
                // CanExecute, since a changed field can change whether the record is valid.
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        public string Description
        {
            get
            {
                return weebitData.Description;
            }
            set
            {
                weebitData.Description = value;
                OnPropertyChanged("Description");
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        public string Length
        {
            get
            {
                return weebitData.Length;
            }
            set
            {
                weebitData.Length = value;
                OnPropertyChanged("Length");
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        public string Width
        {
            get
            {
                return weebitData.Width;
            }
            set
            {
                weebitData.Width = value;
                OnPropertyChanged("Width");
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        public string Height
        {
            get
            {
                return weebitData.Height;
            }
            set
            {
                weebitData.Height = value;
                OnPropertyChanged("Height");
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// This property is read-only for bindings; only OnColor changes the color.
        /// </summary>
        public WinFormsColor WeebitColor
        {
            get
            {
                return weebitData.WeebitColor;
            }
            //no need for setter since color updated with button.
        }

        //placeholder type for view purpose only.
        public string GSWeebitType
        {
            get
            {
                return weebitData.WeebitType.ToString();
            }
            set
            {
                // Enum.Parse accepts only a WeebitType name, such as one from WeebitTypes, and
                // throws ArgumentException on any other text; no change event is raised here.
                weebitData.WeebitType = (WeebitType)Enum.Parse(typeof(WeebitType), value);
            }
        }

        #endregion Presentation Data Properties

        #region Gui property vars

        public bool IsItemEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                isEnabled = value;
                OnPropertyChanged("IsItemEnabled");
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        public bool IsNameEnabled
        {
            get
            {
                return isNameEnabled;
            }
            set
            {
                isNameEnabled = value;
                OnPropertyChanged("IsNameEnabled");
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        #endregion Gui property vars

		#region Commands Properties

        public System.Windows.Input.ICommand ColorButtonCommand
        {
            get
            {
                return colorButtonCommand;
            }
        }        

        //read only property returns an array of names
        public string[] WeebitTypes
        {
            get
            {
                // Gives the enum member names in declaration order, which is the same text that
                // GSWeebitType parses.
                return Enum.GetNames(typeof(WeebitType));
            }
        }

        #endregion Commands Properties

        #region handlers

        /// <summary>
        /// Opens the WinForms color dialog modally; the color changes, and WeebitColor is
        /// announced, only when the user confirms with OK.
        /// </summary>
        public void OnColor(string notused)
        {
            //get color using color dialog
            ColorDialog dialog = new ColorDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                weebitData.WeebitColor = dialog.Color;
                OnPropertyChanged("WeebitColor");
            }
        }

        #endregion handlers

        #region public members

        public bool IsValid()
        {
            return weebitData.IsValid();
        }

        /// <summary>
        /// isNew picks an insert or an update, and the service's bool passes through, so false
        /// leaves the record unsaved and still in edit.
        /// </summary>
        public bool Save(bool isNew,IWeebitService weebitService)
        {
            if (isNew)
                return weebitService.NewWeebit(weebitData);
            else
                return weebitService.UpdateWeebit(weebitData);
        }

        public bool Cancel(IWeebitService weebitService)
        {
            //here we go back to the data source and data is reloaded
            bool ret = false;
            // The old record is kept so changed fields can be compared, and so it can be restored
            // if the reload finds nothing.
            WeebitData wTmp = weebitData;

            // The lookup uses the current Name, which stays unchanged while an existing item is
            // edited because the editor disables the name field.
            weebitData = weebitService.GetWeebit(weebitData.Name);

            // Name needs no event, because the fresh record was found by that same name.
            if (weebitData != null)
            {
                //we have to update any values that we changed.
                if (wTmp.Description != weebitData.Description)
                    OnPropertyChanged("Description");
                if (wTmp.Length != weebitData.Length)
                    OnPropertyChanged("Length");
                if (wTmp.Width != weebitData.Width)
                    OnPropertyChanged("Width");
                if (wTmp.Height != weebitData.Height)
                    OnPropertyChanged("Height");
                if (wTmp.WeebitType != weebitData.WeebitType)
                    OnPropertyChanged("GSWeebitType");
                if (wTmp.WeebitColor != weebitData.WeebitColor)
                    OnPropertyChanged("WeebitColor");

                ret = true;
            }
            else
            {
                // With no stored record under that name, the edited copy is put back and the user
                // is told through a WinForms message box.
                weebitData = wTmp;
                MessageBox.Show("Failed retrieveing data for:" + weebitData.Name);
            }

            //we reactivate all fields for select
            isEnabled = false;
            // Both flags are reset on success and failure alike, leaving the item read-only with
            // its name editable again.
            OnPropertyChanged("IsItemEnabled");
            isNameEnabled = true;
            OnPropertyChanged("IsNameEnabled");

            return ret;
        }

        #endregion public members

        #region private methods
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion private methods

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            // Both the overall error and the per-property messages come from the wrapped record's
            // own IDataErrorInfo.
            get { return ((IDataErrorInfo)weebitData).Error; }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get { return ((IDataErrorInfo)weebitData)[propertyName]; }
        }

        #endregion IDataErrorInfo Members

	}

}
