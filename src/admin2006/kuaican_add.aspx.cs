/*
 * Adds a menu item to veg_tab for the category chosen by the lei query-string value. Page_Load
 * checks the host and the login cookie, requires admin_lei to be exactly "0", and requires
 * admin_limit to differ from the fixed value in rrt. It then maps lei to the stored category name
 * and sets the heading. On postback Page_Load runs again before Button1_ServerClick, which
 * validates the form and writes the row with that category.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.OleDb;
namespace solneren.admin2006
{
	/// <summary>
	/// kuaican_add 的摘要说明。
	/// </summary>
	public class kuaican_add : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Button1;

		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;

		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

		/// <summary>
		/// Holds the category name stored in veg_lei; Page_Load sets it on every request, including
		/// the postback that saves.
		/// </summary>
		public string lei;
		private void Page_Load(object sender, System.EventArgs e)
		{
			string web_url = HttpContext.Current.Request.Url.Host.ToString();
			if(!check_lei.check_web(web_url))
			{
				Response.Write("<script language='javascript'>alert('此域名“"+web_url+"”不是合法域名！不能使用。请与我们联系QQ：123456789')</script>");
				Response.End();
			}
			//判断是否已登陆
			if(Request.Cookies["admin_user"]==null || Request.Cookies["admin_user"].Value=="no")
			{
				//写入cookies 准备一个验证值
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			//判断栏目编号，查找是否有权限
			if(Request.Cookies["admin_lei"]==null || Request.Cookies["admin_lei"].Value=="no")
			{
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			string mark=Request.Cookies["admin_lei"].Value;
			// Only an admin_lei value of exactly "0" may add items; any other value is sent back
			// with an alert.
			if(mark!="0")
			{
				Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，只能管理订单！');history.back();</script>");
				Response.End();
			}

			//判断管理员类型
			string rre="no";
			if(rre!="no")
			{
				if(Request.Cookies["admin_manage"]==null || Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string re=Request.Cookies["admin_manage"].Value;
				if(re.IndexOf(rre,0)<0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();
				}

			}

			//判断分店管理查看限制
			string rrt="待分配";
			if(rrt!="no")
			{
				if(Request.Cookies["admin_limit"]==null || Request.Cookies["admin_limit"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string lei1=Request.Cookies["admin_limit"].Value;
				// Users whose admin_limit equals rrt are sent to help.aspx; a missing cookie or a
				// "no" value counts as not logged in.
				if(lei1==rrt)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					Response.End();
				}

			}
			
			//是否为测试版
			if(!check_lei.v_test())
			{
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
				Response.End();
			}
			lei=Request.QueryString["lei"];
			// Known keys are replaced by the category name and set Label1; any other value stays
			// in lei as given, and Label1 keeps its markup text. With no lei in the query string,
			// lei is null and lei.ToString() in Button1_ServerClick throws.
			switch(lei)
			{
				case "kuaican":
					lei="快餐";
					Label1.Text="快餐菜单增加";
					break;
				case "xiaochao":
					lei="小炒";
					Label1.Text="特色小炒菜单增加";
					break;
				case "yinliao":
					lei="饮料";
					Label1.Text="饮料菜单增加";
					break;
				case "taocan":	
					lei="套餐";	
					Label1.Text="套餐菜单增加";
					break;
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
			this.Button1.ServerClick += new System.EventHandler(this.Button1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_ServerClick(object sender, System.EventArgs e)
		{
			// Stops when any validator on the page, such as the two required-field validators, has
			// failed.
			if(!Page.IsValid) return;

		
			if(isIdNum.IsID(TextBox2.Text))//判断价格是否为数字
			{
				string[] strRows={"veg_name","veg_price","pic_url","veg_lei","shuomin"};
				string[] strRowValues=new string[5];
				strRowValues[0]=TextBox1.Text;
				strRowValues[1]= TextBox2.Text;
				// An empty picture URL falls back to the default image path pic/solneren.jpg.
				if(TextBox3.Text=="")
					strRowValues[2]="pic/solneren.jpg";
				else
					strRowValues[2]=TextBox3.Text;
				strRowValues[3]=lei.ToString();
				strRowValues[4]=TextBox4.Text;
				// The values array lines up by index with strRows, e.g. strRowValues[3] fills
				// veg_lei; the alert is written only when db.AddRow returns true.
				if(db.AddRow(strRows,strRowValues,"veg_tab","id"))
					Response.Write("<script language='javascript'> window.alert('添加已完成！');</script>");
			}
			else
				Response.Write("<script langugae='javascript'>alert('价格必需是数字');</script>");
		}

		private static Random rnd=new Random();
	}
}
