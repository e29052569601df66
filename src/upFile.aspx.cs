/*
 * When the button is clicked, saves a posted .gif or .jpg file into the pic folder under a
 * generated name and writes its relative path, pic/<name>.<ext>, into TextBox1. The type is the
 * text after the last dot of the client file name, and the check is case-sensitive, so "photo.JPG"
 * is not saved. getuniquelystring builds the name from the current time and a random number below
 * 1000. It uses the static Random that all requests share.
 */
namespace solneren
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class upFile : System.Web.UI.Page
	{


		protected System.Web.UI.HtmlControls.HtmlInputFile myFile;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.HtmlControls.HtmlInputButton Button1;

		private void Page_Load(object sender, System.EventArgs e)
		{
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

		static System.Random rnd= new Random();

		private void Button1_ServerClick(object sender, System.EventArgs e)
		{
			if(myFile.PostedFile!=null)
			{
				String fpath=myFile.PostedFile.FileName;
				int path_l=fpath.LastIndexOf("\\");
				String file_path=fpath.Substring(path_l+1);
				String currentfilename=getuniquelystring();
				// With no dot, LastIndexOf returns -1, so iLen is 0 and the whole file name
				// becomes the type, which then fails the check below.
				int iLen = myFile.PostedFile.FileName.LastIndexOf(".") + 1;
				String fileType = myFile.PostedFile.FileName.Substring( iLen, myFile.PostedFile.FileName.Length - iLen );
				// Any other type leaves the page unchanged and gives no message.
				if(fileType.ToString() == "gif" || fileType.ToString() == "jpg")
				{
					myFile.PostedFile.SaveAs(Server.MapPath("pic\\")+currentfilename+"."+fileType);
					TextBox1.Text = "pic/" + currentfilename + "." + fileType;
				}
			}
		}


		/// <summary>
		/// Month, day, hour, minute and second are padded to two digits, while milliseconds and the
		/// random part are not. At 9:07:03 with 45 ms and a random value of 12, the text after the
		/// date is "_090703_45_12".
		/// </summary>
		public static String getuniquelystring()
		{


			String returnstr;
			String year,month,day,hour,minute,second,millisecond;
			DateTime mydt=DateTime.Now;
			int a=rnd.Next(1000);
			year=mydt.Year.ToString();

			month=mydt.Month>9?mydt.Month.ToString():"0"+mydt.Month.ToString();
			day=mydt.Day>9?mydt.Day.ToString():"0"+mydt.Day.ToString();
			hour=mydt.Hour>9?mydt.Hour.ToString():"0"+mydt.Hour.ToString();
			minute=mydt.Minute>9?mydt.Minute.ToString():"0"+mydt.Minute.ToString();
			second=mydt.Second>9?mydt.Second.ToString():"0"+mydt.Second.ToString();
			millisecond=mydt.Millisecond.ToString();
            returnstr=year+month+day+"_"+hour+minute+second+"_"+millisecond+"_"+a.ToString();
			return returnstr;
		}
	}
}
