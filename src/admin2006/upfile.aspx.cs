/*
 * Pop-up page that uploads a gif or jpg image into the pic folder under a generated name. It then
 * writes the relative path into the opener's Form1.TextBox3 and closes itself. Page_Load only
 * checks the domain and the login cookie, and getuniquelystring builds the file name from the time
 * and a random number.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace solneren.admin2006
{
	public class upfile : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile myFile;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
		/// <summary>
		/// One instance serves every call, rather than new generators created and seeded from the
		/// same clock value.
		/// </summary>
		private static Random rnd=new Random();

		private void Page_Load(object sender, System.EventArgs e)
		{
			//检查域名是否合法。
			String web_host=System.Web.HttpContext.Current.Request.Url.Host.ToString();
			if(!check_lei.check_web(web_host))
			{
				Response.Write("<script language='javascript'>alert('此域名“"+web_host+"”不是合法域名！不能使用。请与我们联系QQ：123456')</script>");
				Response.End();
				return;
			}
			//检查是否登录
			if(Request.Cookies["admin_user"]==null||Request.Cookies["admin_user"].Value=="no")
			{
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
				return;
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
			// This only shows an alert. Whether anything is saved depends on the PostedFile check
			// below.
			if(myFile.Value=="")
				Response.Write("<script language='javascript'>alert('没有文件');</script>");

			if(myFile.PostedFile!=null)
			{
				string path=myFile.PostedFile.FileName;
				// Keeps the part after the last backslash, so a full client path is reduced to the
				// bare name.
				int path_l=path.LastIndexOf("\\");	
				string FileName=path.Substring(path_l+1);
				string filedt=getuniquelystring();
				// The extension is the text after the last dot. With no dot, lastspot is 0 and the
				// whole name is used. The comparison is case-sensitive, so "a.JPG" is refused.
				int lastspot=(myFile.PostedFile.FileName.LastIndexOf(".")+1);
				string fileType=myFile.PostedFile.FileName.Substring(lastspot,(myFile.PostedFile.FileName.Length-lastspot));
				if(fileType.ToString()=="gif"||fileType.ToString()=="jpg")
				{
					// The image is saved one folder up in pic, under the generated name plus the
					// original extension.
					myFile.PostedFile.SaveAs(Context.Server.MapPath("../pic\\")+filedt+"."+fileType);
					string rong="pic/"+filedt+"."+fileType;
					// The opener window must have a form named Form1 with a TextBox3 field to
					// receive the path.
					Response.Write("<script>window.opener.document.Form1.TextBox3.value='"+rong.ToString()+"';</script>");
					Response.Write("<script> window.alert('文件上传成功!请不要修改生成的链接地址！');window.close();</script>");

				}
				else
					Response.Write("<script language='javascript'> window.alert('文件上传的格式不正确，请选择gif或jpg格式的图片！');</script>");

			}	
		}

		/// <summary>
		/// Month, day, hour, minute and second are padded to two digits, but milliseconds and the
		/// random part are not. For example, 9:05:07.042 with m=7 gives a middle of "_090507_42_7".
		/// </summary>
		public static string getuniquelystring()
		{
			string returnrong;
			string year,month,day,hour,minute,second,milliseconds;
			DateTime dt=DateTime.Now;
			int m=rnd.Next(1000);
			year=dt.Year.ToString();
			month=dt.Month>9?dt.Month.ToString():"0"+dt.Month.ToString();
			day=dt.Day>9?dt.Day.ToString():"0"+dt.Day.ToString();
			hour=dt.Hour>9?dt.Hour.ToString():"0"+dt.Hour.ToString();
			minute=dt.Minute>9?dt.Minute.ToString():"0"+dt.Minute.ToString();
			second=dt.Second>9?dt.Second.ToString():"0"+dt.Second.ToString();
			milliseconds=dt.Millisecond.ToString();
			returnrong=year+month+day+"_"+hour+minute+second+"_"+milliseconds+"_"+m.ToString();
			return returnrong;
		}
	}
}
