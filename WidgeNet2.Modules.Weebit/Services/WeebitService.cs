/*
 * Keeps weebit records in an in-memory DataTable loaded from WeebitData.xml beside the executing
 * assembly, or given a fresh schema when that file is absent. The readers map rows to WeebitData
 * objects. UpdateWeebit and NewWeebit change the table, rewrite the whole file with its schema,
 * then publish an update or create event. Failures are reported to the status service under the
 * module name instead of being thrown, and the write methods return false for them.
 */
using System;
using System.IO;
using System.Collections.Generic;

using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Data;


using Microsoft.Practices.Composite.Presentation;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Unity;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Events;


using WidgeNet2.Infrastructure;

namespace WidgeNet2.Modules.Weebit.Services
{
	public class WeebitService : IWeebitService
	{
		//module name used for status reporting
		private const string moduleName			= "WeebitSvc";

		//local definitions
		private readonly IEventAggregator eventAggregator;
		private readonly ISysStatusService statusService;

		// internal definitions
		private DataTable dtData	 = new DataTable("WeebitData");


		/// <summary>
		/// Loading happens only here. With no file, the table starts empty with the
		/// CreateTableSchema columns, and no file is written until the first successful update or
		/// create.
		/// </summary>
		public WeebitService(IEventAggregator eventAggregator, ISysStatusService statusService)
		{
			this.eventAggregator		= eventAggregator;
			this.statusService			= statusService;

			try
			{
				string currPath		= System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

				if (File.Exists(currPath + @"\WeebitData.xml"))
				{
					// The write methods save with XmlWriteMode.WriteSchema, so ReadXml gets the
					// column types back from the file along with the rows.
					dtData.ReadXml(currPath + @"\WeebitData.xml");
				}
				else
				{
					CreateTableSchema();
				}
			}
			catch
			{
				// Any exception from the path lookup, the read or the schema build ends here, so
				// the service is still constructed with whatever the table holds.
				StatusMsg taskMsg	= new StatusMsg();
				taskMsg.sender		= moduleName;
				taskMsg.state		= StateIndicator.Error;
				taskMsg.msg			= "Failed to initialize Weebit data!";
				statusService.ProcessMessage(taskMsg);
			}
		}

		/// <summary>
		/// Returns null for a null or empty name and for a name with no row. Otherwise the first
		/// matching row is mapped, and the given name is copied in rather than read back.
		/// </summary>
		public WeebitData GetWeebit(string name)
		{
			WeebitData retWeebit	= null;

			if (!string.IsNullOrEmpty(name))
			{
				// Single quotes are doubled so the name stays one literal: a'b becomes the filter
				// name='a''b'.
				DataRow[] rows		= dtData.Select("name='" + name.Replace("'", "''") + "'");
				if (rows.Length > 0)
				{
					retWeebit				= new WeebitData();
					retWeebit.Name			= name;
					retWeebit.Description	= Convert.ToString(rows[0]["description"]);
					retWeebit.Length		= Convert.ToString(rows[0]["length"]);
					retWeebit.Width			= Convert.ToString(rows[0]["width"]);
					retWeebit.Height		= Convert.ToString(rows[0]["height"]);
					// Color is stored as the signed Int32 from ToArgb, so opaque red, 0xFFFF0000,
					// is kept as -65536.
					retWeebit.WeebitColor	= System.Drawing.Color.FromArgb(Convert.ToInt32(rows[0]["color"]));
					retWeebit.WeebitType	= (WeebitType)Convert.ToInt32(rows[0]["type"]);
				}
				else
				{
					retWeebit			= null;
				}
			}
			return retWeebit;
		}

