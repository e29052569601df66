/*
 * Lets a user whose admin_lei cookie is "0" choose which dishes of a category in veg_tab a store
 * offers, keeping the choice in each dish's store_names field as a list of names each followed by
 * "|". Page_Load repeats the login and role checks; a "总店长" user picks the store from
 * DropDownList2, filled from store_tab, and everyone else edits their own admin_limit store.
 * bound_fun turns the category label from DropDownList1 into a veg_lei value and binds repeater1.
 * Button1_Click reruns that query in the same order, pairs each repeater checkbox with the row at
 * the same index, adds or removes the store name and writes the changes back.
 */
namespace solneren.admin2006
{
	using System;
	using System.Web.UI.WebControls;
	using System.Data.OleDb;
	using System.Data;
	using System.Collections;

	public class store_menu : System.Web.UI.Page
	{
		/// <summary>
		/// Store name whose menu is edited; set from the admin_limit cookie, then replaced by
		/// DropDownList2's selection for "总店长" in Button1_Click and check_fun.
		/// </summary>
		string limit_name;
		protected System.Web.UI.WebControls.Repeater repeater1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.CheckBox chkAll;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.DropDownList DropDownList2;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
            // 域名校验
            string temp_fun_url = System.Web.HttpContext.Current.Request.Url.Host.ToString();
            if (!check_lei.check_web(temp_fun_url))
            {
                Response.Write("<script language='javascript'>alert('此域名“" + temp_fun_url + "”不是合法域名！不能使用。请与我们联系QQ：10000')</script>");
                Response.End();
            }

