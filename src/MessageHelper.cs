/*
 * Wraps MessageBox.Show for WinForms dialogs in two forms. The first group shows the given text
 * under a fixed caption or a caption the caller supplies. The code-based overloads look up both
 * caption and text in an XML message file; Init stores its path in a static field, so Init must be
 * called before any of them. GetCaption and GetMessage load and scan that file on every call, so
 * each code-based dialog reads it twice. A code that is not found produces an empty caption and
 * text rather than an error.
 */
using System.Xml;
using System.Windows.Forms;

namespace RFIDApplication.Common.Helper
{
    public static class MessageHelper
    {
        /*** 包装MessageBox ***/
        /// <summary>
        /// 信息对话框
        /// </summary>
        /// <param name="message"></param>
        public static void MsgInfo(string message)
        {
            MessageBox.Show(message, "提示信息",
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// 错误对话框
        /// </summary>
        /// <param name="message"></param>
        public static void MsgError(string message)
        {
            MessageBox.Show(message, "错误信息",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 警告对话框
        /// </summary>
        /// <param name="message"></param>
        public static void Warning(string message)
        {
            MessageBox.Show(message, "警告",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 是否对话框
        /// </summary>
        /// <param name="strMessage"></param>
        /// <returns></returns>
        public static DialogResult Question(string strMessage)
        {
            // Returns Yes or No. MessageAsk uses OK/Cancel instead, so callers of that method must
            // compare against DialogResult.OK.
            return MessageBox.Show(strMessage, "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }


        /*** 消息类SystemMessage ***/
        private static string _messageFilePath;		// 消息文件路径

        /// <summary>
        /// 消息类初始化
        /// </summary>
        /// <param name="messageFilePath"></param>
        public static void Init(string messageFilePath)
        {
            _messageFilePath = messageFilePath;
        }

        /// <summary>
        /// 信息对话框
        /// </summary>
        /// <param name="message"></param>
        public static void MessageInfo(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }


        /// <summary>
        /// 信息对话框
        /// </summary>
        /// <param name="message"></param>
        public static DialogResult Info(string message)
        {
            return MessageBox.Show(message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// 错误对话框
        /// </summary>
        /// <param name="message"></param>
        public static void MessageError(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 警告对话框
        /// </summary>
        /// <param name="message"></param>
        public static void MessageWarnning(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 是否对话框
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static DialogResult MessageAsk(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }
        /// <summary>
        /// 信息对话框
        /// </summary>
        /// <param name="code"></param>
        public static void MessageInfo(string code)
        {
            // Because the file is reloaded for every lookup, edits to the message file show up on
            // the next dialog without restarting.
            MessageBox.Show(GetMessage(code), GetCaption(code), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// 错误对话框
        /// </summary>
        /// <param name="code"></param>
        public static void MessageError(string code)
        {
            MessageBox.Show(GetMessage(code), GetCaption(code), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 警告对话框
        /// </summary>
        /// <param name="code"></param>
        public static void MessageWarnning(string code)
        {
            MessageBox.Show(GetMessage(code), GetCaption(code), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 是否对话框
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static DialogResult MessageAsk(string code)
        {
            return MessageBox.Show(GetMessage(code), GetCaption(code), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// 根据消息编码取得消息的标题
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private static string GetCaption(string code)
        {
            XmlDocument docu = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // during Load.
            docu.XmlResolver = null;
            docu.Load(_messageFilePath);
            XmlNode node = docu.DocumentElement;
            // Only the first child of the root whose trimmed, lowercased name is "message" is
            // searched; any later such element is ignored. Comment and text nodes have names such
            // as #comment, so they never match and are passed over.
            node = node.FirstChild; //错误消息节点
            while (node != null)
            {
                if (node.Name.Trim().ToLower().Equals("message"))
                {
                    node = node.FirstChild; // ERR1002
                    while (node != null)
                    {
                        // Element names are matched against the code case-insensitively, and the
                        // first match wins. For example, code "err1002" finds an element named
                        // ERR1002.
                        if (node.Name.Trim().ToLower().Equals(code.ToLower()))
                        {
                            // Each code element must carry a caption attribute. If it does not,
                            // the indexer yields null and reading Value throws.
                            return node.Attributes["caption"].Value.Trim().ToString();
                        }
                        node = node.NextSibling;
                    }
                    // Reaching here means the message section exists but has no element for this
                    // code. The result is an empty string, the same as when the section itself is
                    // missing.
                    return "";
                }
                node = node.NextSibling;
            }
            return "";
        }
        /// <summary>
        /// 根据消息编码取得消息的内容
        /// </summary>
        /// <param name="code"></param>
        /// <returns>消息的内容</returns>
        private static string GetMessage(string code)
        {
            // Same traversal as GetCaption, but reading the message attribute. The two methods
            // must stay in step so that caption and text come from the same element.
            XmlDocument docu = new XmlDocument();
            docu.XmlResolver = null;
            docu.Load(_messageFilePath);
            XmlNode node = docu.DocumentElement;
            node = node.FirstChild;			// 错误消息节点
            while (node != null)
            {
                if (node.Name.Trim().ToLower().Equals("message"))
                {
                    node = node.FirstChild; // ERR1002
                    while (node != null)
                    {
                        if (node.Name.Trim().ToLower().Equals(code.ToLower()))
                        {
                            return node.Attributes["message"].Value.Trim().ToString();
                        }
                        node = node.NextSibling;
                    }
                    return "";
                }
                node = node.NextSibling;
            }
            return "";
        }
    }
}
