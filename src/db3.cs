/*
 * Reads and writes tables of an Access database through the Jet OLE DB provider, using the file
 * path named by the accessConn3 application setting. Each method builds its own connection string
 * from that path, opens a connection, loads the rows it needs into a DataSet and closes the
 * connection before returning; the path is the only state they share. Row edits go through
 * DataAdapter.Update with an OleDbCommandBuilder, which derives INSERT, UPDATE or DELETE
 * statements from the adapter's SELECT, so each SELECT includes the key column that the builder
 * and Rows.Find depend on.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web.UI;

namespace solneren
{
    /// <summary>
    /// db 的摘要说明。
    /// </summary>
    public class db3
    {
        /// <summary>
        /// Site-relative path of the database file; every method passes it to Server.MapPath, so
        /// they can only run inside an HTTP request where HttpContext.Current is set.
        /// </summary>
        public static string datapatch = System.Configuration.ConfigurationSettings.AppSettings["accessConn3"];

        public db3()
        {

        }
        /// <summary>
        /// Returns the connection unopened; the caller opens it and must close it.
        /// </summary>
        public static OleDbConnection CreateConnection()
        {
            OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + System.Web.HttpContext.Current.Server.MapPath(datapatch));
            return myConnection;

        }
        public DataSet GetDataSet(string Commandtext)//自己设定command
        {
            string myConnStr = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + System.Web.HttpContext.Current.Server.MapPath(datapatch);
            string myCmd = Commandtext;
            OleDbConnection myConnection = new OleDbConnection(myConnStr);
            myConnection.Open();
            OleDbDataAdapter myDataadapter = new OleDbDataAdapter(myCmd, myConnection);
            OleDbCommandBuilder mybuilder = new OleDbCommandBuilder(myDataadapter);
            DataSet myDataset = new DataSet();
            myDataadapter.Fill(myDataset);
            myConnection.Close();
            return myDataset;

        }
        #region 表级数据操作
        /// <summary>
        /// Returns only the first result table of the query; a query that matches no rows still
        /// yields an empty table with its columns.
        /// </summary>
        public DataTable GetDataTable(string Commandtext)//数据集表
        {
            string myConnStr = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + System.Web.HttpContext.Current.Server.MapPath(datapatch);
            string myCmd = Commandtext;
            OleDbConnection myConnection = new OleDbConnection(myConnStr);
            myConnection.Open();
            OleDbDataAdapter myDataadapter = new OleDbDataAdapter(myCmd, myConnection);
            OleDbCommandBuilder mybuilder = new OleDbCommandBuilder(myDataadapter);
            DataSet myDataset = new DataSet();
            myDataadapter.Fill(myDataset);
            DataTable dt = myDataset.Tables[0];
            myConnection.Close();
            return dt;

        }
        /// <summary>
        /// Loads the value column and the key column of every row, then picks one row in memory.
        /// Example: ("name", "t", "id", "5") runs select name,id from t and returns the name of the
        /// row whose key is 5, as a string.
        /// </summary>
        public static string GetDataColum(string strColumnName,string strTableName,string strColumnkey,string strColumnValue)//读取列中的值
        {
            string myConnStr = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + System.Web.HttpContext.Current.Server.MapPath(datapatch);
            string mycmd = "select " + strColumnName + "," + strColumnkey + " from " + strTableName;
            OleDbConnection myConnection = new OleDbConnection(myConnStr);
            myConnection.Open();
            OleDbDataAdapter myDataadapter = new OleDbDataAdapter(mycmd, myConnection);
            DataSet myDataset = new DataSet();
            // AddWithKey makes Fill copy the table's primary key into the DataTable; without it
            // Rows.Find has no key to search by and throws. The key value passed in must match an
            // existing row.
            myDataadapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            myDataadapter.Fill(myDataset);
            myConnection.Close();
            DataTable mydataTable = myDataset.Tables[0];
            DataRow mydataRow = mydataTable.Rows.Find(strColumnValue);
            string Coumnvalue = mydataRow[strColumnName].ToString();
            return Coumnvalue;

        }
        public static void UpdateColum(string strColumnName, string strValue, string strTableName, string strColumnKey, string strColumnValue)//更新值
        {
            string myConnStr = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + System.Web.HttpContext.Current.Server.MapPath(datapatch);
            string mycmd = "select " + strColumnKey + "," + strColumnName + " from " + strTableName;
            OleDbConnection myConnection = new OleDbConnection(myConnStr);
            myConnection.Open();
            OleDbDataAdapter myDataadapter = new OleDbDataAdapter(mycmd, myConnection);
            // The builder turns the SELECT into an UPDATE statement for Update to use; that needs
            // the primary key among the selected columns, which AddWithKey also loads for Find.
            OleDbCommandBuilder mybuilder = new OleDbCommandBuilder(myDataadapter);
            DataSet myDataset = new DataSet();
            myDataadapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            // Naming the table in Fill lets the next line and Update address it by strTableName.
            myDataadapter.Fill(myDataset, strTableName);
            DataRow mydataRow = myDataset.Tables[strTableName].Rows.Find(strColumnValue);
            mydataRow[strColumnName] = strValue;
            // Only the one changed row is written back; unchanged rows produce no statement.
            myDataadapter.Update(myDataset, strTableName);
            myConnection.Close();


        }
        /// <summary>
        /// Inserts one row in which columns[i] receives columnvalue[i] as a string, so columnvalue
        /// needs at least as many entries as columns. Returns true whenever no exception is raised.
        /// </summary>
        public static bool AddRow(string[] columns, string[] columnvalue,string strTableName, string strColumnKey)//添加数据行
        {
            string myConnStr = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + System.Web.HttpContext.Current.Server.MapPath(datapatch);
            string columns_list = "";
            foreach (string col in columns)
            {
                // Prepends each name with a trailing comma, so the list comes out reversed:
                // {"a","b"} gives "b,a,", and the next line ends it with the key, as select b,a,id
                // from t.
                columns_list = col+"," + columns_list;
            }
            string mycmd = "select " + columns_list + strColumnKey + " from " + strTableName;
            OleDbConnection myConnection = new OleDbConnection(myConnStr);
            myConnection.Open();
            OleDbDataAdapter myDataadapter = new OleDbDataAdapter(mycmd, myConnection);
            OleDbCommandBuilder mybuilder = new OleDbCommandBuilder(myDataadapter);
            DataSet myDataset = new DataSet();
            // Filling from this SELECT gives the DataTable the column schema that NewRow uses and
            // gives the builder the columns for its INSERT.
            myDataadapter.Fill(myDataset, strTableName);
            DataRow mydataRow = myDataset.Tables[strTableName].NewRow();
            for (int i = 0; i < columns.Length; i++)
            {
                string colnames = columns[i].ToString();
                mydataRow[colnames] = columnvalue[i].ToString();
            }
            myDataset.Tables[strTableName].Rows.Add(mydataRow);
            // Update sends an INSERT for the one row added in the Added state.
            myDataadapter.Update(myDataset, strTableName);
            myConnection.Close();
            return true;

        }
        /// <summary>
        /// Same insert as AddRow, but it selects every column of the table and stamps the row's
        /// ord_time with the current server time.
        /// </summary>
        public static bool AddRow2(string[] columns, string[] columnvalue, string strTableName, string strColumnKey)//添加数据行
        {
            string myConnStr = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + System.Web.HttpContext.Current.Server.MapPath(datapatch);
            string columns_list = "";
            foreach (string col in columns)
            {
                columns_list = col + "," + columns_list;
            }
            string mycmd = "select * from " + strTableName;
            OleDbConnection myConnection = new OleDbConnection(myConnStr);
            myConnection.Open();
            OleDbDataAdapter myDataadapter = new OleDbDataAdapter(mycmd, myConnection);
            OleDbCommandBuilder mybuilder = new OleDbCommandBuilder(myDataadapter);
            DataSet myDataset = new DataSet();
            myDataadapter.Fill(myDataset, strTableName);
            DataRow mydataRow = myDataset.Tables[strTableName].NewRow();
            // This is set before the loop, so a caller who also lists ord_time in columns
            // overrides this time.
            mydataRow["ord_time"] = System.DateTime.Now;
            for (int i = 0; i < columns.Length; i++)
            {
                string colnames = columns[i].ToString();
                mydataRow[colnames] = columnvalue[i].ToString();
            }
            myDataset.Tables[strTableName].Rows.Add(mydataRow);
            myDataadapter.Update(myDataset, strTableName);
            myConnection.Close();
            return true;

        }

        /// <summary>
        /// Changes the named columns of the one row whose primary key equals strColumnValue, using
        /// the same reversed column list as AddRow and a single UPDATE through the builder.
        /// </summary>
        public static bool updateRow(string[] columns, string[] columnvalue, string strTableName, string strColumnKey, string strColumnValue)//更新数据行
        {
            string myConnStr = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + System.Web.HttpContext.Current.Server.MapPath(datapatch);
            string columns_list = "";
            foreach (string col in columns)
            {
                columns_list = col + "," + columns_list;
            }
            string mycmd = "select " + columns_list + strColumnKey + " from " + strTableName;
            OleDbConnection myConnection = new OleDbConnection(myConnStr);
            myConnection.Open();
            OleDbDataAdapter myDataadapter = new OleDbDataAdapter(mycmd, myConnection);
            OleDbCommandBuilder mybuilder = new OleDbCommandBuilder(myDataadapter);
            DataSet myDataset = new DataSet();
            myDataadapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            myDataadapter.Fill(myDataset, strTableName);
            DataRow mydataRow = myDataset.Tables[strTableName].Rows.Find(strColumnValue);
            for (int i = 0; i < columns.Length; i++)
            {
                string colnames = columns[i].ToString();
                mydataRow[colnames] = columnvalue[i].ToString();
            }
            myDataadapter.Update(myDataset, strTableName);
            myConnection.Close();            
            return true;

        }
        /// <summary>
        /// Deletes the row whose primary key equals strColumnValue; selecting only the key column
        /// is enough for Find and for the builder's DELETE.
        /// </summary>
        public static void delectRow(string strTableName, string strColumnKey, string strColumnValue)//删除数据行
        {
            string myConnStr = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + System.Web.HttpContext.Current.Server.MapPath(datapatch);
            string mycmd = "select " + strColumnKey + " from " + strTableName;
            OleDbConnection myConnection = new OleDbConnection(myConnStr);
            myConnection.Open();
            OleDbDataAdapter myDataadapter = new OleDbDataAdapter(mycmd, myConnection);
            OleDbCommandBuilder mybuilder = new OleDbCommandBuilder(myDataadapter);
            DataSet myDataset = new DataSet();
            myDataadapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            myDataadapter.Fill(myDataset, strTableName);
            DataRow mydataRow = myDataset.Tables[strTableName].Rows.Find(strColumnValue);
            // Delete only marks the row; the DELETE statement runs at Update on the next line.
            mydataRow.Delete();
            myDataadapter.Update(myDataset, strTableName);
            myConnection.Close();
            
        }



        #endregion
    }
}