		/// <summary>
		/// An empty table gives an empty array, not null.
		/// </summary>
		public WeebitData[] GetWeebits()
		{
			List<WeebitData> weebitList		= new List<WeebitData>();
			WeebitData newWeebit;

			foreach (DataRow row in dtData.Rows)
			{
				newWeebit					= new WeebitData();
				newWeebit.Name				= Convert.ToString(row["name"]);
				newWeebit.Description		= Convert.ToString(row["description"]);
				newWeebit.Length			= Convert.ToString(row["length"]);
				newWeebit.Width				= Convert.ToString(row["width"]);
				newWeebit.Height			= Convert.ToString(row["height"]);
				newWeebit.WeebitColor		= System.Drawing.Color.FromArgb(Convert.ToInt32(row["color"]));
				newWeebit.WeebitType		= (WeebitType) Convert.ToInt32(row["type"]);

				weebitList.Add(newWeebit);
			}

			return weebitList.ToArray();
		}

		public string[] GetWeebitNames()
		{
			List<string> weebitNames		= new List<string>();
			
			foreach (DataRow row in dtData.Rows)
			{
				weebitNames.Add(Convert.ToString(row["name"]));
			}

			return weebitNames.ToArray();
		}

		/// <summary>
		/// Returns false with no status message for a null weebit or for a name that matches no
		/// row. It never adds rows.
		/// </summary>
		public bool UpdateWeebit(WeebitData weebit)
		{
			bool updateSuccess	= false;
			
			if (weebit == null) return updateSuccess;

			try
			{
				// A null name is searched as the empty string.
				string rowSel			= "name='" + (weebit.Name ?? string.Empty).Replace("'", "''") + "'";
				DataRow[] rows			= dtData.Select(rowSel);

				if (rows.Length > 0)
				{
                    // Convert.ToSingle parses with the current culture and throws on empty or
                    // non-numeric text; the catch turns that into a status message and a false
                    // result before any field of the row changes.
                    float length			= Convert.ToSingle(weebit.Length);
                    float width				= Convert.ToSingle(weebit.Width);
                    float height			= Convert.ToSingle(weebit.Height);
					rows[0]["description"]	= weebit.Description;
                    rows[0]["length"]		= length;
                    rows[0]["width"]		= width;
                    rows[0]["height"]		= height;
					rows[0]["color"]		= weebit.WeebitColor.ToArgb();
					rows[0]["type"]			= (int)weebit.WeebitType;

                    // save the data file
                    string currPath			= System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    dtData.WriteXml(currPath + @"\WeebitData.xml", System.Data.XmlWriteMode.WriteSchema);

					// Success is set before publishing, so an exception from an event subscriber
					// is reported but the method still returns true.
					updateSuccess			= true;

					// publish the event
					this.eventAggregator.GetEvent<WeebitUpdatedEvent>().Publish(weebit);
				}
			}
			catch (Exception e)
			{
				StatusMsg taskMsg	= new StatusMsg();
				taskMsg.sender		= moduleName;
				taskMsg.state		= StateIndicator.Error;
				taskMsg.msg			= "Failed to update Weebit data file. Error:" + e.Message;
				statusService.ProcessMessage(taskMsg);
			}

			return updateSuccess;
		}

