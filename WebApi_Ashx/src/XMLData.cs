using System.Collections.Generic;
using System.Xml;

namespace WebApi_Ashx
{
    /// <summary>
    /// 微信推送的 XML 消息：根节点下各子节点 名称 -> 文本
    /// </summary>
    public class XMLData
    {
        private Dictionary<string, string> dic = new Dictionary<string, string>();

        /// <summary>
        /// 子节点文本，例如 xmldata["FromUserName"]
        /// </summary>
        public string this[string name]
        {
            get { return dic[name]; }
        }

        /// <summary>
        /// 读取 xml 串中 root 节点的子节点
        /// </summary>
        public static XMLData ReadXml(string xml, string root)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XMLData data = new XMLData();
            XmlNode rootNode = doc.SelectSingleNode(root);
            foreach (XmlNode node in rootNode.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                    data.dic[node.Name] = node.InnerText;
            }
            return data;
        }
    }
}
