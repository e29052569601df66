/*
 * Administrative ASP.NET page that lists rows of store_tab in a DataGrid and lets a logged-in user
 * with the needed permission code rename or delete a store. Page_Load runs the host, login-cookie,
 * permission and check_lei.v_test gates; each failing gate writes an alert script and ends the
 * response. If all gates pass, it binds the grid on the first request only. The edit, cancel,
 * update and delete postbacks each open their own connection, change data, then re-query and
 * rebind the grid themselves. Renaming or deleting a store also rewrites the old store name
 * wherever other tables hold it by value, including the pipe-separated lists in veg_tab.
 */
namespace solneren.admin2006
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	
	/// <summary>
	/// store_edit 的摘要说明。
	/// </summary>
	public class store_edit : System.Web.UI.Page
	{
		/// <summary>
		/// Grid whose DataKeys hold each row's id; every command handler reads the clicked row's
		/// key from here and rebinds the grid when it is done.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
	

		/// <summary>
		/// Runs on every request, including grid postbacks, so these gates also guard the command
		/// handlers; Response.End stops the request, so later steps run only when every gate
		/// passes.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			string checkweb=System.Web.HttpContext.Current.Request.Url.Host.ToString();
			// check_web decides from the request host alone; on failure the page only emits an
			// alert script and stops.
			if(check_lei.check_web(checkweb)!=true)
			{
				Response.Write("<script language='javascript'>alert('此域名“"+checkweb+"”不是合法域名！不能使用。请与我们联系QQ：100001')</script>");
				Response.End();
			}
			// A missing cookie and the value "no" both count as logged out; the cookie is set to
			// "no" and the browser is sent to login.aspx.
			if(Request.Cookies["admin_user"]==null || Request.Cookies["admin_user"].Value=="no")
			{
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			//======================权限表01==============
			string Position="05";
			if(Position!="no")
			{
				if(Request.Cookies["admin_manage"]==null || Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string Manage=Request.Cookies["admin_manage"].Value;
				// IndexOf is a substring test, so the check passes whenever "05" appears anywhere
				// in the cookie value, e.g. "0105" as well as "05".
				if(Manage.IndexOf(Position,0)< 0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();
				}
			}
			//====================================================
			//==========================总部或分店判断======================
			string TakeStore="no";
			if(TakeStore!="no")
			{
				if(Request.Cookies["admin_limit"]==null || Request.Cookies["admin_limit"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string Limit=Request.Cookies["admin_limit"].Value;
				if(Limit==TakeStore)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					Response.End();
				}
		
			}
			//====================================================
			if(check_lei.v_test()!=true)
			{
				// Reached whenever check_lei.v_test returns false; the browser is sent to
				// allorders.aspx instead of seeing the grid.
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
				Response.End();
			}


			// The grid is filled only on the first request; on postbacks the command handlers must
			// rebind it themselves.
			if(this.IsPostBack!=true)
			{
				// store_num caps how many store rows are shown; every handler rebuilds this same
				// query before rebinding.
				string str_select="select top "+check_lei.store_num.ToString()+" * from store_tab " ;
				OleDbConnection MyConnection=db.CreateConnection();
				MyConnection.Open();
				OleDbDataAdapter Cmd=new OleDbDataAdapter(str_select,MyConnection);
				DataSet Ds=new DataSet();
				Cmd.Fill(Ds);	
				DataGrid1.DataSource=Ds.Tables[0].DefaultView;
				DataGrid1.DataBind();	
				MyConnection.Close();
			}	
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that all handlers, Page_Load
		/// included, are attached before the Load event fires.
		/// </summary>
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
			this.DataGrid1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemCreated);
			this.DataGrid1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_CancelCommand);
			this.DataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_EditCommand);
			this.DataGrid1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_UpdateCommand);
			this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.DataGrid1.SelectedIndexChanged += new System.EventHandler(this.DataGrid1_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Marks the clicked row for editing and rebinds so it renders with text boxes; without the
		/// rebind the grid would not change, because it is not bound on postback.
		/// </summary>
		private void DataGrid1_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGrid1.EditItemIndex = e.Item.ItemIndex;
			string str_select="select top "+check_lei.store_num.ToString()+" * from store_tab " ;

			OleDbConnection MyConnection=db.CreateConnection();
			
			MyConnection.Open();
		

		
			OleDbDataAdapter Cmd=new OleDbDataAdapter(str_select,MyConnection);
			DataSet Ds=new DataSet();
			Cmd.Fill(Ds);		
	
			DataGrid1.DataSource=Ds.Tables[0].DefaultView;
			DataGrid1.DataBind();			
				
			MyConnection.Close();
			
		}

		private void DataGrid1_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// -1 leaves edit mode, and the rebind redraws every row read-only.
			DataGrid1.EditItemIndex = -1;
			OleDbConnection MyConnection=db.CreateConnection();
			
			MyConnection.Open();
			string str_select="select top "+check_lei.store_num.ToString()+" * from store_tab " ;


		
			OleDbDataAdapter Cmd=new OleDbDataAdapter(str_select,MyConnection);
			DataSet Ds=new DataSet();
			Cmd.Fill(Ds);		
		
			DataGrid1.DataSource=Ds.Tables[0].DefaultView;
			DataGrid1.DataBind();

			MyConnection.Close();
		}

		private void DataGrid1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string str_limit="";
			string str_del="";

			// In edit mode cell 1 holds a TextBox for qr_name; its text is the new store name.
			string stra=((TextBox)e.Item.Cells[1].Controls[0]).Text;

			OleDbConnection MyConnection=db.CreateConnection();
			MyConnection.Open();

			// The old name is read before the update so that its occurrences in other tables can
			// still be found afterwards.
			OleDbCommand Cmd=new OleDbCommand("Select qr_name From store_tab where id="+DataGrid1.DataKeys[e.Item.ItemIndex].ToString(),MyConnection);
			string del_str=Convert.ToString(Cmd.ExecuteScalar());

	

			str_limit=str_limit+"qr_name=?";

		    string updstr="update store_tab set "+str_limit+" where id="+DataGrid1.DataKeys[e.Item.ItemIndex].ToString();
		    OleDbCommand upd_Cmd=new OleDbCommand(updstr,MyConnection);
			// OleDb binds ? placeholders by position, not by name, so parameter names here are
			// only labels and the order of Add calls is what counts.
			upd_Cmd.Parameters.Add(new OleDbParameter("@qr_name",stra));
			upd_Cmd.ExecuteNonQuery();

			DataGrid1.EditItemIndex = -1;

			// Other tables are rewritten only when the name actually changed; each update below
			// adds the new name first and the old name second to match the SET ? and WHERE ?
			// positions.
			if(stra!=del_str)
			{
				//add_tab
				str_del="update add_tab set i_class=? where i_class=?";
				OleDbCommand Cmd_2=new OleDbCommand(str_del,MyConnection);
				Cmd_2.Parameters.Add(new OleDbParameter("@new_name",stra));
				Cmd_2.Parameters.Add(new OleDbParameter("@old_name",del_str));
				Cmd_2.ExecuteNonQuery();
				//admin_tab
				str_del="update admin_tab set admin_limit=? where admin_limit=?";
				OleDbCommand Cmd_3=new OleDbCommand(str_del,MyConnection);
				Cmd_3.Parameters.Add(new OleDbParameter("@new_name",stra));
				Cmd_3.Parameters.Add(new OleDbParameter("@old_name",del_str));
				Cmd_3.ExecuteNonQuery();
				//cards_tab
				str_del="update cards_tab set use_store=? where use_store=?";
				OleDbCommand Cmd_4=new OleDbCommand(str_del,MyConnection);
				Cmd_4.Parameters.Add(new OleDbParameter("@new_name",stra));
				Cmd_4.Parameters.Add(new OleDbParameter("@old_name",del_str));
				Cmd_4.ExecuteNonQuery();
				//order_tab
				str_del="update order_tab set shop_id=? where shop_id=?";
				OleDbCommand Cmd_5=new OleDbCommand(str_del,MyConnection);
				Cmd_5.Parameters.Add(new OleDbParameter("@new_name",stra));
				Cmd_5.Parameters.Add(new OleDbParameter("@old_name",del_str));
				Cmd_5.ExecuteNonQuery();
				//sender_tab
				str_del="update sender_tab set store_name=? where store_name=?";
				OleDbCommand Cmd_6=new OleDbCommand(str_del,MyConnection);
				Cmd_6.Parameters.Add(new OleDbParameter("@new_name",stra));
				Cmd_6.Parameters.Add(new OleDbParameter("@old_name",del_str));
				Cmd_6.ExecuteNonQuery();
				//statistics_tab
				str_del="update statistics_tab set store_name=? where store_name=?";
				OleDbCommand Cmd_7=new OleDbCommand(str_del,MyConnection);
				Cmd_7.Parameters.Add(new OleDbParameter("@new_name",stra));
				Cmd_7.Parameters.Add(new OleDbParameter("@old_name",del_str));
				Cmd_7.ExecuteNonQuery();
				//users_tab
				str_del="update users_tab set store_name=? where store_name=?";
				OleDbCommand Cmd_8=new OleDbCommand(str_del,MyConnection);
				Cmd_8.Parameters.Add(new OleDbParameter("@new_name",stra));
				Cmd_8.Parameters.Add(new OleDbParameter("@old_name",del_str));
				Cmd_8.ExecuteNonQuery();
				//veg_tab: store_names 是“店名|”相连的列表，前面补上“|”后只换整个店名
				string str_veg="select * from veg_tab where store_names like ?";
				OleDbDataAdapter Cmd_veg=new OleDbDataAdapter(str_veg,MyConnection);
				Cmd_veg.SelectCommand.Parameters.Add(new OleDbParameter("@store_names","%"+del_str+"%"));
				DataSet Ds_veg=new DataSet();
				OleDbCommandBuilder Mycd=new OleDbCommandBuilder(Cmd_veg);
				Cmd_veg.Fill(Ds_veg,"rong");		
				for(int i=0;i<Ds_veg.Tables["rong"].Rows.Count;i++)
				{
					// Example: store_names "A|AB|", old "A", new "C": prefixing gives "|A|AB|",
					// replacing "|A|" gives "|C|AB|", and Substring(1) yields "C|AB|", leaving
					// "AB" untouched. The LIKE match is wider than this, so rows that contain the
					// name only inside another name come back unchanged.
					Ds_veg.Tables["rong"].Rows[i]["store_names"]=("|"+Ds_veg.Tables["rong"].Rows[i]["store_names"].ToString()).Replace("|"+del_str+"|","|"+stra+"|").Substring(1);
				}
				// The command builder created above generates the UPDATE from the select, and
				// Update writes back the modified rows.
				Cmd_veg.Update(Ds_veg,"rong");		
			}

			//------这部分是重新显示数据源-------
			string str_select="select top "+check_lei.store_num.ToString()+" * from store_tab " ;
			
		


		
			// Re-queries on the still-open connection after all the renames have run.
			OleDbDataAdapter Cmd_1=new OleDbDataAdapter(str_select,MyConnection);
			DataSet Ds=new DataSet();
			Cmd_1.Fill(Ds);		
	
			DataGrid1.DataSource=Ds.Tables[0].DefaultView;
			DataGrid1.DataBind();


			//--------------------------------
			MyConnection.Close();
		}

		/// <summary>
		/// Deletes the clicked store, clears its name from add_tab, recomputes the city-level
		/// summary rows, removes the store from veg_tab lists, then rebinds.
		/// </summary>
		private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//------------------
			string str_del="delete from store_tab  where id="+DataGrid1.DataKeys[e.Item.ItemIndex];
			OleDbConnection MyConnection=db.CreateConnection();
			MyConnection.Open();

			// The name must be read before the DELETE, since the row is gone afterwards.
			OleDbCommand Cmd=new OleDbCommand("Select qr_name From store_tab where id="+DataGrid1.DataKeys[e.Item.ItemIndex].ToString(),MyConnection);
			string del_str=Convert.ToString(Cmd.ExecuteScalar());

			string del_other="";


			OleDbCommand Cmd_1=new OleDbCommand(str_del,MyConnection);
			Cmd_1.ExecuteNonQuery();
			DataGrid1.EditItemIndex =-1;

			//------判断删除当前店铺后，该区域是否有分店------------
			string temp_str="select add_city from add_tab group by add_city,i_class having i_class=?";
			OleDbDataAdapter temp_cmd=new OleDbDataAdapter(temp_str,MyConnection);
			temp_cmd.SelectCommand.Parameters.Add(new OleDbParameter("@i_class",del_str));
			DataSet temp_ds=new DataSet();
			temp_cmd.Fill(temp_ds,"add_city");
			//--------------------------------------------
			//-----修改add_tab表中区域的分店状态------------
			temp_str="update add_tab set i_class=? where i_class=?";
			OleDbCommand temp_cmdl=new OleDbCommand(temp_str,MyConnection);
			// del_other is empty, so this store's add_tab rows end up with an empty i_class.
			temp_cmdl.Parameters.Add(new OleDbParameter("@new_class",del_other));
			temp_cmdl.Parameters.Add(new OleDbParameter("@old_class",del_str));
			temp_cmdl.ExecuteNonQuery();

			if(temp_ds.Tables["add_city"].Rows.Count>0)
			{
				for(int i=0;i<temp_ds.Tables["add_city"].Rows.Count;i++)
				{
					//判断是不是该区域同级别的，不是：有分店！ 是：暂无分店！
					temp_str="select * from add_tab where i_class<>'' and add_city<>add_road and add_city=?";
					OleDbCommand temp_cmdlk=new OleDbCommand(temp_str,MyConnection);
					temp_cmdlk.Parameters.Add(new OleDbParameter("@add_city",temp_ds.Tables["add_city"].Rows[i]["add_city"].ToString()));
					OleDbDataReader temp_dr=temp_cmdlk.ExecuteReader();
					// The reader is closed in both branches before the next command runs on the
					// same connection.
					if(temp_dr.Read()==true)
					{	
						temp_dr.Close();
						temp_str="update add_tab set i_class='已有分店' where add_city=add_road and  add_city=?";
						OleDbCommand temp_cmdli=new OleDbCommand(temp_str,MyConnection);
						temp_cmdli.Parameters.Add(new OleDbParameter("@add_city",temp_ds.Tables["add_city"].Rows[i]["add_city"].ToString()));
						temp_cmdli.ExecuteNonQuery();
					}
					else
					{
						temp_dr.Close();
						temp_str="update add_tab set i_class='暂无分店' where add_city=add_road and  add_city=?";
						OleDbCommand temp_cmdli=new OleDbCommand(temp_str,MyConnection);
						temp_cmdli.Parameters.Add(new OleDbParameter("@add_city",temp_ds.Tables["add_city"].Rows[i]["add_city"].ToString()));
						temp_cmdli.ExecuteNonQuery();
					}
				}
			}
			//------------------------------------

			//=====修改 veg_tab 里的 store_name ==========
			 del_str=del_str+"|";
			// del_str now ends with "|", so both the search and the replacement target a whole
			// list entry.
			string str_veg="select * from veg_tab where store_names like ?";
			OleDbDataAdapter Cmd_veg=new OleDbDataAdapter(str_veg,MyConnection);
			Cmd_veg.SelectCommand.Parameters.Add(new OleDbParameter("@store_names","%"+del_str+"%"));


			OleDbCommandBuilder Mycd=new OleDbCommandBuilder(Cmd_veg);
			// These rows go into the same DataSet as the city list, under the table name "rong".
			Cmd_veg.Fill(temp_ds,"rong");		
			for(int i=0;i<temp_ds.Tables["rong"].Rows.Count;i++)
			{
				// Example: "A|B|" with del_str "A|" becomes "|A|B|"; replacing "|A|" with "|"
				// gives "|B|", and Substring(1) gives "B|".
				temp_ds.Tables["rong"].Rows[i]["store_names"]=("|"+temp_ds.Tables["rong"].Rows[i]["store_names"].ToString()).Replace("|"+del_str,"|"+del_other).Substring(1);
			}
			Cmd_veg.Update(temp_ds,"rong");		

		
			//------------------
			string str_select="select top "+check_lei.store_num.ToString()+" * from store_tab " ;


		
			OleDbDataAdapter Cmd_2=new OleDbDataAdapter(str_select,MyConnection);
			DataSet Ds=new DataSet();
			Cmd_2.Fill(Ds);	
	
			DataGrid1.DataSource=Ds.Tables[0].DefaultView;
			DataGrid1.DataBind();			
			MyConnection.Close();
			
		}

		/// <summary>
		/// Runs for each row as it is created, postbacks included, so the confirm handler is
		/// attached every time.
		/// </summary>
		private void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if ((e.Item.ItemType == ListItemType.AlternatingItem) 
				|| (e.Item.ItemType == ListItemType.Item) 
				|| (e.Item.ItemType == ListItemType.EditItem)
				|| (e.Item.ItemType == ListItemType.SelectedItem))
			{
				// Assumes the last column holds the delete LinkButton as its first control; the
				// cast throws if it does not.
				TableCell cell = e.Item.Cells[e.Item.Cells.Count-1];
				// Returning false from confirm cancels the click, so no delete postback is sent.
				LinkButton pB = (LinkButton) cell.Controls[0];   
				//确保只是在删除按钮上添加
				pB.Attributes.Add("onclick","return confirm('您真的要删除该分店吗？');");
				pB.Text="删除";
			}

		}
	
	}
}
