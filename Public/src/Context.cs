/*
 * Holds application-wide settings and login/session values on one lazily created shared instance,
 * which callers reach through GetInstance and fill through its settable properties. GetValue reads
 * one setting from an XML settings file whose elements sit directly under a Settings root, and
 * adds any missing element to that file.
 */
using System;
using System.Collections;
using System.Xml;

namespace Public
{
    public class Context
    {
        public string FrmTitle { get; set; }

        public string LoginOrgName { get; set; }
        public string _分隔字符 = "|";

        public string _退出密码 = "123456";

        #region 构造

        /// <summary>
        /// As a .NET standard numeric format string, "f6" means fixed-point with six decimals, so
        /// 1.5 formats as "1.500000"; it is static and so is shared without an instance.
        /// </summary>
        public static string 保留小数位 = "f6";

        private static Context context_obj = null;

        //不允许外部初始化
        private Context()
        {

        }

        //静态初始化对象
        public static Context GetInstance()
        {
            // The first call creates the instance and every later call returns that same object,
            // so values set by one caller are seen by all others.
            if (context_obj != null)
            {
                return context_obj;
            }
            else
            {
                context_obj = new Context();
                return context_obj;
            }
        }

        #endregion

        //密匙，加密编号，不允许更改
        public string PasswordKey
        {
            get
            {
                return "0";
            }
        }

        //Oracle使用
        public ushort Oracle密钥
        {
            get
            {
                return Convert.ToUInt16(18);
            }
        }

        //AutoUpdate用 更新网址

        public string UpdateURL { get; set; }

        //服务器列表
        public Hashtable hs { get; set; }

        //连接Oracle数据库
        public string OracleDataSource { get; set; }
        public string OracleUser { get; set; }
        public string OraclePassword { get; set; }

        public string ERP服务器IP地址 { get; set; }
        public string ERP数据库名称 { get; set; }
        public string ERP登录用户 { get; set; }
        public string ERP登录密码 { get; set; }
        public string 工作中心 { get; set; }
        public string 线体 { get; set; }
        public string 工序 { get; set; }
        public string 班次 { get; set; }
        public string 工序线体 { get; set; }
        public string 工作中心ID { get; set; }
        public string 线体ID { get; set; }
        public string 工序ID { get; set; }
        public string 班次ID { get; set; }
        public string 工序线体ID { get; set; }
        public string 事业部ID { get; set; }
        public string 事业部名称 { get; set; }
        public string 公司别 { get; set; }

        public Entity.ADMMA 登录用户 { get; set; }

        public Entity.SYS_USER LoginUser { get; set; }

        public string DEVOracleDataSource { get; set; }
        public string DEVOracleUser { get; set; }
        public string DEVOraclePassword { get; set; }

        /// <summary>
        /// 读XML文档
        /// </summary>
        /// <param name="filepath">XML路径</param>
        /// <param name="nodeName">元素名</param>
        /// <returns>读取结果</returns>
        public string GetValue(string filepath, string nodeName)
        {
            XmlDocument XmlDoc = new XmlDocument();
            // With no resolver set, external entities and DTD references in the settings file are
            // not fetched while loading.
            XmlDoc.XmlResolver = null;
            XmlDoc.Load(filepath);
            // nodeName is appended to an XPath, so it must be a plain element name; only direct
            // children of a root element named Settings can match.
            XmlNode xn = XmlDoc.SelectSingleNode("/Settings/" + nodeName);
            if (xn == null)
            {
                //创建一个节点并添加到根节点
                XmlElement root = XmlDoc.DocumentElement;
                XmlElement xe1 = XmlDoc.CreateElement(nodeName);
                xe1.InnerText = "";
                root.AppendChild(xe1);
                XmlDoc.Save(filepath);
                return "";
            }
            else
            {
                return xn.InnerText;
            }
        }

    }
}