		public bool NewWeebit(WeebitData weebit)
		{
			bool addSuccess		= false;
		
			if (weebit == null) return addSuccess;
			
			DataRow newRow				= null;
			try
            {
                // The id is not set here. In a table built by CreateTableSchema it
                // auto-increments, giving the first three rows ids 1, 2 and 3.
                newRow					= dtData.NewRow();
                // In a table built by CreateTableSchema the name column is unique, so a duplicate
                // name makes Rows.Add throw and the add fails.
                newRow["name"]			= weebit.Name;
                newRow["description"]	= weebit.Description;
                // Convert.ToSingle returns 0 for a null string. An exception from it reaches the
                // catch before the row is added.
                newRow["length"]		= Convert.ToSingle(weebit.Length);
                newRow["width"]			= Convert.ToSingle(weebit.Width);
                newRow["height"]		= Convert.ToSingle(weebit.Height);
                newRow["color"]			= weebit.WeebitColor.ToArgb();
                newRow["type"]			= (int)weebit.WeebitType;

                // If the file write below fails, the catch takes the row out of the table again.
                dtData.Rows.Add(newRow);

                // save the data file
                string currPath			= System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                dtData.WriteXml(currPath + @"\WeebitData.xml", System.Data.XmlWriteMode.WriteSchema);

                addSuccess				= true;

				// publish the event
				this.eventAggregator.GetEvent<WeebitCreatedEvent>().Publish(weebit);
			}
			catch (Exception e)
			{
				// The row is removed only if it entered the table and the write then failed. A row
				// rejected by Rows.Add is still Detached, and a subscriber failure after success
				// leaves the stored row in place.
				if (!addSuccess && newRow != null && newRow.RowState == DataRowState.Added) dtData.Rows.Remove(newRow);

				StatusMsg taskMsg	= new StatusMsg();
				taskMsg.sender		= moduleName;
				taskMsg.state		= StateIndicator.Error;
				taskMsg.msg			= "Failed to update Weebit data file! Error:" + e.Message;
				statusService.ProcessMessage(taskMsg);
			}

			return addSuccess;
		}

		/// <summary>
		/// This method handles setting up and creating the data table on startup, should
		/// the data file not be found.
		/// </summary>
		private void CreateTableSchema()
		{
			// Columns are read elsewhere by name, so their order here does not affect the mapping.
			DataColumn workCol			= null;

			// create id column
			workCol						= new DataColumn();
			workCol.DataType			= System.Type.GetType("System.Int32");
			workCol.ColumnName			= "id";
			workCol.ReadOnly			= true;
			workCol.Unique				= true;
			workCol.AutoIncrement		= true;
			workCol.AutoIncrementSeed	= 1;
			workCol.AutoIncrementStep	= 1;
			dtData.Columns.Add(workCol);


			workCol						= new DataColumn();
			workCol.DataType			= System.Type.GetType("System.String");
			workCol.ColumnName			= "name";
			workCol.ReadOnly			= false;
			workCol.Unique				= true;
			dtData.Columns.Add(workCol);

			// create description column
			workCol						= new DataColumn();
			workCol.DataType			= System.Type.GetType("System.String");
			workCol.ColumnName			= "description";
			workCol.ReadOnly			= false;
			workCol.Unique				= false;
			dtData.Columns.Add(workCol);

			// create width column
			workCol						= new DataColumn();
			workCol.DataType			= System.Type.GetType("System.Single");
			workCol.ColumnName			= "width";
			workCol.ReadOnly			= false;
			workCol.Unique				= false;
			dtData.Columns.Add(workCol);

			// create length column
			workCol						= new DataColumn();
			workCol.DataType			= System.Type.GetType("System.Single");
			workCol.ColumnName			= "length";
			workCol.ReadOnly			= false;
			workCol.Unique				= false;
			dtData.Columns.Add(workCol);

			// create height column
			workCol						= new DataColumn();
			workCol.DataType			= System.Type.GetType("System.Single");
			workCol.ColumnName			= "height";
			workCol.ReadOnly			= false;
			workCol.Unique				= false;
			dtData.Columns.Add(workCol);

			// create color column
			workCol						= new DataColumn();
			workCol.DataType			= System.Type.GetType("System.Int32");
			workCol.ColumnName			= "color";
			workCol.ReadOnly			= false;
			workCol.Unique				= false;
			dtData.Columns.Add(workCol);

			// create type column
			workCol						= new DataColumn();
			workCol.DataType			= System.Type.GetType("System.Int32");
			workCol.ColumnName			= "type";
			workCol.ReadOnly			= false;
			workCol.Unique				= false;
			dtData.Columns.Add(workCol);

			
			// add a primary key
			DataColumn[] PrimaryKeys	= new DataColumn[1];
			// The key is id, while every single-row lookup in this service goes by name.
			PrimaryKeys[0]				= dtData.Columns["id"];
			dtData.PrimaryKey			= PrimaryKeys;
		}
	}
	
}
