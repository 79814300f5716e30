/*
 * Prints labels by driving a label-design application through COM automation, in two separate
 * ways. LabelPrint creates the application from a class ID, hides it and takes its active document
 * on first need. It then opens a template, copies Hashtable values into label fields with matching
 * names and prints on request; Dispose quits the application. CodeSoftPrt starts the application
 * through the LabelManager2 interop classes and sets a template's form variables key by key. Every
 * path through its PrintLabel, including validation failures, quits that application.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using LabelManager2;

namespace Public
{
    /// <summary>标签打印类</summary>
    /// <remarks>CodeSoft的一个c#驱动，用来从程序内部进行打印功能。</remarks>
    public class LabelPrint
    {
        /// <summary>
        /// Default class ID for the parameterless constructor; the other constructor replaces it.
        /// </summary>
        private string _guid = "{3804AEA2-F63B-11D2-870E-00105A2A2169}";
        private LabelView.ILabelApplication labelApp = null;
        private LabelView.ILabelDocument labelDocument = null;
        public LabelPrint()
        {
            // CreateLabelApplication returns null when the class ID is not registered, and the
            // Visible assignment then throws a NullReferenceException.
            this.labelApp = this.CreateLabelApplication(_guid);
            this.labelApp.Visible = false;
        }
        public LabelPrint(string _guid)
        {
            this._guid = _guid;
            this.labelApp = this.CreateLabelApplication(_guid);
            this.labelApp.Visible = false;
        }
        /// <summary>
        /// 获取模板路径(调用LabelApplication的方法）
        /// </summary>
        /// <returns></returns>
        public string GetLabelPath()
        {
            // The document is fetched lazily and cached, so GetLabelPath, PrintLabel and Print
            // share one document.
            if (null == labelDocument)
            {
                labelDocument = GetLabelDocument();
            } 
            string labelPath = labelDocument.BrowseLabel();
            return labelPath;
        }
        /// <summary>
        /// Only the application is quit here; the cached document reference is left as it is.
        /// </summary>
        public void Dispose()
        {
            if (null != labelApp)
            {
                labelApp.Quit();
            }
        }
        /// <summary>
        /// CodeSoft方法打印标签 
        /// </summary>
        /// <param name="lblPath">标签模板地址</param>
        /// <param name="hTable">模板输入数据（键为模板上的字段名）</param>
        /// <param name="PrintQty">打印数量</param>
        /// <param name="bPreview">是否显示标签预览</param>
        /// <param name="bPrint">是否直接打印</param>
        /// <returns>true:打印成功，false:打印有问题</returns>
        public bool PrintLabel(string lblPath,Hashtable hTable, int PrintQty,bool bPreview,bool bPrint)
        {

            if (string.IsNullOrEmpty(lblPath))
            {
                MessageBox.Show("模版路径为空或不存在", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (hTable == null || hTable.Count <= 0)
            {
                MessageBox.Show("没有可打印数据", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (null == labelDocument)
            {
                labelDocument = GetLabelDocument();
            }
            

            // Each call opens the given template into the shared document before its fields are
            // read.
            labelDocument.Open(lblPath,true);
            // The as-cast yields null rather than throwing, which leads to the message box below.
            LabelView.ILabelFields fs = labelDocument.LabelFields as LabelView.ILabelFields;
            if (fs == null)
            {
                MessageBox.Show("模版上没有可打印字段", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Fields whose names are not keys in the table are skipped. Matching fields get the
            // table's value and are written to the console.
            for (int i = 0; i < fs.Count; i++)
            {
                LabelView.ILabelField item = fs.Item(i) as LabelView.ILabelField;
                // A field whose name is not a key in the table keeps its template value. A key
                // with no matching field is ignored.
                if(hTable.Contains(item.Name)== false)
                {
                    continue;
                }
                // Convert.ToString turns a null table value into an empty string.
                item.Value = Convert.ToString(hTable[item.Name]);

                System.Console.WriteLine("item.DataSource:" + item.DataSource+" item.Name:" + item.Name+" : " + item.Value);
            }
            // With bPrint false the fields are filled, nothing is printed and false is returned.
            // Print can be called afterwards, as Test does.
            if (bPrint == true)
            {
               return this.Print(PrintQty);
            }
            return false;
        }
        /// <summary>
        /// 测试例子
        /// </summary>
        public void Test()
        {
            // Works on a fresh instance with its own application, not on this one.
            LabelPrint lp = new LabelPrint();
            string path = lp.GetLabelPath();
            Hashtable hTable = new Hashtable();
            hTable.Add("barcodeTxt", "123456789aaa");
            hTable.Add("mItemTxt", "123456789");
            hTable.Add("mItemNameTxt", "PCB板");
            hTable.Add("mItemModeTxt", "规格1");
            hTable.Add("TH006", "TH006");
            hTable.Add("Barcode_TH006", "TH0060001");
            hTable.Add("TEXT6", "库位1");
            hTable.Add("TH008", "批号0001");
            hTable.Add("TH009", "TH009");
            // Fills the fields without printing; the next line prints one copy.
            lp.PrintLabel(path, hTable, 1, true, false);
            lp.Print(1);
            lp.Dispose();
        }
        /// <summary>
        /// labelDocument must already be set, through GetLabelPath or a PrintLabel call that passed
        /// validation, or this call throws.
        /// </summary>
        public bool Print(int PrintQty)
        {
            return labelDocument.PrintLabel(PrintQty, null, null, null, null, null, null);

        }
        #region 内部方法

        private LabelView.ILabelDocument GetLabelDocument()
        {
            LabelView.ILabelDocument doc = labelApp.ActiveDocument() as LabelView.ILabelDocument;
            // Assigns the field as well as returning it, so the callers' own assignment only
            // repeats the same value.
            return labelDocument =doc;
        }
        private LabelView.ILabelApplication CreateLabelApplication(string _guid)
        {
            return this.GetActiveXObject(_guid) as LabelView.ILabelApplication;
        }
        /// <summary>
        /// 根据Guid返回LabelApplication对象
        /// </summary>
        /// <param name="_guid">类标识符</param>
        /// <returns>成功返回object，失败返回null</returns>
        private object GetActiveXObject(string _guid)
        {
            // A string that is not in GUID format throws a FormatException here rather than
            // returning null.
            Guid myGuid = new Guid(_guid);
            // Returns null when no COM class is registered under this ID.
            Type myType = Type.GetTypeFromCLSID(myGuid);
            if (myType == null)
            {
                return null;
            }
            object obj = Activator.CreateInstance(myType);
            return obj;
        }

        #endregion

    }

    public class CodeSoftPrt
    {
        private LabelManager2.ApplicationClass lbl = null;
        private LabelManager2.Document doc = null;

        public CodeSoftPrt()
        {
            // Both fields start as null, so this branch runs on every construction.
            if (lbl == null)
            {
                doc = null;
                lbl = new ApplicationClass();
            }
        }

        public bool PrintLabel(string lblPath,Hashtable hTable,int PrintQty)
        {
            if (string.IsNullOrEmpty(lblPath))
            {
                MessageBox.Show("模版路径为空或不存在", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Validation failures also quit the application, so this instance cannot print
                // again afterwards.
                lbl.Quit();
                return false;
            }
            else if (hTable == null || hTable.Count <= 0)
            {
                MessageBox.Show("没有可打印数据", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                lbl.Quit();
                return false;
            }

            try
            {
                lbl.Documents.Open(lblPath, false);
                doc = lbl.ActiveDocument;

                // Every key must name a form variable in the template. The first key without one
                // stops the loop, and nothing is printed.
                foreach (string key in hTable.Keys)
                {
                    try
                    {
                        // A null table value throws on ToString and is wrapped by the catch below
                        // like a missing variable.
                        System.Console.WriteLine(key + ":" + hTable[key].ToString());
                        doc.Variables.FormVariables.Item(key).Value = hTable[key].ToString();
                    }
                    catch (Exception er)
                    {
                        // Rethrown with the key in the message so that the outer catch's message
                        // box names the variable that failed.
                        throw new Exception("key:" + key + "," + er.Message+",此错误通常都是模板没有此变量:"+key+"造成！");
                    }
                }
                doc.PrintDocument(PrintQty);
            }
            catch (Exception er)
            {
                MessageBox.Show("错误:"+er.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The finally block still runs after this return.
                return false;
            }
            finally
            {
                // Runs on success and on failure, so the application is closed even when the
                // template, a variable or the print step throws.
                lbl.Quit();
            }
            // Reached only when opening, every variable assignment and printing completed without
            // an exception.
            return true;
        }

    }
}
