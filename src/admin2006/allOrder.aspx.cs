/*
 * Shows the lines of one order, chosen by the ord_num query string, in two repeaters. Page_Load
 * reads the value on the first request only and calls Bind_rptList just when isIdNum.IsID accepts
 * it; otherwise both repeaters stay empty. Bind_rptList runs two parameterized queries on one
 * connection, filling Repeater1 with order_tab rows that have a non-empty veg_name sorted by
 * user_name, and Repeater2 with rows whose ord_state is above 0.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace solneren.admin2006
{
	/// <summary>
	/// allOrder 的摘要说明。
	/// </summary>
	public class allOrder : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Repeater Repeater2;
		protected System.Web.UI.WebControls.Repeater Repeater1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			   if (!IsPostBack)
			   {
					string ord_num=Request.QueryString["ord_num"];
				   if(ord_num!=null)
						 if(isIdNum.IsID(ord_num))
							 Bind_rptList(Convert.ToString(ord_num));
			   }
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Bind_rptList(string ord_num)
		{
			string  sql ;
			OleDbConnection myConn =db.CreateConnection();
			myConn.Open();
			// The single ? placeholder is filled from the parameter added below.
			sql="Select * From order_tab where veg_name<>'' and ord_num=? Order By user_name asc";
			OleDbDataAdapter da=new OleDbDataAdapter(sql,myConn);
			da.SelectCommand.Parameters.Add(new OleDbParameter("@ord_num", ord_num));
			DataSet objDataSet=new DataSet();
			da.Fill(objDataSet);
			Repeater1.DataSource=objDataSet.Tables[0].DefaultView;
			Repeater1.DataBind();

			// Uses the same open connection and ord_num value, but a separate adapter and DataSet
			// so Repeater1's data is left intact.
			sql="Select * From order_tab where ord_state>0  and ord_num=?";
			OleDbDataAdapter dm=new OleDbDataAdapter(sql,myConn);
			dm.SelectCommand.Parameters.Add(new OleDbParameter("@ord_num", ord_num));
            DataSet dmsss = new DataSet();
            dm.Fill(dmsss);
			Repeater2.DataSource=dmsss.Tables[0].DefaultView;
			Repeater2.DataBind();

			myConn.Close();

		}   
	}
}
