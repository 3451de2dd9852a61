/*
 * Holds a weebit's editable values and validates them for WPF binding through IDataErrorInfo. The
 * indexer and IsValid both go through GetValidationError, which picks a per-field check by
 * property name. Dimensions are kept as strings so any typed text can be stored. Colour and type
 * are never validated.
 */
using System.Windows.Media.Media3D;
using System.ComponentModel;
using System;
using System.Drawing;

namespace WidgeNet2.Infrastructure
{
	public class WeebitData : IDataErrorInfo
	{
		private string _name;
		private string _description;
		/// <summary>
		/// Dimensions stay as text so invalid input can be held and reported instead of being
		/// rejected by binding.
		/// </summary>
		private string _Length;
		private string _Width;
		private string _Height;
		private Color _WeebitColor;
		private WeebitType _Type;

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public string Length
		{
			get { return _Length; }
			set { _Length = value; }
		}

		public string Width
		{
			get { return _Width; }
			set { _Width = value; }
		}

		public string Height
		{
			get { return _Height; }
			set { _Height = value; }
		}

		public Color WeebitColor
		{
			get { return _WeebitColor; }
			set { _WeebitColor = value; }
		}

		public WeebitType WeebitType
		{
			get { return _Type; }
			set { _Type = value; }
		}

		#region IDataErrorInfo Members

		/// <summary>
		/// The object-level error is always null, so only per-property messages are reported.
		/// </summary>
		string IDataErrorInfo.Error
		{
			get { return null; }
		}

		string IDataErrorInfo.this[string propertyName]
		{
			get { return this.GetValidationError(propertyName); }
		}
		#endregion

		// Properties whose validation decides IsValid
		private static readonly string[] ValidatedProperties = { "Name", "Description", "Length", "Width", "Height" };

		/// <summary>
		/// True when every validated property gives no error message.
		/// </summary>
		public bool IsValid()
		{
			foreach (string propertyName in ValidatedProperties)
			{
				// Stops at the first failing property; for example, an empty Name returns false
				// without checking the dimensions.
				if (this.GetValidationError(propertyName) != null)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Returns an error message indicating what is wrong with this object.
		/// </summary>
		/// <param name="propertyName">The name of the property whose error message to get.</param>
		/// <returns></returns>
		private string GetValidationError(string propertyName)
		{
			string error = null;

			// Unknown names, such as WeebitColor, fall through and return null, which means no
			// error.
			switch (propertyName)
			{
				case "Name":
					error = this.ValidateName();
					break;

				case "Description":
					error = this.ValidateDescription();
					break;

				case "Length":
					error = this.ValidateFloat(Length, "Length");
					break;

				case "Width":
					error = this.ValidateFloat(Width, "Width");
					break;

				case "Height":
					error = this.ValidateFloat(Height, "Height");
					break;
			}
			return error;
		}

		private string ValidateName()
		{
			if (string.IsNullOrEmpty(Name))
				return "Enter Name";
			return null;
		}

		private string ValidateDescription()
		{
			if (string.IsNullOrEmpty(Description))
				return "Enter Description";
			return null;
		}

		private string ValidateFloat(string value, string item)
		{
			// Empty text asks for the value by field name, for example "Enter Width".
			if (string.IsNullOrEmpty(value))
				return "Enter " + item;
			else
			{
				try
				{
					// The result is discarded because parsing with the current culture is only a
					// test, so "abc" throws and yields "Invalid entry.".
					Convert.ToSingle(value);
					return null;
				}
				catch
				{
					return "Invalid entry.";
				}
			}
		}
	}
}
