/*
 * Builds and sends plain-text mail through System.Net.Mail. SendEmail(subject, content) uses a
 * fixed sender, a fixed recipient string and a fixed SMTP host on port 25 with EnableSsl set.
 * SentEmail_Simple takes the recipient and display name as arguments and reads port, host and SSL
 * from appSettings. GetEmailContentBy merges NoticeInfoDB records into one body through
 * MessageService, and SendEmail(content) sends such a body under a fixed subject, skipping empty
 * text. Errors during sending are rethrown to the caller.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    //邮箱发送
    //https://mail.163.com/
    //https://service.mail.qq.com/cgi-bin/help?subtype=1&&id=28&&no=369
    //<!--需改为自己的邮箱和密码，大部分主流邮箱都支持-->
    public class EmailService
    {
        private static EmailService instance;
        public static EmailService GetInstance()
        {
            if (instance == null)
                instance = new EmailService();
            return instance;
        }

        private StringBuilder builder = null;
        private EmailService()
        {
        }

        //兼容：163.com，vip.163.com，126.com，vip.126.com，yeah.net，188.com邮箱
        //网址：http://mail.163.com/
        //SMTP :
        //supports both SSL/TLS and STARTTLS(not require SSL
        //For connecting STARTTLS, use port 25.

        public void SendEmail(string emailSubject, string emailContent)
        {
            //第一步：配置发送邮件相关信息
            //1.发件人的邮箱
            string emailName = "sender@mail.example";
            //2.发件人邮箱的密码
            string emailPassword = "<smtp-password>";

            //第二步：创建一个MailMessage对象，设置相应的信息, 并发送邮件
            MailMessage mailMessage = new MailMessage();
            MailAddress from = null;
            //2.1 显示名称+发送方的邮箱地址 + 显示的昵称 +文字编码方式
            from = new MailAddress(emailName, "发送名称", Encoding.UTF8);
            // The sender's display name is given with UTF-8 encoding, so non-ASCII names can
            // appear in the From header.
            mailMessage.From = from;

            //2.2 配置的收件人信息 多个收件人之间用;隔开
            string reciverEmailNames = "receiver@mail.example";
            // A string with a semicolon is treated as a list: CR, LF and spaces are removed, a
            // trailing semicolon is trimmed and each part is added separately. A string with no
            // semicolon is added as one address.
            if (reciverEmailNames != null)
            {
                //发送多个人，用 ;分开
                if (reciverEmailNames.IndexOf(";") >= 0)
                {
                    reciverEmailNames = reciverEmailNames.Replace("\r", "");
                    reciverEmailNames = reciverEmailNames.Replace("\n", "");
                    reciverEmailNames = reciverEmailNames.Replace(" ", "");
                    // For example "a@x; b@y;" becomes "a@x;b@y" and splits into two addresses.
                    // Without TrimEnd, the trailing semicolon would leave an empty entry, which
                    // MailAddressCollection.Add rejects with an exception.
                    string[] emails = reciverEmailNames.TrimEnd(';').Split(';');
                    for (int i = 0; i < emails.Length; i++)
                    {
                        //发送的邮箱过滤处理
                        if (!InitBaseService.GetInstance().IsAdminLicense())
                        {
                            // Unless InitBaseService reports an admin license, any address that
                            // contains one of these four substrings is left out of the To list.
                            // With an admin license, every split address is added.
                            if (emails[i].Contains("10000001")
                            || emails[i].Contains("10000002")
                            || emails[i].Contains("ownera")
                            || emails[i].Contains("ownerb"))
                            {
                                //skip
                            }
                            else
                            {
                                mailMessage.To.Add(emails[i]);
                            }
                        }
                        else
                        {
                            mailMessage.To.Add(emails[i]);
                        }
                    }
                }
                else
                {
                    // The single-address path adds the string as it is, without the whitespace
                    // stripping or the substring filter used for lists.
                    mailMessage.To.Add(reciverEmailNames);
                }

            }

            //2.3 主题
            mailMessage.Subject = emailSubject;

            //2.4 内容
            mailMessage.Body = emailContent;

            //2.5 编码方式
            mailMessage.BodyEncoding = Encoding.UTF8;

            //第三步：配置SmtpClient对象
            SmtpClient smtpClient = new SmtpClient();
            // The sender address doubles as the login name, so it must be a valid account on the
            // SMTP host.
            smtpClient.Credentials = new NetworkCredential(emailName, emailPassword);
            //替换成对应的邮箱端口尝试发送
            smtpClient.Port = 25;
            //替换成对应的邮箱SMTP官方指向的服务器
            smtpClient.Host = "smtp.163.com";
            // With EnableSsl on port 25, SmtpClient upgrades the connection by STARTTLS before it logs in.
            smtpClient.EnableSsl = true;

            //第四步：执行发送操作
            try
            {
                // Send is synchronous and blocks the calling thread until the server accepts or
                // rejects the message. Any exception is passed back to the caller.
                smtpClient.Send(mailMessage);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary> 发送电子邮件
        /// </summary>
        public void SentEmail_Simple(string reclEmailName, string disPlayName, string emailSubject, string emailContent)
        {
            //第一步：配置发送邮件相关信息
            //1.发件人的邮箱
            string emailName = "sender@mail.example";
            //2.发件人邮箱的密码
            string emailPassword = "<smtp-password>";

            //第二步：创建一个MailMessage对象，设置相应的信息, 并发送邮件
            MailMessage mailMessage = new MailMessage();
            //2.1 显示名称+发送方的邮箱地址 + 显示的昵称 +文字编码方式
            MailAddress from = new MailAddress(emailName, disPlayName, Encoding.UTF8);
            mailMessage.From = from;

            //2.2 配置的收件人信息
            mailMessage.To.Add(reclEmailName);

            //2.3 主题
            mailMessage.Subject = emailSubject;

            //2.4 内容
            mailMessage.Body = emailContent;

            //2.5 编码方式
            mailMessage.BodyEncoding = Encoding.UTF8;

            //第三步：配置SmtpClient对象
            SmtpClient smtpClient = new SmtpClient();
            // The login is the same as in SendEmail; only port, host and SSL come from
            // appSettings, falling back to 25 and the built-in host.
            smtpClient.Credentials = new NetworkCredential(emailName, emailPassword);
            //替换成对应的邮箱端口（appSettings 的 SmtpPort、SmtpHost 可改指别的服务器，如本机的 SMTP 替身）
            smtpClient.Port = UtilForParse.ToInt(UtilForAppConfig.GetAppSettingVal("SmtpPort", "25"), 25);
            //替换成对应的邮箱SMTP官方指向的服务器
            smtpClient.Host = UtilForAppConfig.GetAppSettingVal("SmtpHost", "smtp.163.com");
            //STARTTLS，除非 appSettings 的 SmtpEnableSsl 为 N(如本机不支持 STARTTLS 的 SMTP 替身)
            smtpClient.EnableSsl = UtilForAppConfig.CheckAppSettingBy("SmtpEnableSsl", true);

            //第四步：执行发送操作
            try
            {
                // Like SendEmail, this blocks until the send finishes and rethrows any failure.
                smtpClient.Send(mailMessage);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }




        //获取合并后的邮箱信息
        public string GetEmailContentBy(List<NoticeInfoDB> list)
        {
            // A null or empty list yields null, which SendEmail(content) treats as nothing to
            // send.
            if (list == null || list.Count == 0)
                return null;
            // Sorting by BuyTypeText puts notices of the same buy type next to each other in the
            // body. The parameter is reassigned to a new sorted list, so the caller's list keeps
            // its order.
            list = list.OrderBy(c => c.BuyTypeText).ToList();
            // Passing null as the NumberInfo makes MessageService leave out the title line, so the
            // body holds only one line per notice.
            string msg = MessageService.GetInstance().GetMessage(list, null);
            return msg;
        }

        /// <summary>
        /// Takes no arguments and does nothing.
        /// </summary>
        public void SendEmail()
        {
        }
        public void SendEmail(string emailContent)
        {
            // Null or empty content returns without sending, so no blank mail goes out when
            // GetEmailContentBy found nothing.
            if (string.IsNullOrEmpty(emailContent))
                return;
            SendEmail("主题名称", emailContent);
        }


        private bool IsAdminLicense()
        {
            return CommonStatic.licenseType.Equals("无校验");
        }
    }
}
