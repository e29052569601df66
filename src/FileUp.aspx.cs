/*
 * On postback, goes through every file in the request's upload collection and saves each one with
 * a .gif or .jpg extension, in any letter case, into the images folder under its own file name. It
 * builds an HTML report of the type, client path, name and extension of each saved file, then
 * shows the report in the status label. A file with any other extension adds a format message to
 * the report and is skipped. An exception stops the loop, and the label then shows only the
 * exception's message.
 */
namespace solneren
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text;

	public class FileUp : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button UploadButton;
		protected System.Web.UI.WebControls.Label strStatus;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Submitted files arrive only with a postback, so the first request renders the form
			// without trying to save anything.
			if (IsPostBack)
			{
				SaveImages();
			}
		
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Returns true when the loop finishes without an exception and false otherwise, but
		/// Page_Load ignores the result.
		/// </summary>
		private bool SaveImages() 
		{
			// 得到 HttpContext 类的当前 Http 请求的 HttpFileCollection 
			// HttpFileCollection 对象表示客户端上传的文件的集合
			HttpFileCollection uploadFiles = HttpContext.Current.Request.Files;

			// 建立一个构建字符串类
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.Append("上传的文件分别是：<hr color=red>");

			try 
			{
				// 循环得到客户端传过来的每一个文件 
				for (int i = 0; i < uploadFiles.Count; i++) 
				{
					HttpPostedFile postedFile = uploadFiles[i];
					string fileFullName = System.IO.Path.GetFileName(postedFile.FileName);
					// An upload input left blank posts an empty file name, so it is skipped
					// without any message.
					if (fileFullName != ""){
						string fileExt = System.IO.Path.GetExtension(fileFullName);
						if (fileExt.ToLower() != ".gif" && fileExt.ToLower() != ".jpg"){
							strBuilder.Append("文件“" + fileFullName + "”的格式不正确，请选择gif或jpg格式的图片！<br><hr>");
							continue;
						}

						strBuilder.Append("上传的文件类型：" + postedFile.ContentType.ToString() + "<br>");
						strBuilder.Append("客户端文件地址：" + postedFile.FileName + "<br>");
						strBuilder.Append("上传文件的文件名：" + fileFullName + "<br>");
						strBuilder.Append("上传文件的扩展名：" + fileExt + "<br><hr>");

						// The target path uses only the client's file name, so two uploads with
						// the same name resolve to the same file.
						postedFile.SaveAs(HttpContext.Current.Request.MapPath("images/") + fileFullName);
					}
				}
				strStatus.Text = strBuilder.ToString();
				return true;
			} 
			catch (Exception exceptSave) 
			{
				strStatus.Text = exceptSave.Message;
				return false;
			}
		}
	}
	}
