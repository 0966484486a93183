/*
 * Checks address lists against a pattern and sends a plain-text mail through a fixed SMTP host,
 * using a password read from an environment variable. When that variable is absent or empty, no
 * mail is sent. Every exception is swallowed, so callers learn of failure only through the
 * validation result, or not at all when sending.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal sealed class CrashReporter
{
	private string smtpPassword = Environment.GetEnvironmentVariable("rfe_e");

	public CrashReporter()
	{
	}

	public static bool IsValidEmail(string oSmetricsMailAddresses, bool bShowErrors)
	{
		bool result = false;
		string pattern = "^([\\w-]+.)+[\\w-]+(;([\\w-]+.)+[\\w-]+)*$";
		try
		{
			// A null input makes Regex.IsMatch throw, which the empty catch turns into a false
			// result with no message shown.
			if (Regex.IsMatch(oSmetricsMailAddresses, pattern))
			{
				result = true;
			}
			else if (bShowErrors)
			{
				MessageBox.Show(ResourceStrings.GetString(23438094) + oSmetricsMailAddresses + ResourceStrings.GetString(23437564), ResourceStrings.GetString(23437533), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		catch
		{
		}
		return result;
	}

	public void SendReport(string sFromAddress, string sToAddress, string sSubject, string sContent)
	{
		if (string.IsNullOrEmpty(this.smtpPassword))
		{
			return;
		}
		try
		{
			MailMessage mailMessage = new MailMessage(sFromAddress, sToAddress);
			SmtpClient smtpClient = new SmtpClient();
			// This callback is set on ServicePointManager, so it applies to the whole process and
			// not just this client. It accepts only certificates that raised no policy errors.
			ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback((object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
			smtpClient.Port = 587;
			smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
			smtpClient.EnableSsl = true;
			smtpClient.Host = "email-smtp.eu-west-1.amazonaws.com";
			smtpClient.UseDefaultCredentials = false;
			// The sender address doubles as the SMTP user name.
			smtpClient.Credentials = new NetworkCredential(sFromAddress, this.smtpPassword);
			mailMessage.Subject = sSubject;
			mailMessage.Body = sContent;
			smtpClient.Send(mailMessage);
		}
		catch
		{
		}
	}
}
