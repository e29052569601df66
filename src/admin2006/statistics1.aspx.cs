/*
 * Serves an admin statistics page that checks the request's host, login cookie, permission cookie
 * and trial limit before doing anything else. On first load it fills a store list and a year list;
 * on every request it binds the first add_tab row to a repeater. When either list changes on
 * postback, fun_temp totals finished orders (ord_state=3) for each month of the selected year and
 * store and writes the twelve sums into statistics_tab, updating the matching row or inserting a
 * new one. Only the current year is recomputed; iframeFUN returns markup whose URL carries both
 * selections.
 */
namespace solneren.admin2006
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using System.Collections;
	
	/// <summary>
	/// statistics1 的摘要说明。
	/// </summary>
	public class statistics1 : System.Web.UI.Page
	{
		/// <summary>
		/// DropDownList1 holds years and DropDownList2 holds store names; both are filled only on
		/// first load, so postbacks read the selections kept by the controls.
		/// </summary>
		protected DropDownList DropDownList1;
		protected DropDownList DropDownList2;
		protected Repeater Repeater1;

	

		private void Page_Load(object sender, System.EventArgs e)
		{
			

			// The request host is passed to check_lei.check_web, and a false result stops the page
			// with an alert.
			string checkweb=System.Web.HttpContext.Current.Request.Url.Host.ToString();
			if(check_lei.check_web(checkweb)!=true)
			{
				Response.Write("<script language='javascript'>alert('此域名“"+checkweb+"”不是合法域名！不能使用。请与我们联系QQ：100001')</script>");
				// Response.End ends the request here, so none of the later checks or database work
				// runs for a rejected request.
				Response.End();
			}

			if(Request.Cookies["admin_user"]==null || Request.Cookies["admin_user"].Value=="no")
			{
				// A missing or "no" admin_user cookie is set to "no" before the script sends the
				// browser to login.aspx.
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			//======================权限表01==============
			string Position="09";
			// The permission test is a substring match: the page runs only if the admin_manage
			// cookie value contains Position anywhere, so a value of "0509" passes for Position
			// "09".
			if(Position!="no")
			{
				if(Request.Cookies["admin_manage"]==null || Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string Manage=Request.Cookies["admin_manage"].Value;
				if(Manage.IndexOf(Position,0)< 0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();
				}
			}
			//====================================================
			//==========================总部或分店判断======================
			string TakeStore="no";
			// When TakeStore holds a value other than "no", a user whose admin_limit cookie equals
			// it is sent to help.aspx; with "no", as set just above, this block is skipped.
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
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
				Response.End();
			}
			

		

			// One connection is opened per request and closed at the end of Page_Load after the
			// repeater is bound.
			OleDbConnection MyConnection=db.CreateConnection();
			
			MyConnection.Open();
		
			if(this.IsPostBack!=true)
			{
				// check_lei.store_num caps how many store_tab rows are read; the list shows column
				// index 1 of each row.
				string str_select="select top "+check_lei.store_num.ToString()+" * from store_tab " ;
				OleDbDataAdapter Cmd=new OleDbDataAdapter(str_select,MyConnection);
				DataSet Ds=new DataSet();
				Cmd.Fill(Ds,"rong");		 
				DataTable Myrow=Ds.Tables["rong"];
				//==============
				ArrayList arrlist=new ArrayList();
				// The first entry stands for all stores; fun_temp compares against this same text
				// to decide whether to filter orders by shop_id.
				arrlist.Add("所有销售");
				for(int i=0;i<Myrow.Rows.Count;i++)
				{
					arrlist.Add(Myrow.Rows[i].ItemArray[1]);
				}
				DropDownList2.DataSource=arrlist;
				DropDownList2.DataBind();
				arrlist.Clear();
				//=============
				arrlist=new ArrayList();
				// The current year is added as text and then again by the loop, so in 2010 the
				// list reads 2010, 2010, 2009 and down to 2005.
				arrlist.Add(DateTime.Now.Year.ToString());
				for(int j=Convert.ToInt32(DateTime.Now.Year.ToString());j>=2005;j--)
				{
					arrlist.Add(j);				
				}
				DropDownList1.DataSource=arrlist;
				DropDownList1.DataBind();		


		
			
			}

			// This query runs on every request, including postbacks, so the repeater is rebound
			// each time.
			string str_select_1="Select Top 1 * From add_tab";
			OleDbDataAdapter Cmd_1=new OleDbDataAdapter(str_select_1,MyConnection);
			DataSet Ds_1=new DataSet();
			Cmd_1.Fill(Ds_1);
			Repeater1.DataSource=Ds_1.Tables[0].DefaultView;
			Repeater1.DataBind();
			MyConnection.Close();
		}

		//=============================
		public string iframeFUN()
		{
			// The query string uses the display text of both selections, so the store name and
			// year text go into the URL as they are.
			return "<iframe frameborder='0' name='main_order' width='650' height='340' src='./statistics_for_store.aspx?year_str="+DropDownList1.SelectedItem.Text+"&store_name="+DropDownList2.SelectedItem.Text+"' runat=server></iframe>";
		}

		private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Both change handlers share fun_temp; on a postback ASP.NET raises them after
			// Page_Load, so the lists already hold their restored values.
			this.fun_temp();
		}

		private void DropDownList2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.fun_temp();
		}


		private void fun_temp()
		{

			string the_year=DropDownList1.SelectedItem.Text;
			string the_store_name=DropDownList2.SelectedItem.Text;

			// If the selected year is not the current year, the method does nothing, and older
			// years keep whatever statistics_tab already has.
			if(Convert.ToInt32(DropDownList1.SelectedItem.Text)==Convert.ToInt32(DateTime.Now.Year.ToString()))
			{
				OleDbConnection MyConnection=db.CreateConnection();
				MyConnection.Open();

			
				string str_month="";

				// The id of an existing row for this year and store decides between the update
				// path and the insert path.
				string temp_str="select id from statistics_tab where year_str=? and store_name=?";
				OleDbCommand Cmd=new OleDbCommand(temp_str,MyConnection);
				// OleDb binds "?" placeholders by position and ignores parameter names, so
				// parameters must be added in the same order as the placeholders.
				Cmd.Parameters.Add(new OleDbParameter("@year_str",the_year));
				Cmd.Parameters.Add(new OleDbParameter("@store_name",the_store_name));
				OleDbDataReader Dr=Cmd.ExecuteReader();
				if(Dr.Read())
				{
					str_month=Dr.GetInt32(0).ToString();
					// The reader is closed before any further command runs on the same connection,
					// because an open reader keeps the connection busy.
					Dr.Close();
					if(the_store_name=="所有销售")
					{
						
						string [] num_list=new string[12];
						for(int i=0;i<12;i++)
						{
							// Months run from 1 to 12 through i+1, and the sum for month i+1 is
							// stored in num_list[i].
							temp_str="Select sum(veg_price) From order_tab where ord_state=3 and year(ord_time)="+the_year+" and month(ord_time)="+(i+1);
							Cmd=new OleDbCommand(temp_str,MyConnection);
							// A month with no matching orders makes SUM return DBNull, whose
							// ToString() is an empty string; the next line turns it into "0" so
							// the generated SQL still gets a number.
							num_list[i]=Cmd.ExecuteScalar().ToString();
							if(num_list[i].ToString()=="")num_list[i]="0";
						}

						// The twelve sums go into month1 to month12 of the row found earlier; year
						// and store are rewritten with the same values.
						string temp_upd_str="update statistics_tab set month1="+num_list[0]+",month2="+num_list[1]+",month3="+num_list[2]+",month4="+num_list[3]+",month5="+num_list[4]+",month6="+num_list[5]+",month7="+num_list[6]+",month8="+num_list[7]+",month9="+num_list[8]+",month10="+num_list[9]+",month11="+num_list[10]+",month12="+num_list[11]+",year_str=?,store_name=? where id="+str_month;
						Cmd=new OleDbCommand(temp_upd_str,MyConnection);
						Cmd.Parameters.Add(new OleDbParameter("@year_str",the_year));
						Cmd.Parameters.Add(new OleDbParameter("@store_name",the_store_name));
						Cmd.ExecuteNonQuery();
						
					}
					else
					{
						  

						string [] num_list=new string[12];
						for(int i=0;i<12;i++)
						{
							// For a single store, the shop_id filter is given the selected store
							// name.
							temp_str="Select sum(veg_price) From order_tab where ord_state=3 and year(ord_time)="+the_year+" and month(ord_time)="+(i+1)+" and shop_id=?";
							Cmd=new OleDbCommand(temp_str,MyConnection);
							Cmd.Parameters.Add(new OleDbParameter("@shop_id",the_store_name));
							num_list[i]=Cmd.ExecuteScalar().ToString();		
							if(num_list[i].ToString()=="")num_list[i]="0";
						}

						string temp_upd_str="update statistics_tab set month1="+num_list[0]+",month2="+num_list[1]+",month3="+num_list[2]+",month4="+num_list[3]+",month5="+num_list[4]+",month6="+num_list[5]+",month7="+num_list[6]+",month8="+num_list[7]+",month9="+num_list[8]+",month10="+num_list[9]+",month11="+num_list[10]+",month12="+num_list[11]+",year_str=?,store_name=? where id="+str_month;
						Cmd=new OleDbCommand(temp_upd_str,MyConnection);
						Cmd.Parameters.Add(new OleDbParameter("@year_str",the_year));
						Cmd.Parameters.Add(new OleDbParameter("@store_name",the_store_name));
						Cmd.ExecuteNonQuery();
						
					}
				}
				else
				{
					// No row exists yet for this year and store, so the same monthly sums are
					// computed and a new row is inserted.
					Dr.Close();
					if(the_store_name=="所有销售")
					{
						
						string [] num_list=new string[12];
						for(int i=0;i<12;i++)
						{
							temp_str="Select sum(veg_price) From order_tab where ord_state=3 and year(ord_time)="+the_year+" and month(ord_time)="+(i+1);
							Cmd=new OleDbCommand(temp_str,MyConnection);
							num_list[i]=Cmd.ExecuteScalar().ToString();
							if(num_list[i].ToString()=="")num_list[i]="0";						
						}

						// The values list matches the column list in order: twelve month sums,
						// then year_str and store_name as the two positional parameters.
						string temp_ist_str="insert into  statistics_tab (month1,month2,month3,month4,month5,month6,month7,month8,month9,month10,month11,month12,year_str,store_name) values("+num_list[0]+","+num_list[1]+","+num_list[2]+","+num_list[3]+","+num_list[4]+","+num_list[5]+","+num_list[6]+","+num_list[7]+","+num_list[8]+","+num_list[9]+","+num_list[10]+","+num_list[11]+",?,?)";
						Cmd=new OleDbCommand(temp_ist_str,MyConnection);
						Cmd.Parameters.Add(new OleDbParameter("@year_str",the_year));
						Cmd.Parameters.Add(new OleDbParameter("@store_name",the_store_name));
						Cmd.ExecuteNonQuery();
						
					}
					else
					{
						  
						string [] num_list=new string[12];
						for(int i=0;i<12;i++)
						{
							temp_str="Select sum(veg_price) From order_tab where ord_state=3 and year(ord_time)="+the_year+" and month(ord_time)="+(i+1)+" and shop_id=?";
							Cmd=new OleDbCommand(temp_str,MyConnection);
							Cmd.Parameters.Add(new OleDbParameter("@shop_id",the_store_name));
							num_list[i]=Cmd.ExecuteScalar().ToString();	
							if(num_list[i].ToString()=="")num_list[i]="0";										
						}

						string temp_ist_str="insert into  statistics_tab (month1,month2,month3,month4,month5,month6,month7,month8,month9,month10,month11,month12,year_str,store_name) values("+num_list[0]+","+num_list[1]+","+num_list[2]+","+num_list[3]+","+num_list[4]+","+num_list[5]+","+num_list[6]+","+num_list[7]+","+num_list[8]+","+num_list[9]+","+num_list[10]+","+num_list[11]+",?,?)";
						Cmd=new OleDbCommand(temp_ist_str,MyConnection);
						Cmd.Parameters.Add(new OleDbParameter("@year_str",the_year));
						Cmd.Parameters.Add(new OleDbParameter("@store_name",the_store_name));
						Cmd.ExecuteNonQuery();
						
					}
				}

				// The connection is opened only inside the current-year branch, so it is closed
				// here inside that same branch.
				MyConnection.Close();
			}
			

		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, which attaches the Load and change
			// handlers before the page lifecycle raises those events.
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