			//验证权限
			if(Request.Cookies["admin_user"]==null||Request.Cookies["admin_user"].Value=="no")
			{
				Response.Cookies["admin_user"].Value="no";
				Response.Write ("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			if(Request.Cookies["admin_lei"]==null || Request.Cookies["admin_lei"].Value=="no")
			{
				Response.Write ("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
		
			string temp_lei=Request.Cookies["admin_lei"].Value;
			// Only admin_lei "0" may edit store menus; other values are sent back to the previous
			// page.
			if(temp_lei!="0")
			{  
				Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，只能管理订单！');history.back();</script>");
				Response.End();   
			}
      
			string temp_fun="no";
			if(temp_fun!="no")
			{
				if(Request.Cookies["admin_manage"]==null || Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write ("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
		  
				string temp_read=Request.Cookies["admin_manage"].Value;
				if(temp_read.IndexOf(temp_fun,0)<0)
				{  
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();   
				}
			}

			string temp_limit="待分配";
			// temp_limit is a fixed non-"no" value, so this block always runs and an admin_limit
			// equal to "待分配" is sent to help.aspx.
			if(temp_limit!="no")
			{
				if(Request.Cookies["admin_limit"]==null || Request.Cookies["admin_limit"].Value=="no")
				{
					Response.Write ("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
		  
				string temp_read=Request.Cookies["admin_limit"].Value;
				if(temp_read==temp_limit)
				{  
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					Response.End();   
				}
			}
	
            // 判断是不是测试版
            if (!check_lei.v_test())
            {
                Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
                Response.End();
            }

			limit_name=Request.Cookies["admin_limit"].Value;

			if(!IsPostBack)
			{
				if(Request.Cookies["admin_limit"]!=null && Request.Cookies["admin_limit"].Value=="总店长")
				{
					Panel1.Visible=true;
					OleDbConnection myConnection=db.CreateConnection();
					myConnection.Open();
					string temp_string="select top "+check_lei.store_num.ToString()+" * from store_tab ";
					OleDbDataAdapter  myCommand=new OleDbDataAdapter(temp_string,myConnection);
					DataSet myDataSet=new DataSet();
					myCommand.Fill(myDataSet,"rong");
					DataTable myDataTable=myDataSet.Tables["rong"];
					// With no stores there is nothing to assign dishes to, so the user is sent to
					// stores.aspx and the request ends.
					if(myDataTable.Rows.Count==0)
					{        
						Response.Write("<script language='javascript'> window.alert('您还没添加分店，请先添加分店后再选择菜单！');window.location.href='./stores.aspx';</script>");
						myConnection.Close();
						Response.End();
					}
					ArrayList temp_list=new ArrayList();//创建一个数组列表对象
					for(int i=0;i<myDataTable.Rows.Count;i++)
						temp_list.Add(myDataTable.Rows[i].ItemArray[1]);//为数组列表添加新的元素
	  
					DropDownList2.DataSource = temp_list;//绑定数组列表数据源   
					DropDownList2.DataBind();//绑定数据
			
					myConnection.Close();
				}
				// The first binding uses whatever category DropDownList1 starts with selected.
				string lei_str=DropDownList1.SelectedItem.Text;
				bound_fun(lei_str);
			}
		}



		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion
		/// <summary>
		/// Counts bound items within one request; the first item moves it from 0 to 1, and the
		/// items at index 4, 8 and so on get a closing and opening table-row literal added, giving
		/// rows of four.
		/// </summary>
		private int i=0;
		public void repeater1_ItemDataBound(object sender,System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			if(i==0) 
				i++;
			else
			{
				if(i%4==0) e.Item.Controls.Add(new System.Web.UI.LiteralControl("</tr><tr  bgcolor='#91de85'>"));    
				i++;
			}
		}
		private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string lei_str=DropDownList1.SelectedItem.Text;
			bound_fun(lei_str);		
		}


		/// <summary>
		/// Rebinds the current category first, then sets every chkDel box to the header box's
		/// state.
		/// </summary>
		public void chkAll_CheckedChanged(object sender,System.EventArgs e)
		{
			string lei_str=DropDownList1.SelectedItem.Text;
			bound_fun(lei_str);
			CheckBox cb = (CheckBox) sender;
			CheckBox cbUse;
			foreach(RepeaterItem ri in repeater1.Items)
			{ 
				cbUse = (CheckBox) ri.FindControl("chkDel");
				if(cb.Checked)
					cbUse.Checked = true;
				else
					cbUse.Checked = false;
			}
		}
		/// <summary>
		///  绑定数据
		/// </summary>
		public void bound_fun(string lei_str)
		{
            // Maps the display label to the stored veg_lei value, e.g. "特色小炒" becomes "小炒"; "套餐"
            // maps to itself and unknown labels pass through unchanged.
            switch (lei_str)
            {
                case "快餐速订":
                    lei_str = "快餐";
                    break;
                case "套餐":
                    lei_str = "套餐";
                    break;
                case "特色小炒":
                    lei_str = "小炒";
                    break;
                case "饮料选购":
                    lei_str = "饮料";
                    break;
                default:
                    break;
            

            
            }

			OleDbConnection myConnection=db.CreateConnection();
			myConnection.Open();
		
			// Button1_Click runs this same query and order, which is what lets repeater item j be
			// matched to data row j.
			string temp_string="select * from veg_tab where veg_lei=? order by sort_num desc,id desc";
			OleDbDataAdapter  myCommand=new OleDbDataAdapter(temp_string,myConnection);
			myCommand.SelectCommand.Parameters.Add(new OleDbParameter("@veg_lei",lei_str));
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"rong");
			repeater1.DataSource=myDataSet.Tables["rong"].DefaultView;
			repeater1.DataBind();
			myConnection.Close();
		}
		private void Button1_Click(object sender, System.EventArgs e)
		{
			// For "总店长" the target store is DropDownList2's selection, not the cookie value.
			if(limit_name=="总店长")
				limit_name=DropDownList2.SelectedItem.Text;

			string lei_str=DropDownList1.SelectedItem.Text;

			switch (lei_str)
			{
				case "快餐速订":
					lei_str = "快餐";
					break;
				case "套餐":
					lei_str = "套餐";
					break;
				case "特色小炒":
					lei_str = "小炒";
					break;
				case "饮料选购":
					lei_str = "饮料";
					break;
				default:
					break;
			}
			
			OleDbConnection myConnection=db.CreateConnection();
			myConnection.Open();
		
			string temp_string="select * from veg_tab where veg_lei=?  order by sort_num desc,id desc";
			OleDbDataAdapter  myCommand=new OleDbDataAdapter(temp_string,myConnection);
			myCommand.SelectCommand.Parameters.Add(new OleDbParameter("@veg_lei",lei_str));
			DataSet myDataSet=new DataSet();
			// OleDbCommandBuilder derives the UPDATE used by myCommand.Update from this SELECT,
			// which needs a key column in the result.
			OleDbCommandBuilder cb=new OleDbCommandBuilder(myCommand);
			myCommand.Fill(myDataSet,"add_tab");
			for(int j=0;j<this.repeater1.Items.Count;j++)
			{
				CheckBox cb1 =(CheckBox)repeater1.Items[j].FindControl("chkDel");
				if(cb1.Checked)
				{
					// A checked dish whose store_names lacks the name gets name plus "|" appended,
					// e.g. "A|" with store B becomes "A|B|".
					if(Convert.ToInt32(myDataSet.Tables["add_tab"].Rows[j]["store_names"].ToString().IndexOf(limit_name))<0)
						myDataSet.Tables["add_tab"].Rows[j]["store_names"]=myDataSet.Tables["add_tab"].Rows[j]["store_names"].ToString()+limit_name+"|";
				}
				else
				{
					// An unchecked dish that has the name loses it: a leading "|" lets the first
					// entry match too, so "A|B|" removing A becomes "|A|B|", then "|B|", then
					// "B|".
					if(Convert.ToInt32(myDataSet.Tables["add_tab"].Rows[j]["store_names"].ToString().IndexOf(limit_name))>=0)
						myDataSet.Tables["add_tab"].Rows[j]["store_names"]=("|"+myDataSet.Tables["add_tab"].Rows[j]["store_names"].ToString()).Replace("|"+limit_name+"|","|").Substring(1) ;
				}
			}
			// Only rows changed in the loop are written back.
			myCommand.Update(myDataSet,"add_tab");
			myConnection.Close();
			
			// Rebinds from the edited table so the new state is shown without another read.
			repeater1.DataSource=myDataSet.Tables["add_tab"].DefaultView;
			repeater1.DataBind();
			Response.Write("<script language='javascript'>alert('菜单已更新完成！');</script>");
		}

		/// <summary>
		/// 检查菜单是否已经登记给了该店铺
		/// </summary>
		public bool check_fun(string temp_fun1)
		{
			if(limit_name=="总店长")
				limit_name=DropDownList2.SelectedItem.Text;
			OleDbConnection myConnection=db.CreateConnection();
			myConnection.Open();
			string str_fun="select * from veg_tab where store_names like ? and id=?";
			OleDbCommand command=new OleDbCommand(str_fun,myConnection);
			command.Parameters.Add(new OleDbParameter("@store_names","%"+limit_name+"%"));
			command.Parameters.Add(new OleDbParameter("@id",Convert.ToInt32(temp_fun1)));
			OleDbDataReader myreader=command.ExecuteReader();
			if (!myreader.Read() )
			{
				myreader.Close();
				myConnection.Close();
				return false;
			}
			else
			{
				myreader.Close();
				myConnection.Close();
				return true;

			}

		}

		private void DropDownList2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			string lei_str=DropDownList1.SelectedItem.Text;
			bound_fun(lei_str);
			
		}
	}
}
