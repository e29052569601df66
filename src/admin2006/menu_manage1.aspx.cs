/*
 * Shows every veg_tab row in a DataGrid with in-place sorting, paging, editing and deleting, for
 * administrators whose role cookie is "0". Each handler opens a new connection, reloads the whole
 * table, sorts its DefaultView by the expression kept in ViewState["sort"], and rebinds, so the
 * chosen order survives postbacks. Page_Load seeds that key with veg_name, and SortCommand
 * replaces it. The edit, update, cancel and delete handlers reuse it, and paging goes through the
 * cancel handler.
 */
using System;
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
	/// menu_manage1 的摘要说明。
	/// </summary>
	public class menu_manage1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// With no admin_user cookie, or the value "no", the cookie is set to "no" and the
			// browser is sent to login.aspx.
			if(Request.Cookies["admin_user"]==null || Request.Cookies["admin_user"].Value=="no"){	
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			if(Request.Cookies["admin_lei"]==null || Request.Cookies["admin_lei"].Value=="no"){
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			else
			{
				string admin_lei=Request.Cookies["admin_lei"].Value;
				// Any admin_lei value other than "0" is refused and sent back.
				if(admin_lei != "0")
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，只能管理订单！');history.back();</script>");
					Response.End();
				}
			}
			// The first bind sorts by veg_name and records that key, because later handlers read
			// ViewState["sort"] to sort the same way.
			if(!IsPostBack)
			{
				string sq="select * from veg_tab";
				OleDbConnection myConnection=db.CreateConnection();
				myConnection.Open();
				OleDbDataAdapter myCommand1=new OleDbDataAdapter(sq,myConnection);
				DataSet ds=new DataSet();
				myCommand1.Fill(ds);
				ds.Tables[0].DefaultView.Sort="veg_name";
				ViewState["sort"]="veg_name";
				DataGrid1.DataSource=ds.Tables [0].DefaultView;
				DataGrid1.DataBind();
				myConnection.Close();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_CancelCommand);
			this.DataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_EditCommand);
			this.DataGrid1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DataGrid1_SortCommand);
			this.DataGrid1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_UpdateCommand);
			this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.DataGrid1.SelectedIndexChanged += new System.EventHandler(this.DataGrid1_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
		public void DataGrid1_SortCommand(object source,System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			string sq="select * from veg_tab";
			OleDbConnection myConnection=db.CreateConnection();
			myConnection.Open();
			OleDbDataAdapter myCommand1=new OleDbDataAdapter(sq,myConnection);
			DataSet ds=new DataSet();
			myCommand1.Fill(ds);
			// The clicked column's sort expression becomes the stored order. The current page and
			// the row being edited are left unchanged.
			ds.Tables[0].DefaultView.Sort=e.SortExpression.ToString();
			ViewState["sort"]=e.SortExpression.ToString();
			DataGrid1.DataSource=ds.Tables [0].DefaultView;
			DataGrid1.DataBind();
			myConnection.Close();
		}
		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{		
			// Sets the new page index, then rebinds through the cancel handler with null event
			// args, which that handler never reads. This also takes any row out of edit mode.
			DataGrid1.CurrentPageIndex = e.NewPageIndex;
			DataGrid1_CancelCommand(source,null);
		}

		private void DataGrid1_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Marks the clicked row as editable. The rebind that follows is what renders its edit
			// controls.
			DataGrid1.EditItemIndex = e.Item.ItemIndex;
			string sq="select * from veg_tab";
			OleDbConnection myConnection=db.CreateConnection();
			myConnection.Open();
			OleDbDataAdapter myCommand1=new OleDbDataAdapter(sq,myConnection);
			DataSet ds=new DataSet();
			myCommand1.Fill(ds);
			ds.Tables[0].DefaultView.Sort=(string)ViewState["sort"];
			DataGrid1.DataSource=ds.Tables [0].DefaultView;
			DataGrid1.DataBind();
			myConnection.Close();
		}
		private void DataGrid1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string t;
			t="";
			t+="veg_name=?";
			t+=",veg_price=?";
			string sq="update veg_tab set "+t+" where id=?";
			OleDbConnection myConnection=db.CreateConnection();
			myConnection.Open();
			OleDbCommand Cmd=new OleDbCommand(sq,myConnection);
			// Cell 0 holds the name, cell 1 the price and cell 2 the id. OleDb binds ? markers by
			// position, so the parameters must be added in the same order as they appear in the
			// SQL.
			Cmd.Parameters.AddWithValue("@veg_name",((System.Web.UI.WebControls.TextBox) e.Item.Cells[0].Controls[0] ).Text);
			Cmd.Parameters.AddWithValue("@veg_price",((System.Web.UI.WebControls.TextBox) e.Item.Cells[1].Controls[0] ).Text);
			Cmd.Parameters.AddWithValue("@id",((System.Web.UI.WebControls.TextBox) e.Item.Cells[2].Controls[0] ).Text);
			try
			{
				Cmd.ExecuteNonQuery();
				// Edit mode ends only when the update succeeds. On failure an alert is written and
				// the row stays editable for correction.
				DataGrid1.EditItemIndex = -1;
			}
			catch
			{
				Response.Write("<script language='javascript'>alert('未能更新字段，请确保填写的字段')</script>");
			}
			// The reload reuses the still-open connection, so the grid shows the row as stored
			// after the attempt.
			string sq1="select * from veg_tab";
			OleDbDataAdapter myCommand1=new  OleDbDataAdapter(sq1,myConnection);
			DataSet ds=new DataSet();
			myCommand1.Fill(ds);
			ds.Tables[0].DefaultView.Sort=(string)ViewState["sort"];
			DataGrid1.DataSource=ds.Tables [0].DefaultView;
			DataGrid1.DataBind();
			myConnection.Close();
		}
		private void DataGrid1_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGrid1.EditItemIndex = -1; 
			//设置绑定
			OleDbConnection myConnection=db.CreateConnection();
			myConnection.Open();
			string sq="select * from veg_tab";
			OleDbDataAdapter myCommand1=new OleDbDataAdapter(sq,myConnection);
			DataSet ds=new DataSet();
			myCommand1.Fill(ds);
			ds.Tables[0].DefaultView.Sort=(string)ViewState["sort"];
			DataGrid1.DataSource=ds.Tables [0].DefaultView;
			DataGrid1.DataBind();
			myConnection.Close();
		}
		private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The key comes from DataKeys at the clicked item's index, which holds the key values
			// of the rows bound on this page.
			string t="delete from veg_tab  where id="+DataGrid1.DataKeys[e.Item.ItemIndex];
			OleDbConnection myConnection=db.CreateConnection();
			myConnection.Open();
			OleDbCommand Cmd  = new OleDbCommand(t,myConnection); 
			try
			{
				Cmd.ExecuteNonQuery();
				DataGrid1.EditItemIndex = -1;
			}
			catch
			{
				// On failure the delete SQL text is written to the response and the grid is
				// rebound unchanged.
				Response.Write(t);
			}
			string sq1="select * from veg_tab";
			OleDbDataAdapter myCommand1=new OleDbDataAdapter(sq1,myConnection);
			DataSet ds=new DataSet();
			myCommand1.Fill(ds);
			ds.Tables[0].DefaultView.Sort=(string)ViewState["sort"];
			DataGrid1.DataSource=ds.Tables [0].DefaultView;
			DataGrid1.DataBind();
			myConnection.Close();

		}

	
	}
}
