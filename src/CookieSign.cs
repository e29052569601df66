/*
 * Gives every cookie the site writes a companion cookie named name+"_sign" and drops, at the start
 * of each request, any cookie whose companion does not match. Init hooks Check to BeginRequest, so
 * pages only read checked cookies, and AddSign to PreSendRequestHeaders, after pages have set
 * theirs. Both compute Sign, an HMAC-SHA256 of "name=value" under a key drawn once per application
 * domain, so signatures from before a restart stop matching.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace solneren
{
	/// <summary>
	/// CookieSign 的摘要说明：网站写出的每个 cookie 都带一个签名 cookie (名字+"_sign")。
	/// 请求到来时, 签名不符的 cookie 当作没有, 所以登录身份、权限、分店和保存的查询条件只认网站自己写的值。
	/// 签名的密钥在网站启动时随机产生。
	/// </summary>
	public class CookieSign : IHttpModule
	{
		static readonly byte[] key=new byte[32];
		static CookieSign()
		{
			new RNGCryptoServiceProvider().GetBytes(key);
		}

		//浏览器送回 cookie 时去掉值两端的空格, 签名也不算它们
		static string Sign(string name,string value)
		{
			using(HMACSHA256 hmac=new HMACSHA256(key))
				return BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(name+"="+value.Trim()))).Replace("-","");
		}

		public void Init(HttpApplication app)
		{
			app.BeginRequest+=new EventHandler(this.Check);
			app.PreSendRequestHeaders+=new EventHandler(this.AddSign);
		}

		//去掉签名不符的 cookie
		private void Check(object sender,EventArgs e)
		{
			HttpCookieCollection cookies=((HttpApplication)sender).Request.Cookies;
			// Runs backwards because Remove shifts later entries. The _sign cookies themselves are
			// never removed, so each one can still be looked up for its cookie.
			for(int i=cookies.Count-1;i>=0;i--)
			{
				HttpCookie cookie=cookies[i];
				HttpCookie sign=cookies[cookie.Name+"_sign"];
				if(!cookie.Name.EndsWith("_sign") && (sign==null || sign.Value!=Sign(cookie.Name,cookie.Value)))
					cookies.Remove(cookie.Name);
			}
		}

		//给写出的每个 cookie 加上签名
		private void AddSign(object sender,EventArgs e)
		{
			HttpCookieCollection cookies=((HttpApplication)sender).Response.Cookies;
			string[] names=cookies.AllKeys;
			foreach(string name in names)
			{
				HttpCookie sign=new HttpCookie(name+"_sign",Sign(name,cookies[name].Value));
				sign.Expires=cookies[name].Expires;
				cookies.Set(sign);
			}
		}

		public void Dispose()
		{
		}
	}
}
