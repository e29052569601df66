/*
 * Wraps Jet OLE DB access to an Access database whose virtual path comes from the accessConn2 app
 * setting and is mapped to a physical file on every call. Most helpers open their own connection,
 * fill a DataSet through an OleDbDataAdapter, and close the connection. The write helpers attach
 * an OleDbCommandBuilder so that the adapter's Update can turn added, changed or deleted rows into
 * SQL. The helpers that read, change or delete one row find it by primary key, which the adapter
 * loads through MissingSchemaAction.AddWithKey.
 */
using System;
using System.Web;
using System.Data;
using System.Data.OleDb;

namespace solneren
{
	/// <summary>
	/// 的摘要说明。
	/// </summary>
	public class db2
	{
		/// <summary>
		/// Holds a virtual path. MapPath goes through HttpContext.Current, so the helpers work only
		/// while a request is being served.
		/// </summary>
		static public string datapatch = System.Configuration.ConfigurationSettings.AppSettings["accessConn2"];
		public db2()
		{
		}
		/// <summary>
		/// Returns an unopened connection; the caller must Open and Close it, as com.Page_Load
		/// does.
		/// </summary>
		static public OleDbConnection CreateConnection()
		{
			return new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+HttpContext.Current.Server.MapPath(datapatch));  //获取服务器MapPath 返回WEB服务器的物理地址
		}

		//返回数据集（大型)
		public DataSet GetDataSet(string Commandtext)
		{
			string conn="Provider=Microsoft.Jet.OLEDB.4.0; Data Source="+HttpContext.Current.Server.MapPath(datapatch);
			string strSQL=Commandtext;
			OleDbConnection cn=new OleDbConnection(conn);
			cn.Open();
			OleDbDataAdapter ad=new OleDbDataAdapter(strSQL,cn);
			OleDbCommandBuilder cmb=new OleDbCommandBuilder(ad);
			DataSet ds=new DataSet();
			ad.Fill(ds);

			cn.Close();
			return ds;
		}
		//返回数据表(大型)
		public DataTable GetDataTable(string Commandtext)
		{
			string conn="Provider=Microsoft.Jet.OLEDB.4.0; Data Source="+HttpContext.Current.Server.MapPath(datapatch);
			string strSQL=Commandtext;
			OleDbConnection cn=new OleDbConnection(conn);
			cn.Open();
			OleDbDataAdapter ad=new OleDbDataAdapter( strSQL,cn);
			OleDbCommandBuilder cmb=new OleDbCommandBuilder(ad);
			DataSet ds=new DataSet();
			ad.Fill(ds);
			// Only the first result table is returned. It stays usable after the connection closes
			// because a filled DataTable is disconnected.
			DataTable dt =ds.Tables[0];
			cn.Close();		
			return dt;
		}


		//取出数据库内某列的值(单表查询)
		static public string GetDataColum(string strColumnName,string strTableName,string strColumnkey,string strColumnValue)
		{
			string conn="Provider=Microsoft.Jet.OLEDB.4.0; Data Source="+HttpContext.Current.Server.MapPath(datapatch);	 
			string strSQL="select "+strColumnName+","+strColumnkey+" from "+strTableName;
			OleDbConnection cn=new OleDbConnection(conn);
			cn.Open();		
			OleDbDataAdapter ad=new OleDbDataAdapter(strSQL,cn);
			DataSet ds=new DataSet();
			// AddWithKey loads the primary key into the DataTable so that Rows.Find below can
			// search by key. Without a key, Find throws. Both selected columns of every row are
			// loaded and searched in memory.
			ad.MissingSchemaAction=MissingSchemaAction.AddWithKey;
			ad.Fill(ds);
			cn.Close();
				
			DataTable dt =ds.Tables[0];
			// Find returns null when no row has that key value, and the indexer on the next line
			// then throws.
			DataRow dr=dt.Rows.Find(strColumnValue);
			string returnValue=dr[strColumnName].ToString();
			return returnValue;
		}



		//数据库操作（更改数据，需要在主键传递）	
		static public void UpdateColum(string strColumnName,string strValue,string strTableName,string strColumnKey,string strColumnValue)
		{
			string conn="Provider=Microsoft.Jet.OLEDB.4.0; Data Source="+HttpContext.Current.Server.MapPath(datapatch);			
			string strSQL="select "+strColumnKey+","+strColumnName+" from "+strTableName;
			OleDbConnection cn=new OleDbConnection(conn);
			cn.Open();		
			OleDbDataAdapter ad=new OleDbDataAdapter(strSQL,cn);
			OleDbCommandBuilder cmb=new OleDbCommandBuilder(ad);
			DataSet ds=new DataSet();
			ad.MissingSchemaAction=MissingSchemaAction.AddWithKey;
			// Filling under strTableName lets the following lines fetch the table by that same
			// name.
			ad.Fill(ds,strTableName);

			DataRow dr=ds.Tables[strTableName].Rows.Find(strColumnValue);
			// The assignment changes only the cached row. ad.Update then sends the UPDATE
			// generated by the command builder, which relies on the key column being in the
			// select.
			dr[strColumnName]=strValue;
			ad.Update(ds,strTableName);	
			cn.Close();
		}

