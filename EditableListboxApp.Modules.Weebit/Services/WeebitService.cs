/*
 * Keeps weebit records in an in-memory DataTable that is loaded from WeebitData.xml beside the
 * executing assembly, or given a fresh schema when no file exists. Reads build new WeebitData
 * objects from rows, matching by name. Updates and inserts change the table and then rewrite the
 * whole file with its schema, so the next load restores the column types. Sizes are text in
 * WeebitData but floats in the table, colors are ARGB integers and types are enum integers.
 * Failures are caught and written to the debug output, and the writers also report them through
 * their bool result.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;
using WidgeNet2.Infrastructure;

namespace EditableListboxApp.Modules.Weebit.Services
{
    public class WeebitService : IWeebitService
    {
        const string moduleName = "WeebitSvc";

        //data table to hold the weebit data
        private DataTable dtData = new DataTable("WeebitData");

        #region constructors

        //here we load the table or create its schema
        public WeebitService()
        {
            // Construction never fails from this block; a failure only writes a debug line.
            try
            {
                //the data file lives beside the assembly
                string strPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                // When the file exists, its contents, including the schema written by the save
                // methods, define the columns; CreateTableSchema runs only when the file is
                // missing.
                if (File.Exists(strPath + "\\" + "WeebitData.xml"))
                {
                    dtData.ReadXml(strPath + "\\" + "WeebitData.xml");
                }
                else
                {
                    CreateTableSchema();
                }
            }
            catch
            {
                Debug.WriteLine("Failed to initialize Weebit data!");
            }
        }
        #endregion constructors

        #region public members

        public WeebitData GetWeebit(string name)
        {
            WeebitData wd = null;

            if (!string.IsNullOrEmpty(name))
            {
                // Single quotes are doubled for the DataTable filter syntax, so a name like O'Neil
                // becomes the filter name='O''Neil'.
                DataRow[] rows = dtData.Select("name='" + name.Replace("'", "''") + "'");

                // Only the first matching row is used; no match, or a null or empty name, gives
                // null.
                if (rows.Length > 0)
                {
                    wd = new WeebitData();

                    wd.Name = name;
                    wd.Description = Convert.ToString(rows[0]["description"]);
                    wd.Length = Convert.ToString(rows[0]["length"]);
                    wd.Width = Convert.ToString(rows[0]["width"]);
                    wd.Height = Convert.ToString(rows[0]["height"]);
                    // The stored integer is the ARGB value from ToArgb, so opaque red, stored as
                    // -65536, comes back as the same color.
                    wd.WeebitColor = Color.FromArgb(Convert.ToInt32(rows[0]["color"]));
                    wd.WeebitType = (WeebitType)Convert.ToInt32(rows[0]["type"]);
                }
            }

            return wd;
        }

        public WeebitData[] GetWeebits()
        {
            //return all weebit items as a list
            List<WeebitData> ret = new List<WeebitData>();

            WeebitData wd;
            // Rows come out in table order, and each yields a fresh WeebitData, so callers never
            // hold references into the table.
            foreach (DataRow dr in dtData.Rows)
            {
                wd = new WeebitData();
                wd.Name = Convert.ToString(dr["name"]);
                wd.Description = Convert.ToString(dr["description"]);
                // A float such as 2.5 written by the save methods comes back as the text "2.5",
                // formatted in the current culture.
                wd.Length = Convert.ToString(dr["length"]);
                wd.Width = Convert.ToString(dr["width"]);
                wd.Height = Convert.ToString(dr["height"]);
                wd.WeebitColor = Color.FromArgb(Convert.ToInt32(dr["color"]));
                wd.WeebitType = (WeebitType)Convert.ToInt32(dr["type"]);
                ret.Add(wd);
            }

            return ret.ToArray();
        }

        public string[] GetWeebitNames()
        {
            List<string> ret = new List<string>();

            // Names come out in the same row order that GetWeebits uses.
            foreach (DataRow dr in dtData.Rows)
            {
                ret.Add(Convert.ToString(dr["name"]));
            }

            return ret.ToArray();
        }

        public bool UpdateWeebit(WeebitData weebit)
        {
            bool ret = false;

            if (weebit == null)
                return ret;

            //update a weebit given its name
            try
            {
                // A null name is matched as an empty string, so it finds only a row whose name is
                // empty.
                string strSel = "name='" + (weebit.Name ?? string.Empty).Replace("'", "''") + "'";
                DataRow[] rows = dtData.Select(strSel);

                // With no matching row, the table and the file stay untouched and the method
                // returns false.
                if (rows.Length > 0)
                {
                    // Convert.ToSingle throws on non-numeric text, which is caught below and makes
                    // the method return false before any field of the row changes.
                    float length = Convert.ToSingle(weebit.Length);
                    float width = Convert.ToSingle(weebit.Width);
                    float height = Convert.ToSingle(weebit.Height);
                    rows[0]["description"] = weebit.Description;
                    rows[0]["length"] = length;
                    rows[0]["width"] = width;
                    rows[0]["height"] = height;
                    rows[0]["color"] = weebit.WeebitColor.ToArgb();
                    rows[0]["type"] = (int)weebit.WeebitType;

                    // The whole table is rewritten with its schema on each successful change, so
                    // the constructor can reload it with the same column types.
                    string strPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    dtData.WriteXml(strPath + "\\" + "WeebitData.xml",
                                    System.Data.XmlWriteMode.WriteSchema);

                    ret = true;
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine("Failed to update Weebit data file. Error:" + e.Message);
            }

            return ret;
        }

        public bool NewWeebit(WeebitData weebit)
        {
            bool ret = false;

            if (weebit == null)
                return ret;

            //add a new weebit
            DataRow dr = null;
            try
            {
                // NewRow only creates a detached row; it joins the table in Rows.Add, where the
                // auto-increment id is assigned and the name constraint is checked.
                dr = dtData.NewRow();
                // A duplicate name makes Rows.Add throw, while a null Length, Width or Height
                // converts to 0 rather than throwing.
                dr["name"] = weebit.Name;
                dr["description"] = weebit.Description;
                dr["length"] = Convert.ToSingle(weebit.Length);
                dr["width"] = Convert.ToSingle(weebit.Width);
                dr["height"] = Convert.ToSingle(weebit.Height);
                dr["color"] = weebit.WeebitColor.ToArgb();
                dr["type"] = (int)weebit.WeebitType;
                dtData.Rows.Add(dr);

                string strPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                dtData.WriteXml(strPath + "\\" + "WeebitData.xml",
                                System.Data.XmlWriteMode.WriteSchema);

                ret = true;
            }
            catch (Exception e)
            {
                //a row the file did not take leaves the table again
                if (dr != null && dr.RowState == DataRowState.Added)
                    dtData.Rows.Remove(dr);
                Debug.WriteLine("Failed to update Weebit data file! Error:" + e.Message);
            }

            return ret;

        }

        #endregion public members

        #region private members

        private void CreateTableSchema()
        {
            DataColumn dc = null;
            dc = new DataColumn();
            // The id column is a read-only auto-increment key: the first row added gets 1, the
            // next 2, and so on.
            dc.DataType = System.Type.GetType("System.Int32");
            dc.ColumnName = "id";
            dc.ReadOnly = true;
            dc.Unique = true;
            dc.AutoIncrement = true;
            dc.AutoIncrementSeed = 1;
            dc.AutoIncrementStep = 1;
            dtData.Columns.Add(dc);

            //table columns for weebit data
            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.ColumnName = "name";
            dc.ReadOnly = false;
            // The name column is unique because every lookup and update finds a weebit by its
            // name.
            dc.Unique = true;
            dtData.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.ColumnName = "description";
            dc.ReadOnly = false;
            dc.Unique = false;
            dtData.Columns.Add(dc);

            dc = new DataColumn();
            // Width, length and height are floats, so text that fails Convert.ToSingle never
            // reaches the table.
            dc.DataType = System.Type.GetType("System.Single");
            dc.ColumnName = "width";
            dc.ReadOnly = false;
            dc.Unique = false;
            dtData.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.Single");
            dc.ColumnName = "length";
            dc.ReadOnly = false;
            dc.Unique = false;
            dtData.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.Single");
            dc.ColumnName = "height";
            dc.ReadOnly = false;
            dc.Unique = false;
            dtData.Columns.Add(dc);

            dc = new DataColumn();
            // The color column holds the ARGB integer from Color.ToArgb, and the type column holds
            // the integer value of WeebitType.
            dc.DataType = System.Type.GetType("System.Int32");
            dc.ColumnName = "color";
            dc.ReadOnly = false;
            dc.Unique = false;
            dtData.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.Int32");
            dc.ColumnName = "type";
            dc.ReadOnly = false;
            dc.Unique = false;
            dtData.Columns.Add(dc);

            //set key to id
            DataColumn[] key = new DataColumn[1];
            key[0] = dtData.Columns["id"];
            // The id column is the primary key; name uniqueness is kept by that column's own
            // constraint.
            dtData.PrimaryKey = key;
        }

        #endregion private members
    }
}
