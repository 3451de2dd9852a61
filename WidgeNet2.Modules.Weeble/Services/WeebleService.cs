/*
 * Keeps weeble designs and their parts in an in-memory DataSet of two related tables. The DataSet
 * is loaded from WeebleData.xml beside the executing assembly, or built empty when that file is
 * absent. Readers turn rows into WeebleData objects whose Recipe holds one WeebleItem per part
 * row, matched by weebleid. UpdateWeeble and NewWeeble change the tables and then rewrite the
 * whole file with its schema. Load and save errors are not thrown but sent to the status service
 * as Error messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using WidgeNet2.Infrastructure;

namespace WidgeNet2.Modules.Weeble.Services
{
    public class WeebleService : IWeebleService
    {
        /// <summary>
        /// Sender name stamped on every status message this class reports.
        /// </summary>
        private const string moduleName = "WeebleSvc";
        private readonly ISysStatusService statusService;
        /// <summary>
        /// Shared by every method; CreateTableSchema fills it with the Weebles and WeebleItems
        /// tables and the relation between them.
        /// </summary>
        private DataSet dsData = new DataSet("WeebleData");

        public WeebleService(ISysStatusService statusService)
        {
            this.statusService = statusService;
            try
            {
                string execFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The save methods write the file with XmlWriteMode.WriteSchema, so ReadXml gets
                // column types and keys from it along with the rows; the schema is built in code
                // only when no file exists.
                if (File.Exists(execFolder + @"\WeebleData.xml"))
                {
                    dsData.ReadXml(execFolder + @"\WeebleData.xml");
                }
                else
                {
                    CreateTableSchema();
                }
            }
            catch (Exception Ex)
            {
                // Load errors are reported rather than thrown, so the service is still
                // constructed.
                StatusMsg status = new StatusMsg();
                status.sender = moduleName;
                status.state = StateIndicator.Error;
                status.msg = "Failed to initialize Weeble data! Error:" + Ex.Message;
                statusService.ProcessMessage(status);
            }
        }

        /// <summary>
        /// Returns null for a null or empty name and for a name with no row; otherwise the weeble
        /// with its parts in the order Select returns them.
        /// </summary>
        public WeebleData GetWeeble(string name)
        {
            WeebleData weeble = null;
            if (!string.IsNullOrEmpty(name))
            {
                // Single quotes are doubled for the filter expression, so a name like O'Neil
                // becomes name='O''Neil' and is matched as one literal.
                DataRow[] rows = dsData.Tables["Weebles"].Select("name='" + name.Replace("'", "''") + "'");
                if (rows.Length > 0)
                {
                    weeble = new WeebleData();
                    weeble.Name = name;
                    // Convert.ToString turns a DBNull description into an empty string.
                    weeble.Description = Convert.ToString(rows[0]["description"]);
                    List<WeebleItem> recipe = new List<WeebleItem>();
                    // Parts are the WeebleItems rows whose weebleid equals this row's id; weeble
                    // id 3 gives the filter weebleid=3.
                    DataRow[] weebits = dsData.Tables["WeebleItems"].Select("weebleid=" + Convert.ToInt32(rows[0]["id"]).ToString());
                    foreach (DataRow weebit in weebits)
                    {
                        WeebleItem weebleItem = new WeebleItem();
                        weebleItem.ID = Convert.ToInt32(weebit["id"]);
                        weebleItem.WeebitName = Convert.ToString(weebit["weebitname"]);
                        weebleItem.CenterX = Convert.ToSingle(weebit["centerx"]);
                        weebleItem.CenterY = Convert.ToSingle(weebit["centery"]);
                        weebleItem.IsRotated = Convert.ToBoolean(weebit["isrotated"]);
                        recipe.Add(weebleItem);
                    }
                    weeble.Recipe = recipe.ToArray();
                }
            }
            return weeble;
        }

        /// <summary>
        /// Builds every weeble in table row order the same way as GetWeeble, but takes Name from
        /// the row; an empty table gives an empty array.
        /// </summary>
        public WeebleData[] GetWeebles()
        {
            List<WeebleData> listWeebles = new List<WeebleData>();
            foreach (DataRow row in dsData.Tables["Weebles"].Rows)
            {
                WeebleData weeble = new WeebleData();
                weeble.Name = Convert.ToString(row["name"]);
                weeble.Description = Convert.ToString(row["description"]);
                List<WeebleItem> recipe = new List<WeebleItem>();
                DataRow[] weebits = dsData.Tables["WeebleItems"].Select("weebleid=" + Convert.ToInt32(row["id"]).ToString());
                foreach (DataRow weebit in weebits)
                {
                    WeebleItem weebleItem = new WeebleItem();
                    weebleItem.ID = Convert.ToInt32(weebit["id"]);
                    weebleItem.WeebitName = Convert.ToString(weebit["weebitname"]);
                    weebleItem.CenterX = Convert.ToSingle(weebit["centerx"]);
                    weebleItem.CenterY = Convert.ToSingle(weebit["centery"]);
                    weebleItem.IsRotated = Convert.ToBoolean(weebit["isrotated"]);
                    recipe.Add(weebleItem);
                }
                weeble.Recipe = recipe.ToArray();
                listWeebles.Add(weeble);
            }

            return listWeebles.ToArray();
        }

        /// <summary>
        /// Names come in table row order.
        /// </summary>
        public string[] GetWeebleNames()
        {
            List<string> listNames = new List<string>();
            foreach (DataRow row in dsData.Tables["Weebles"].Rows)
            {
                listNames.Add(Convert.ToString(row["name"]));
            }

            return listNames.ToArray();
        }
        /// <summary>
        /// Returns true only after the file write succeeds, and false for null input, an unknown
        /// name or any exception.
        /// </summary>
        public bool UpdateWeeble(WeebleData weeble)
        {
            bool result = false;
            if (weeble == null)
                return result;
            try
            {
                // A null Name is searched as an empty name; quotes are doubled as in GetWeeble.
                string condition = "name='" + (weeble.Name ?? string.Empty).Replace("'", "''") + "'";
                DataRow[] rows = dsData.Tables["Weebles"].Select(condition);
                if (rows.Length > 0)
                {
                    rows[0]["description"] = weeble.Description;
                    // Parts are neither added nor removed here: each item must already have a
                    // WeebleItems row with its ID, and an ID with no row makes weebits[0] throw,
                    // which ends in the catch with a false result.
                    foreach (WeebleItem item in weeble.Recipe)
                    {
                        // The match is on the part's own id across the whole table, not limited to
                        // this weeble's weebleid.
                        DataRow[] weebits = dsData.Tables["WeebleItems"].Select("id=" + item.ID.ToString());
                        weebits[0]["isrotated"] = item.IsRotated;
                        weebits[0]["weebitname"] = item.WeebitName;
                        weebits[0]["centerx"] = item.CenterX;
                        weebits[0]["centery"] = item.CenterY;
                    }
                    string execFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    dsData.WriteXml(execFolder + @"\WeebleData.xml", XmlWriteMode.WriteSchema);
                    result = true;
                }
            }
            catch (Exception Ex)
            {
                StatusMsg status = new StatusMsg();
                status.sender = moduleName;
                status.state = StateIndicator.Error;
                status.msg = "Failed to update Weeble data file. Error:" + Ex.Message;
                statusService.ProcessMessage(status);
            }
            return result;
        }

        /// <summary>
        /// Returns false for null input or any exception, and true only after the file write.
        /// </summary>
        public bool NewWeeble(WeebleData weeble)
        {
            bool result = false;
            if (weeble == null)
                return result;
            DataRow newRow = null;
            try
            {
                // The id column auto-increments, so the new row's id comes from the table, not the
                // caller.
                newRow = dsData.Tables["Weebles"].NewRow();
                newRow["name"] = weeble.Name;
                newRow["description"] = weeble.Description;
                // A name already in the table breaks the unique constraint on name and throws
                // here, before any part is added; the failed row never reaches the table, so its
                // RowState is not Added and the catch leaves it alone.
                dsData.Tables["Weebles"].Rows.Add(newRow);
                foreach (WeebleItem item in weeble.Recipe)
                {
                    DataRow newItem = dsData.Tables["WeebleItems"].NewRow();
                    // Each part points at the parent's generated id; the part's own id comes from
                    // its table's auto-increment, so any ID on the incoming items is not used.
                    newItem["weebleid"] = newRow["id"];
                    newItem["weebitname"] = item.WeebitName;
                    newItem["isrotated"] = item.IsRotated;
                    newItem["centerx"] = item.CenterX;
                    newItem["centery"] = item.CenterY;
                    dsData.Tables["WeebleItems"].Rows.Add(newItem);
                }
                // Rows added before a failure here are taken out again in the catch; the relation
                // removes the parts with the design.
                string execFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                dsData.WriteXml(execFolder + @"\WeebleData.xml", XmlWriteMode.WriteSchema);
                result = true;
            }
            catch (Exception Ex)
            {
                if (newRow != null && newRow.RowState == DataRowState.Added)
                    dsData.Tables["Weebles"].Rows.Remove(newRow);
                StatusMsg status = new StatusMsg();
                status.sender = moduleName;
                status.state = StateIndicator.Error;
                status.msg = "Failed to update Weeble data file! Error:" + Ex.Message;
                statusService.ProcessMessage(status);
            }
            return result;
        }

        /// <summary>
        /// Both tables must exist before the relation can be built from their columns. The child
        /// column is asked for as WeebleID while it is named weebleid; DataColumnCollection still
        /// finds it because its name lookup falls back to a case-insensitive match.
        /// </summary>
        private void CreateTableSchema()
        {
            CreateWeeblesTable();
            CreateWeebleItemsTable();
            DataColumn parentCol = dsData.Tables["Weebles"].Columns["id"];
            DataColumn childCol = dsData.Tables["WeebleItems"].Columns["WeebleID"];
            // Adding the relation also adds constraints, so a part's weebleid has to name an
            // existing weeble id.
            DataRelation dr = new DataRelation("Weeble2Items", parentCol, childCol);
            dsData.Tables["WeebleItems"].ParentRelations.Add(dr);
        }

        private void CreateWeeblesTable()
        {
            DataTable tblWeebles = new DataTable("Weebles");
            DataColumn colData = null;

            colData = new DataColumn();
            colData.DataType = System.Type.GetType("System.Int32");
            colData.ColumnName = "id";
            // ReadOnly stops the id changing once the row is in the table; seed 1 and step 1 give
            // the first three weebles the ids 1, 2 and 3.
            colData.ReadOnly = true;
            colData.Unique = true;
            colData.AutoIncrement = true;
            colData.AutoIncrementSeed = 1;
            colData.AutoIncrementStep = 1;
            tblWeebles.Columns.Add(colData);

            colData = new DataColumn();
            colData.DataType = System.Type.GetType("System.String");
            colData.ColumnName = "name";
            colData.ReadOnly = false;
            // Unique makes a second row with the same name throw a ConstraintException, which is
            // how NewWeeble ends up rejecting a duplicate name.
            colData.Unique = true;
            tblWeebles.Columns.Add(colData);

            colData = new DataColumn();
            colData.DataType = System.Type.GetType("System.String");
            colData.ColumnName = "description";
            colData.ReadOnly = false;
            colData.Unique = false;
            tblWeebles.Columns.Add(colData);

            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            PrimaryKeyColumns[0] = tblWeebles.Columns["id"];
            tblWeebles.PrimaryKey = PrimaryKeyColumns;

            dsData.Tables.Add(tblWeebles);
        }

        /// <summary>
        /// One row per part, with an id sequence of its own separate from Weebles, a weebleid
        /// holding the parent's id, a weebit name, a centre as two Single values and a rotation
        /// flag.
        /// </summary>
        private void CreateWeebleItemsTable()
        {
            DataTable tblWeebleItems = new DataTable("WeebleItems");
            DataColumn colData = null;

            colData = new DataColumn();
            colData.DataType = System.Type.GetType("System.Int32");
            colData.ColumnName = "id";
            colData.ReadOnly = true;
            colData.Unique = true;
            colData.AutoIncrement = true;
            colData.AutoIncrementSeed = 1;
            colData.AutoIncrementStep = 1;
            tblWeebleItems.Columns.Add(colData);

            colData = new DataColumn();
            colData.DataType = System.Type.GetType("System.Int32");
            colData.ColumnName = "weebleid";
            colData.ReadOnly = false;
            // Not unique, since one weeble has many parts.
            colData.Unique = false;
            tblWeebleItems.Columns.Add(colData);

            colData = new DataColumn();
            colData.DataType = System.Type.GetType("System.String");
            colData.ColumnName = "weebitname";
            colData.ReadOnly = false;
            colData.Unique = false;
            tblWeebleItems.Columns.Add(colData);

            colData = new DataColumn();
            colData.DataType = System.Type.GetType("System.Single");
            colData.ColumnName = "centerx";
            colData.ReadOnly = false;
            colData.Unique = false;
            tblWeebleItems.Columns.Add(colData);

            colData = new DataColumn();
            colData.DataType = System.Type.GetType("System.Single");
            colData.ColumnName = "centery";
            colData.ReadOnly = false;
            colData.Unique = false;
            tblWeebleItems.Columns.Add(colData);

            colData = new DataColumn();
            colData.DataType = System.Type.GetType("System.Boolean");
            colData.ColumnName = "isrotated";
            colData.ReadOnly = false;
            colData.Unique = false;
            tblWeebleItems.Columns.Add(colData);

            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            PrimaryKeyColumns[0] = tblWeebleItems.Columns["id"];
            tblWeebleItems.PrimaryKey = PrimaryKeyColumns;

            dsData.Tables.Add(tblWeebleItems);
        }
    }
}
