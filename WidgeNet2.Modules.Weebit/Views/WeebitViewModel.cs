/*
 * Wraps one WeebitData record for editing: each property passes straight through to the record and
 * raises PropertyChanged so bindings refresh. Save hands that same record to the service, so edits
 * reach the store only then. Cancel discards edits by reloading the record by name. IDataErrorInfo
 * validation is answered by the record itself, and the two enable flags let the owning
 * presentation model switch the fields on and off.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Input;
using System.Windows.Forms;


using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Unity;

using WidgeNet2.Infrastructure;
using WidgeNet2.Modules.Weebit.Services;

namespace WidgeNet2.Modules.Weebit.Views
{
	public enum ColorFlashType {NONE, MARK, HOT, INHIBIT};


	public class WeebitViewModel : INotifyPropertyChanged, IDataErrorInfo
	{
		// our internal data
		private WeebitData weebitData;
		private IWeebitService weebitService;
		private readonly ICommand colorButtonCommand;

		// support variables
		private bool isEnabled			= false;
		private bool isNameEnabled		= true;

		public event PropertyChangedEventHandler PropertyChanged = delegate { };

		public WeebitViewModel(WeebitData weebitData, IWeebitService weebitService)
		{
			// Both arguments are required, since the properties, Save and Cancel all use them.
			if (weebitData == null) throw new ArgumentNullException("WeebitData");
			if (weebitService == null) throw new ArgumentNullException("IWeebitData");

			this.weebitData					= weebitData;
			this.weebitService				= weebitService;

			// initialize command callback functions
			this.colorButtonCommand			= new DelegateCommand<string>(OnColor);

		}

		public string Name
		{
			get	{ return this.weebitData.Name; }
			set
			{
				this.weebitData.Name		= value;
				this.OnPropertyChanged("Name");
			}
		}

		public string Description
		{
			get { return this.weebitData.Description; }
			set
			{
				this.weebitData.Description = value;
				this.OnPropertyChanged("Description");
			}
		}

		public string Length
		{
			get { return this.weebitData.Length; }
			set
			{
				this.weebitData.Length		= value;
				this.OnPropertyChanged("Length");
			}
		}

		public string Width
		{
			get { return this.weebitData.Width; }
			set
			{
				this.weebitData.Width		= value;
				this.OnPropertyChanged("Width");
			}
		}

		public string Height
		{
			get { return this.weebitData.Height; }
			set
			{
				this.weebitData.Height		= value;
				this.OnPropertyChanged("Height");
			}
		}

		public System.Drawing.Color WeebitColor
		{
			get { return this.weebitData.WeebitColor; }
		}

		public string GSWeebitType
		{
			get { return weebitData.WeebitType.ToString(); }
			// Enum.Parse throws for text that is not a WeebitType name; WeebitTypes lists the
			// valid names.
			set { weebitData.WeebitType = (WeebitType)Enum.Parse(typeof(WeebitType), value);}
		}

		public ICommand ColorButtonCommand
		{
			get { return this.colorButtonCommand; }
		}

		public bool IsItemEnabled
		{
			get	{ return isEnabled; }
			set
			{
				isEnabled				= value;
				OnPropertyChanged("IsItemEnabled");
			}
		}

		public bool IsNameEnabled
		{
			get { return isNameEnabled; }
			set
			{
				isNameEnabled			= value;
				OnPropertyChanged("IsNameEnabled");
			}
		}

		public string[] WeebitTypes
		{
			get { return Enum.GetNames(typeof(WeebitType));}
		}

		/// <summary>
		/// WeebitColor has no setter, so only this dialog changes the color, and only when it
		/// closes with OK.
		/// </summary>
		public void OnColor(string notused)
		{
			ColorDialog picker			= new ColorDialog();

			if (picker.ShowDialog() == DialogResult.OK)
			{
				this.weebitData.WeebitColor	= picker.Color;
				OnPropertyChanged("WeebitColor");
			}
		}

		/// <summary>
		/// The caller chooses new or existing; the service's result, false on any failure, is
		/// returned unchanged.
		/// </summary>
		public bool Save(bool isNew)
		{
			if (isNew)	return this.weebitService.NewWeebit(this.weebitData);
			
			return this.weebitService.UpdateWeebit(this.weebitData);
		}

		public bool Cancel()
		{
			bool retVal					= false;
			WeebitData working			= this.weebitData;
			// The reload uses the current name, so it finds a stored row only if that name still
			// matches one.
			this.weebitData				= weebitService.GetWeebit(this.weebitData.Name);

			// Notifications are raised only for fields that differ from the reloaded copy; Name is
			// not compared.
			if (this.weebitData != null)
			{
				// update the GUI
				if (working.Description != weebitData.Description)	OnPropertyChanged("Description");
				if (working.Length != weebitData.Length)			OnPropertyChanged("Length");
				if (working.Width != weebitData.Width)				OnPropertyChanged("Width");
				if (working.Height != weebitData.Height)			OnPropertyChanged("Height");
				if (working.WeebitType != weebitData.WeebitType)	OnPropertyChanged("GSWeebitType");
				if (working.WeebitColor != weebitData.WeebitColor)	OnPropertyChanged("WeebitColor");
				retVal					= true;
			}
			else
			{
				// With no stored row, the edited record is kept and the user is told.
				this.weebitData			= working;
				MessageBox.Show("Failed retrieveing data for:" + weebitData.Name);
			}
			// Both paths leave the item disabled with its name editable, and the method returns
			// true only if the reload succeeded.
			isEnabled					= false;
			OnPropertyChanged("IsItemEnabled");
			isNameEnabled				= true;
			OnPropertyChanged("IsNameEnabled");

			return retVal;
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

		string IDataErrorInfo.Error
		{
			// The record must implement IDataErrorInfo for this cast to succeed.
			get { return ((IDataErrorInfo)this.weebitData).Error; }
		}

		string IDataErrorInfo.this[string propertyName]
		{
			get { return ((IDataErrorInfo)this.weebitData)[propertyName]; }
		}

	}
}
