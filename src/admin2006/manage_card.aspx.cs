/*
 * Lists cards_tab rows in DataGrid1, newest id first, filtered by use state through DropDownList1
 * and by store through DropDownList2. Page_Load runs the host, login, lei and limit checks, fills
 * the store list on first load and binds all cards. Both dropdown handlers rebuild the WHERE
 * clause from the pair of selections and save it in ViewState["sql_strall"]; paging and delete
 * reuse it to rebind the same filtered list. bound_data binds the selected store name wherever the
 * clause holds a ?.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace solneren.admin2006
{
	/// <summary>
	/// manage_card 的摘要说明。
	/// </summary>
	public class manage_card : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DropDownList2;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		/// <summary>
		/// Starts empty on every request; the handlers reset it from ViewState["sql_state"], which
		/// first load saves as the empty string.
		/// </summary>
		private string sql_str="";


		private void Page_Load(object sender, System.EventArgs e)
		{
			string local=System.Web.HttpContext.Current.Request.Url.Host.ToString();
			if(check_lei.check_web(local)==false)
			{
				Response.Write("<script language='javascript'>alert('此域名“"+local+"”不是合法域名！不能使用。请与我们联系QQ：100001')</script>");
				Response.End();
			}

			
			if(Request.Cookies["admin_user"]==null||Request.Cookies["admin_user"].Value=="no")
			{
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			if(Request.Cookies["admin_lei"]==null||Request.Cookies["admin_lei"].Value=="no")
			{
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			string lei=Request.Cookies["admin_lei"].Value;
			// admin_lei must be "0"; any other value means the user may only manage orders, so the
			// page goes back in history.
			if(lei!="0")
			{
				Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，只能管理订单！');history.back();</script>");
				Response.End();
			}
			
			
			string manage="no";//管理权限
			if(manage!="no")
			{
				if(Request.Cookies["admin_manage"]==null||Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string rong_manage=Request.Cookies["admin_manage"].Value;
				if(rong_manage.IndexOf(manage,0)<0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");	
					Response.End();
				}
			}
			
			string limit="待分配";//限制级别
			if(limit!="no")
			{
				if(Request.Cookies["admin_limit"]==null||Request.Cookies["admin_limit"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string admin_limit=Request.Cookies["admin_limit"].Value;
				if(admin_limit==limit)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");	
					Response.End();
				}
			}
			

			//限制 信息
			if(check_lei.v_test()==false)
			{
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
			    Response.End();
			}
			if(!IsPostBack)
			{

				//绑定列表
				OleDbConnection objConn = db.CreateConnection();
				objConn.Open();

				// Up to check_lei.store_num stores are listed after a leading "所有分店" entry, which
				// means no store filter.
				string strSql="select top "+check_lei.store_num.ToString()+" * from store_tab ";

				OleDbDataAdapter objCmd = new OleDbDataAdapter(strSql,objConn);
				DataSet objDs = new DataSet();
				objCmd.Fill(objDs,"rong");
				DataTable objDt=objDs.Tables["rong"];
                
				ArrayList alTitle = new ArrayList();
				alTitle.Add("所有分店");
				for(int i=0; i<objDt.Rows.Count; ++i)
					alTitle.Add(objDt.Rows[i].ItemArray[1]);

				DropDownList2.DataSource=alTitle;
				DropDownList2.DataBind();

				objConn.Close();



				// The first load shows all cards, and both ViewState keys start as the empty
				// clause.
				bound_data(sql_str);
				ViewState["sql_strall"]=sql_str;
				ViewState["sql_state"]=sql_str;

			}
		}

		/// <summary>
		/// Appends temp_fun1 to a select over cards_tab. A clause containing ? gets DropDownList2's
		/// selected text as use_store, so that dropdown must hold a real store whenever the clause
		/// has a marker.
		/// </summary>
		private void bound_data(string temp_fun1)
		{
			OleDbConnection objConn = db.CreateConnection();
			objConn.Open();

			string strSql="Select * From cards_tab "+temp_fun1;

			//绑定数据到DataGrid1
			OleDbDataAdapter objCmd1 = new OleDbDataAdapter(strSql,objConn);
			if(temp_fun1!=null && temp_fun1.IndexOf("?")>=0)
				objCmd1.SelectCommand.Parameters.Add(new OleDbParameter("@use_store",DropDownList2.SelectedItem.Text));
			DataSet objDs = new DataSet();
			objCmd1.Fill(objDs);
			DataTable objDt=objDs.Tables[0];
			// Sorting the DefaultView orders rows by id descending before DataGrid1 splits them
			// into pages.
			objDt.DefaultView.Sort=" id desc";
			DataGrid1.DataSource = objDt.DefaultView;
			DataGrid1.DataBind();

			objConn.Close();
		}

		#region Web Form Designer generated code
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
			this.DropDownList1.SelectedIndexChanged += new System.EventHandler(this.DropDownList1_SelectedIndexChanged);
			this.DropDownList2.SelectedIndexChanged += new System.EventHandler(this.DropDownList2_SelectedIndexChanged);
			this.DataGrid1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemCreated);
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Deletes the row whose key DataGrid1 holds for the clicked item, then rebinds with the
		/// last saved clause so the current filter stays.
		/// </summary>
		private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string strSql = "delete from cards_tab  where id=?";
			
			OleDbConnection objConn = db.CreateConnection();
			objConn.Open();
			
			OleDbCommand objCmd = new OleDbCommand(strSql,objConn);
			// ItemIndex counts rows within the displayed page, and DataKeys holds the keys of
			// those same rows.
			objCmd.Parameters.Add(new OleDbParameter("@id",DataGrid1.DataKeys[e.Item.ItemIndex]));
			objCmd.ExecuteNonQuery();
			DataGrid1.EditItemIndex = -1;
		
			objConn.Close();
			
			bound_data((string)ViewState["sql_strall"]);
		}

		/// <summary>
		/// For each data or edit row, the first control in the last cell is cast to LinkButton, so
		/// the delete column must stay last. Clicking it asks for confirmation in the browser
		/// before posting back.
		/// </summary>
		private void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//给LinkButton添加确认删除标记
			if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.SelectedItem || e.Item.ItemType == ListItemType.EditItem)
			{
				TableCell tc = e.Item.Cells[e.Item.Cells.Count-1];
				LinkButton linkBtn = (LinkButton)tc.Controls[0];
				linkBtn.Attributes.Add("onclick","return confirm('您真的要删除此用户吗？');");
				linkBtn.Text = "删除";
			}
		}

		private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Resets to the empty base clause so that filters are not appended to the previous
			// clause.
			sql_str=(string)ViewState["sql_state"];

			// Going back to page 0 keeps the grid from asking for a page beyond the new, possibly
			// shorter, result.
			DataGrid1.CurrentPageIndex=0;
			// Each of the three use states combines with "所有分店" (no store filter) or with one
			// store (? bound to use_store). For example, "已使用" with one store gives where
			// use_user<>'未使用' and use_store=?.
			if(DropDownList1.SelectedItem.Text=="未使用")
			{
			   if(DropDownList2.SelectedItem.Text=="所有分店")
			   {
				   sql_str+=" where use_user='未使用' ";
					ViewState["sql_strall"]=sql_str;
					bound_data(sql_str);
			   }
				else
			   {
                   sql_str+=" where use_user='未使用' and use_store=?";
					ViewState["sql_strall"]=sql_str;
					bound_data(sql_str);
			   }
			}




			if(DropDownList1.SelectedItem.Text=="已使用")
			{
				if(DropDownList2.SelectedItem.Text=="所有分店")
				{
				sql_str+=" where use_user<>'未使用' ";
				ViewState["sql_strall"]=sql_str;
				bound_data(sql_str);
				}
				else
				{
				sql_str+=" where use_user<>'未使用' and use_store=?";
				ViewState["sql_strall"]=sql_str;
				bound_data(sql_str);
				}
			}

			if(DropDownList1.SelectedItem.Text=="所有卡")
			{
				if(DropDownList2.SelectedItem.Text=="所有分店")
				{
					sql_str+=" ";
					ViewState["sql_strall"]=sql_str;
					bound_data(sql_str);
				}
				else
				{
					sql_str+=" where use_store=?";
					ViewState["sql_strall"]=sql_str;
					bound_data(sql_str);
				}
			}

		}

		/// <summary>
		/// Mirrors the use-state handler from the store side and produces the same six clauses.
		/// </summary>
		private void DropDownList2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		    sql_str=(string)ViewState["sql_state"];

			DataGrid1.CurrentPageIndex=0;

			if(DropDownList2.SelectedItem.Text=="所有分店")
			{

				if(DropDownList1.SelectedItem.Text=="所有卡")
				{
					sql_str+=" ";
					ViewState["sql_strall"]=sql_str;
					bound_data(sql_str);

				}

				if(DropDownList1.SelectedItem.Text=="已使用")
				{
					sql_str+=" where use_user<>'未使用' ";
					ViewState["sql_strall"]=sql_str;
					bound_data(sql_str);

				}

				if(DropDownList1.SelectedItem.Text=="未使用")
				{
					sql_str+=" where use_user='未使用' ";
					ViewState["sql_strall"]=sql_str;
					bound_data(sql_str);
				}

			}
			else
			{
				if(DropDownList1.SelectedItem.Text=="所有卡")
				{
					sql_str+=" where use_store=?";
					ViewState["sql_strall"]=sql_str;
					bound_data(sql_str);
				}
		
				if(DropDownList1.SelectedItem.Text=="已使用")
				{
					sql_str+=" where use_user<>'未使用' and use_store=?";
					ViewState["sql_strall"]=sql_str;
					bound_data(sql_str);
				}
		
				if(DropDownList1.SelectedItem.Text=="未使用")
				{
					sql_str+=" where use_user='未使用' and use_store=?";
					ViewState["sql_strall"]=sql_str;
					bound_data(sql_str);
				}
			}
		}

		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid1 keeps no data between requests, so the saved clause is rebound after the
			// page index changes.
			DataGrid1.CurrentPageIndex = e.NewPageIndex;
			bound_data((string)ViewState["sql_strall"]);
		}
	}
}
