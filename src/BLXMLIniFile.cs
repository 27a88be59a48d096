/*
 * Keeps named sections of string key/value settings in a DataSet that is loaded from an XML file
 * when the object is built and rewritten in full after every save. Each section is a DataTable
 * with a unique Key column and a Value column, created on the first save into that section. The
 * bool and int overloads of GetSetting and SaveSetting convert to and from text and pass through
 * the string overloads, so every lookup and write follows the same path.
 */
using System;
using System.Data;
using System.IO;


    class BLXMLIniFile
    {

        /// <summary>
        /// The file path is fixed here and reused by every later save. If no file exists yet, the
        /// DataSet starts empty and the file is first created by a SaveSetting call.
        /// </summary>
        public BLXMLIniFile(string FilePath, string AppName)
        {
            xmlFilename = GetXMLIniFileName(FilePath,AppName);
            IniFileDataSet = new DataSet("BLXMLIniFile");
            if (File.Exists(xmlFilename)) IniFileDataSet.ReadXml(xmlFilename);
        }
        private string GetXMLIniFileName(string FilePath, string AppName)
        {
            // Joins the parts with a backslash and appends the extension, so FilePath "cfg" and
            // AppName "App" give "cfg\App.xml".
            return (FilePath + "\\" + AppName + XML);
        }
    
        private DataTable CreateSectionDataTable(string SectionName)
        {
            DataTable SectionDataTable = new DataTable(SectionName);
            // Declare DataColumn and DataRow variables.
            DataColumn column;
            // Create new DataColumn, set DataType, ColumnName and add to DataTable.
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Key";
            column.ReadOnly = false;
            // Unique makes the table reject a second row with the same Key, which is why
            // SaveSetting overwrites a matching row instead of adding one.
            column.Unique = true;
            SectionDataTable.Columns.Add(column);
            // Create second column.
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Value";
            column.ReadOnly = false;
            SectionDataTable.Columns.Add(column);
            return (SectionDataTable);
        }

        private void AddRow (ref DataTable SectionDataTable, string KeyName, string Value)
        {
            DataRow row;
            row = SectionDataTable.NewRow();
            row[0] = KeyName;
            row[1] = Value;
            SectionDataTable.Rows.Add(row);
        }



        public bool GetSetting(string SectionName, string KeyName, bool DefaultKeyValue)
        {
            // The default is passed down as text, so a missing key returns that text, which parses
            // back to the default. Boolean.Parse ignores case, so the "True" written by
            // SaveSetting reads back as true.
            string BoolStr = GetSetting(SectionName, KeyName, DefaultKeyValue.ToString().ToLower());
            if (BoolStr == null) return (DefaultKeyValue);	// cannot find
            return (Boolean.Parse(BoolStr));
        }

        public int GetSetting(string SectionName, string KeyName, int DefaultKeyValue)
        {
            string IntStr = GetSetting(SectionName, KeyName, DefaultKeyValue.ToString().ToLower());
            if (IntStr == null) return (DefaultKeyValue);	// cannot find
            // A stored value that is not an integer makes Int32.Parse throw out of this method.
            return (Int32.Parse(IntStr));
        }
        public string GetSetting(string SectionName, string KeyName, string DefaultKeyValue)
        {
            if (IniFileDataSet == null) return (DefaultKeyValue);
            DataTable SectionDataTable;
            // Tables are found by section name, and a section that was never saved has no table
            // and yields the default. Within a table, keys are compared with ==, so case must
            // match exactly.
            SectionDataTable = IniFileDataSet.Tables[SectionName];
            if (SectionDataTable == null) return (DefaultKeyValue);
            // look for key
            foreach (DataRow ARow in SectionDataTable.Rows)
                if (((string)ARow["Key"]) == KeyName) return ((String)ARow["Value"]);
            return (DefaultKeyValue);	// cannot find
        }
        public void SaveSetting(string SectionName, string KeyName, bool NewValue)
        {
            SaveSetting(SectionName, KeyName, NewValue.ToString());
        }
        public void SaveSetting(string SectionName, string KeyName, int NewValue)
        {
            SaveSetting(SectionName, KeyName, NewValue.ToString());
        }
        public void SaveSetting(string SectionName, string KeyName, string NewValue)
        {
            DataTable SectionDataTable;
            SectionDataTable = IniFileDataSet.Tables[SectionName];
            if (SectionDataTable == null)
            {
                SectionDataTable = CreateSectionDataTable(SectionName);
                IniFileDataSet.Tables.Add(SectionDataTable);
                AddRow(ref SectionDataTable, KeyName, NewValue);
            }
            else
            {
                bool GotKey = false;
                foreach (DataRow ARow in SectionDataTable.Rows)
                    if (((string)ARow["Key"]) == KeyName)
                    {
                        ARow["Value"] = NewValue;
                        GotKey = true;
                        break;
                    }
                if (!GotKey) AddRow(ref SectionDataTable, KeyName, NewValue);
            }
            // Every save rewrites the whole file, including all other sections, so a change
            // persists at once without any separate flush call.
            IniFileDataSet.WriteXml(xmlFilename);
        }



        private DataSet IniFileDataSet;
        private string xmlFilename = String.Empty;
        private const string XML = ".xml";
    }
