/*
 * Admin page that assigns the streets of a chosen city to a branch store and adds new branch
 * names. A street is an add_tab row whose add_city differs from add_road. On first load, Page_Load
 * runs a chain of guards and then calls store_lei and city_lei to fill both drop-downs. It then
 * shows the streets of the first city in Repeater1. Changing DropDownList2 reloads the streets,
 * Button1 saves the selected store onto the checked streets, and Button2 adds a store name after a
 * count check and a name-overlap check.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb ;

namespace solneren.admin2006
{
	public class stores : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.CheckBox chkAll;
		protected System.Web.UI.WebControls.CheckBox chkDel;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.DropDownList DropDownList2;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Repeater Repeater1;
		/// <summary>
		/// Each handler assigns this field before it runs its query, so no value is shared between
		/// handlers.
		/// </summary>
		string strSql;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//检查域名是否合法。
			String web_host = System.Web.HttpContext.Current.Request.Url.Host.ToString();
			// The guards run in order: domain, login cookie, permission, branch limit, trial
			// check. Each one writes an alert script and then calls Response.End, which stops the
			// request.
			if(!check_lei.check_web(web_host))
			{
				Response.Write("<script language='javascript'>alert('此域名“"+web_host+"”不是合法域名！不能使用。请与我们联系QQ：123456')</script>");
				Response.End();
				return;
			}
			//检查是否登录
			if(Request.Cookies["admin_user"]==null||Request.Cookies["admin_user"].Value=="no")
			{
				// Setting the response cookie to "no" makes later requests fail this same login
				// test.
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
				return;
			}
			//对权限进行限制.
			string limit="04";//用户访问这个页面，需要有“门店”权限
			// limit is a constant, so this branch always runs. The admin_manage cookie passes if
			// "04" appears anywhere in it, for example "0304".
			if(limit!="no")
			{
				if(Request.Cookies["admin_manage"]==null ||Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
					return;
				}
				string admin_manage=Request.Cookies["admin_manage"].Value;
				if(admin_manage.IndexOf(limit,0)<0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();
					return;
				}
			}
			//对辖下有哪个店铺进行限制。
			string limit_limit="no";//是否对“门店辖权限进行限制”。
			// Because limit_limit is the constant "no", this block is skipped on this page.
			if(limit_limit!="no")
			{
				if(Request.Cookies["admin_limit"]==null ||Request.Cookies["admin_limit"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
					return;
				}
				string admin_limit=Request.Cookies["admin_limit"].Value;
				if(admin_limit==limit_limit)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					Response.End();
					return;
				}
			}
			if(!check_lei.v_test())
			{
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
				Response.End();
				return;
			}


			// Only the first load queries the database. city_lei must run before the street query
			// because it supplies the city to filter on.
			if(!IsPostBack)
			{
				store_lei();
				string cityrong=city_lei();
				OleDbConnection conn=db.CreateConnection();
				conn.Open();
				// Rows where add_city equals add_road are city rows, as city_lei reads them. This
				// query keeps only the street rows of one city.
				strSql="select * from add_tab where add_city<>add_road and add_city=?";
				OleDbDataAdapter myCommand=new OleDbDataAdapter(strSql,conn);
				// OleDb binds "?" placeholders by position, so the parameter name has no effect
				// here.
				myCommand.SelectCommand.Parameters.Add(new OleDbParameter("@add_city",cityrong));
				DataSet ds=new DataSet();
				myCommand.Fill(ds,"rong");
				Repeater1.DataSource=ds.Tables["rong"].DefaultView;
				Repeater1.DataBind();
				conn.Close();

			}

		}

		/// <summary>
		/// Reads at most check_lei.store_num rows from store_tab and binds the second column of
		/// each row into DropDownList1. Button2 calls it again after adding a store.
		/// </summary>
		private void store_lei()
		{
			OleDbConnection conn=db.CreateConnection();
			conn.Open();
			string str="select top "+check_lei.store_num.ToString()+" * from store_tab ";
			OleDbDataAdapter myCommand=new OleDbDataAdapter(str,conn);
			DataSet ds=new DataSet();
			myCommand.Fill(ds,"rong");
			DataTable dt=ds.Tables["rong"];
			ArrayList arrl=new ArrayList();
			for(int i=0;i<dt.Rows.Count;i++)
			{
				arrl.Add(dt.Rows[i].ItemArray[1]);
			}
			DropDownList1.DataSource=arrl;
			DropDownList1.DataBind();			
			conn.Close();
		}

		/// <summary>
		/// Binds the second column of every city row into DropDownList2 and returns the first row's
		/// value. With no city rows it returns "", and Page_Load then looks for streets whose
		/// add_city is "".
		/// </summary>
		private string city_lei()
		{
			OleDbConnection conn=db.CreateConnection();
			conn.Open();
			string ss="";
			string str="select * from add_tab where add_city=add_road ";
			OleDbDataAdapter myCommand=new OleDbDataAdapter(str,conn);
			DataSet ds=new DataSet();
			myCommand.Fill(ds,"rong");
			DataTable dt=ds.Tables["rong"];
			ArrayList arrl=new ArrayList();
			for(int i=0;i<dt.Rows.Count;i++)
			{
				arrl.Add(dt.Rows[i].ItemArray[1]);
				// The first row is also the item DropDownList2 selects first, so the streets shown
				// on first load match the selected city.
				if(i==0)
					ss=dt.Rows[0].ItemArray[1].ToString();
			}
			DropDownList2.DataSource=arrl;
			DropDownList2.DataBind();			
			conn.Close();
			return ss;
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
			this.DropDownList2.SelectedIndexChanged += new System.EventHandler(this.DropDownList2_SelectedIndexChanged);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Re-reads the streets of the selected city and uses each repeater item's index as the row
		/// index in the new table. This matches the right rows only if Repeater1 was bound for the
		/// same city and in the same row order.
		/// </summary>
		public void Button1_Click(object sender, System.EventArgs e)
		{
			int is_not=0;
			OleDbConnection conn=db.CreateConnection();
			conn.Open();
			strSql="select * from add_tab where add_city<>add_road and add_city=?";
			OleDbDataAdapter myCommand=new OleDbDataAdapter(strSql,conn);
			myCommand.SelectCommand.Parameters.Add(new OleDbParameter("@add_city",DropDownList2.SelectedItem.Text));
			DataSet ds=new DataSet();
			// The command builder generates the UPDATE from this SELECT. It needs a primary key
			// among the selected columns.
			OleDbCommandBuilder cb=new OleDbCommandBuilder(myCommand);
			myCommand.Fill(ds,"add_tab");
			for(int i=0;i<Repeater1.Items.Count;i++)
			{
				CheckBox chk=(CheckBox)Repeater1.Items[i].FindControl("chkDel");
				if(chk.Checked==true)
				{
					// Each checked street gets the selected store's name in i_class. Unchecked
					// rows are left unmodified.
					ds.Tables["add_tab"].Rows[i]["i_class"]=DropDownList1.SelectedItem.Text;
					// is_not limits the city-row update to once per click. Every row here shares
					// one city because of the filter. This update runs at once, before the adapter
					// update below.
					if(is_not==0)
					{
						string strorder="update add_tab set i_class='已有分店' where add_city=add_road and add_city=?";
						OleDbCommand objCmd = new OleDbCommand(strorder,conn);
						objCmd.Parameters.Add(new OleDbParameter("@add_city",ds.Tables["add_tab"].Rows[i]["add_city"].ToString()));
						objCmd.ExecuteNonQuery();
						is_not=1;
					}
				}
			}
			// Update writes only the modified rows. If nothing is checked, no rows and no city row
			// are written.
			myCommand.Update(ds,"add_tab");
			conn.Close();
			// Rebinding from the in-memory table shows the new i_class values without another
			// query.
			Repeater1.DataSource=ds.Tables["add_tab"].DefaultView;
			Repeater1.DataBind();
		}
		
		/// <summary>
		/// Copies the Checked state of the sending CheckBox onto every row's chkDel box. The sender
		/// must be a CheckBox or the cast throws.
		/// </summary>
		public void chkAll_dd(object sender, EventArgs e)
		{
			CheckBox cbMaster=(CheckBox)sender;
			CheckBox cbChild;

			foreach(RepeaterItem RI in Repeater1.Items )
			{
				cbChild=(CheckBox)RI.FindControl("chkDel");
				if(cbMaster.Checked)
					cbChild.Checked=true;
				else
					cbChild.Checked=false;
			}
		}
		/// <summary>
		/// Runs the same street query as the first load, for the newly selected city.
		/// </summary>
		private void DropDownList2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OleDbConnection conn=db.CreateConnection();
			conn.Open();
			strSql="select * from add_tab where add_city<>add_road and add_city=?";
			OleDbDataAdapter myCommand=new OleDbDataAdapter(strSql,conn);
			myCommand.SelectCommand.Parameters.Add(new OleDbParameter("@add_city",DropDownList2.SelectedItem.Text));
			DataSet ds=new DataSet();
			myCommand.Fill(ds,"rong");
			Repeater1.DataSource=ds.Tables["rong"].DefaultView;
			Repeater1.DataBind();
			conn.Close();
		}

		/// <summary>
		/// An empty name only shows an alert. Otherwise, a store count at or above
		/// check_lei.store_num ends the request. A name is also rejected if it overlaps an existing
		/// name in either direction. For example, with "示范路分店" stored, both "示范路" and "示范路分店二" are
		/// refused.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			if(TextBox1.Text=="")
				Response.Write("<script language='javascript'> window.alert('请先输入分店名，例如：“示范路分店”！');</script>");
			else
			{
				OleDbConnection conn=db.CreateConnection();
				conn.Open();
				OleDbCommand mycome=new OleDbCommand("Select count(id) as store_num  From store_tab ",conn);
				int t_n=Convert.ToInt32(mycome.ExecuteScalar());
				if(t_n>=check_lei.store_num)
				{
					Response.Write("<script language='javascript'> window.alert('分店数量以达到上限，目前上限为"+check_lei.store_num+"，如果需要增加分店，请与QQ：123456联系！');history.back();</script>");
					conn.Close();
					Response.End();
				}
				string strsql="select * from store_tab where qr_name like ?";
				OleDbCommand testcome=new OleDbCommand(strsql,conn);
				// The wildcards on both sides match any stored name that contains the new text.
				testcome.Parameters.Add(new OleDbParameter("@qr_name","%"+TextBox1.Text+"%"));
				OleDbDataReader reader=testcome.ExecuteReader();
				// The reader is closed before the adapter uses the same connection, because an
				// open data reader keeps the connection busy.
				if(!reader.Read())
				{
					reader.Close();
					string str="select * from store_tab ";
					OleDbDataAdapter myda=new OleDbDataAdapter(str,conn);
					DataSet ds=new DataSet();
					myda.Fill(ds,"rong1");
					for(int i=0;i<ds.Tables["rong1"].Rows.Count;i++)
					{
						// This is the reverse test: is a stored name inside the new text? A stored
						// empty name gives IndexOf 0, which would reject every new name.
						if(TextBox1.Text.IndexOf(ds.Tables["rong1"].Rows[i]["qr_name"].ToString())>=0)
						{
							Response.Write("<script language='javascript'>alert('与已经存在分店名为“"+HttpUtility.JavaScriptStringEncode(ds.Tables["rong1"].Rows[i]["qr_name"].ToString())+"”的名字相冲突！请您注意，不要使用已存在分店名的一部分名称，来给命名新分店。这样可能会产生错误！');history.go(-1);</script>");
							conn.Close();
							Response.End();
						}
					}
					string []bp1={TextBox1.Text};
					string []bp2={"qr_name"};
					// Column names and values are passed as parallel arrays, here one qr_name
					// column and the typed text.
					db.AddRow(bp2,bp1,"store_tab","id");
					Response.Write("<script language='javascript'> window.alert('新分店名为：“"+HttpUtility.JavaScriptStringEncode(TextBox1.Text)+"”添加完成！');</script>");
					store_lei();
				}
				else
				{
					// GetValue(1) is the second column of the first matching row.
					Response.Write("<script language='javascript'>alert('与已经存在分店名为“"+HttpUtility.JavaScriptStringEncode(reader.GetValue(1).ToString())+"”的名字相冲突！请您注意，不要使用已存在分店名的一部分名称，来给命名新分店。这样可能会产生错误！');history.go(-1);</script>");
					reader.Close();
				}
				conn.Close();
			}
			
				
		}


	}
}
