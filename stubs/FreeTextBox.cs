// Stand-in for the third-party FreeTextBox rich-text editor (FreeTextBoxControls), which no
// registry serves: a plain <textarea> whose HTML text posts back through the Text property.
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FreeTextBoxControls
{
	public class FreeTextBox : WebControl, IPostBackDataHandler
	{
		/// <summary>
		/// A plain textarea; the real FreeTextBox renders a rich editor with toolbars.
		/// </summary>
		public FreeTextBox() : base(HtmlTextWriterTag.Textarea) { }

		public string Text
		{
			get { object o = ViewState["Text"]; return o == null ? "" : (string)o; }
			set { ViewState["Text"] = value; }
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			writer.AddAttribute(HtmlTextWriterAttribute.Rows, "15");
			writer.AddAttribute(HtmlTextWriterAttribute.Cols, "80");
			base.AddAttributesToRender(writer);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.Write(HttpUtility.HtmlEncode(Text));
		}

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			string posted = postCollection[postDataKey];
			if (posted == null || posted == Text) return false;
			Text = posted;
			return false;
		}

		public void RaisePostDataChangedEvent() { }
	}
}