		//数据库操作（增加一条）
		static public bool AddRow(string[] columns,string []columnvalue,string strTableName,string strColumnKey)
		{
			string conn="Provider=Microsoft.Jet.OLEDB.4.0; Data Source="+HttpContext.Current.Server.MapPath(datapatch);	

			//确定字符		 
			string str ="";
			// Each column is put in front of the text so far, with a trailing comma. For example,
			// columns {a, b} with key id give "select b,a,id from T".
			foreach(string s1 in columns)
			{str=s1+","+str;}		 
			string strSQL="select "+str+strColumnKey+" from "+strTableName;
				 
			OleDbConnection cn=new OleDbConnection(conn);
			cn.Open();		
			OleDbDataAdapter ad=new OleDbDataAdapter(strSQL,cn);
			OleDbCommandBuilder cmb=new OleDbCommandBuilder(ad);
			DataSet ds=new DataSet();
			ad.Fill(ds,strTableName);
			DataRow dr=ds.Tables[strTableName].NewRow();
			//获取每一行的内容 
			for(int i=0;i<columns.Length;i++)
			{
				string s=columns[i].ToString();	  
				// Values are matched to columns by index, so columnvalue must be at least as long
				// as columns.
				dr[s]=columnvalue[i].ToString();
			}
			ds.Tables[strTableName].Rows.Add(dr);
			ad.Update(ds,strTableName);	
			cn.Close();
			// Returns true whenever it finishes; failures surface as exceptions, not as false.
			return true;
		}
		//数据库操作,只增(带日期ord_time)
		static public bool AddRow2(string[] columns,string []columnvalue,string strTableName,string strColumnKey)
		{
            string conn = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + HttpContext.Current.Server.MapPath(datapatch);

			//确定字符		 
			string str ="";
			foreach(string s1 in columns)
			{str=s1+","+str;}		 
			// Selecting every column ensures that ord_time exists in the loaded table before it is
			// set below. A value given for ord_time in columns would overwrite that timestamp in
			// the loop.
			string strSQL="select * from "+strTableName;
				 
			OleDbConnection cn=new OleDbConnection(conn);
			cn.Open();		
			OleDbDataAdapter ad=new OleDbDataAdapter(strSQL,cn);
			OleDbCommandBuilder cmb=new OleDbCommandBuilder(ad);
			DataSet ds=new DataSet();
			ad.Fill(ds,strTableName);
			DataRow dr=ds.Tables[strTableName].NewRow();
			dr["ord_time"]=System.DateTime.Now;
			//获取每一行的内容 
			for(int i=0;i<columns.Length;i++)
			{
				string s=columns[i].ToString();	  
				dr[s]=columnvalue[i].ToString();
			}
			ds.Tables[strTableName].Rows.Add(dr);
			ad.Update(ds,strTableName);	
			cn.Close();
			return true;
		}

		//数据库操作（修改一条）
		static public bool updateRow(string[] columns,string[]columnvalue,string strTableName,string strColumnKey,string strColumnValue)
		{
			string conn="Provider=Microsoft.Jet.OLEDB.4.0; Data Source="+HttpContext.Current.Server.MapPath(datapatch);	
               
			//确定字符		 
			string str ="";
			foreach(string s1 in columns)
			{str=s1+","+str;}		 
			string strSQL="select "+str+strColumnKey+" from "+strTableName;
				 
			OleDbConnection cn=new OleDbConnection(conn);
			cn.Open();		
			OleDbDataAdapter ad=new OleDbDataAdapter(strSQL,cn);
			OleDbCommandBuilder cmb=new OleDbCommandBuilder(ad);
      DataSet ds=new DataSet();
      ad.MissingSchemaAction=MissingSchemaAction.AddWithKey;
      ad.Fill(ds,strTableName);
			// The row is found by key and each listed column is overwritten. Update then writes
			// the changes for this row only.
			DataRow dr=ds.Tables[strTableName].Rows.Find(strColumnValue);
			//获取每一行的内容 
			for(int i=0;i<columns.Length;i++)
			{
				string s=columns[i].ToString();	  
				dr[s]=columnvalue[i].ToString();
			}
			ad.Update(ds,strTableName);	
			cn.Close();
			return true;
		}

		//数据库操作（删除一条）
		static public void delectRow(string strTableName,string strColumnKey,string strColumnValue)
		{
			string conn="Provider=Microsoft.Jet.OLEDB.4.0; Data Source="+HttpContext.Current.Server.MapPath(datapatch);			
 						 
			string strSQL="select "+strColumnKey+" from "+strTableName;
			OleDbConnection cn=new OleDbConnection(conn);
			cn.Open();		
			OleDbDataAdapter ad=new OleDbDataAdapter(strSQL,cn);
			OleDbCommandBuilder cmb=new OleDbCommandBuilder(ad);
			DataSet ds=new DataSet();
			ad.MissingSchemaAction=MissingSchemaAction.AddWithKey;
			ad.Fill(ds,strTableName);
			// Delete marks the row as deleted rather than removing it, so that Update can issue
			// the DELETE built by the command builder.
			DataRow dr=ds.Tables[strTableName].Rows.Find(strColumnValue);
			//删除当前记录
			dr.Delete();
			//更新数据集
			ad.Update(ds,strTableName);	
				
			cn.Close();
		}			
	}
}
