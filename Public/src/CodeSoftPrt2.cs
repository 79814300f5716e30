/*
 * Prints CodeSoft label templates through the LabelManager2 COM automation, keeping one
 * application object in a field so that an opened template and its printer carry over between
 * calls. Each PrintLabel overload checks its inputs and reopens the template only when the active
 * document's printer name or full path differs from the request. It then writes each Hashtable
 * entry into the form variable of the same name, prints the requested copies and blanks those
 * variables again. The first overload reports problems in message boxes, and the second returns
 * them through msg without any UI. Quit closes whichever application instance is current.
 */
using System;
using System.Linq;

namespace Public
{
    /// <summary>
    /// 只支持C#调用，且使用CodeSoft商业版特有的“导出变量”功能【编写此代码】
    /// 使用前如果有可以，请先运行codesoft.exe再切换到此程序！
    /// </summary>
    public class CodeSoftPrt2
    {
        /// <summary>
        /// 关闭codesoft相关的所有文件，
        /// 关闭之前请调用此命令
        /// </summary>
        public void Quit()
        {
            // Any exception from Quit is swallowed, so calling it on an instance that is already
            // closed does not reach the caller.
            try
            {
                lbl.Quit();
            }
            catch (Exception) { }
            finally { }
        }

        /// <summary>
        /// A LabelManager2 instance starts with every CodeSoftPrt2 object, and PrintLabel replaces
        /// this field with a new instance whenever the cached template or printer stops matching.
        /// </summary>
        LabelManager2.ApplicationClass lbl = new LabelManager2.ApplicationClass();
        string _path_str = "";
        /// <summary>
        /// 打印标签--(速度会慢一点点)
        /// </summary>
        /// <param name="lblPath">完整的模版路径</param>
        /// <param name="hTable">格式 标签变量名，及其对应的值
        /// 此键与值一一对应</param>
        /// <param name="PrintQty">标签份数</param>
        /// <param name="_cboPrinters"></param>
        /// <returns></returns>
        public bool PrintLabel(string lblPath, System.Collections.Hashtable hTable, int PrintQty, string _cboPrinters)
        {

            // The checks run in order and stop at the first failure (empty path, then a null or
            // empty table, then an empty printer name), each returning false before any COM call
            // is made.
            if (String.IsNullOrEmpty(lblPath))
            {
                System.Windows.Forms.MessageBox.Show("模版路径为空或不存在", "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            else if (hTable == null || hTable.Count <= 0)
            {
                System.Windows.Forms.MessageBox.Show("没有可打印数据", "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            else if (String.IsNullOrEmpty(_cboPrinters))
            {
                System.Windows.Forms.MessageBox.Show("请选择指定的打印机", "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            // Exceptions from opening, switching, printing or the variable loops all end in the
            // outer catch, which shows the message and returns false.
            try
            {
                //打开标签的操作全是消耗资源和打印速度的操作
                //增加缓存判断标签--明显提高打印速度
                if (lbl.ActiveDocument == null ||
                    lbl.ActiveDocument.Printer.Name != _cboPrinters || //打印机切换的时候
                    lbl.ActiveDocument.FullName != lblPath)
                {
                    // Recycles the whole LabelManager2 instance when the cached document or its printer
                    // no longer matches: every document is closed first so Quit does not stop on unsaved
                    // changes, then a new application object is created and the template reopened.
                    // This is the slow path; while the same template and printer stay active it is
                    // skipped and the open document is reused.
                    lbl.Documents.CloseAll(true);
                    lbl.Quit();

                    lbl = new LabelManager2.ApplicationClass();
                    //open是是消耗资源和打印速度的操作
                    lbl.Documents.Open(lblPath);

                    //switch也是消耗资源和打印速度的操作
                    //切换到指定的打印机,此时已经设置了点击确定就直接切换到指定的打印机
                    if (lbl.ActiveDocument.Printer.SwitchTo(_cboPrinters, "", false))
                    {
                    }
                    else
                    {
                        // The newly opened template remains the active document after this early
                        // return.
                        System.Windows.Forms.MessageBox.Show("指定打印机:" + _cboPrinters + "失败！");
                        return false;
                    }
                }

                //3,写入导出变量值
                foreach (var key in hTable.Keys)
                {
                    // The cast sits outside the inner try, so a non-string key is reported by the
                    // outer catch without the template-variable text.
                    var _key = (string)key;
                    try
                    {
                        // A null value makes ToString throw here, and that exception is rethrown
                        // below like a missing variable.
                        Console.WriteLine(_key + ":" + hTable[_key].ToString());
                        // For example, the table {"SN":"A001"} sets the template's form variable
                        // SN to "A001" for the print that follows.
                        lbl.ActiveDocument.Variables.FormVariables.Item(_key).Value = hTable[_key].ToString();
                    }
                    catch (Exception ex)
                    {
                        // Throwing ends the loop before PrintDocument, so nothing prints, and any
                        // variables already set in this call keep their values.
                        throw new Exception("key:" + _key + "," + ex.Message + ",此错误通常都是模板没有此变量:" + _key + "造成！");
                    }
                }
                // PrintQty goes straight through as the copy count, with no range check here.
                lbl.ActiveDocument.PrintDocument(PrintQty);

                // Blanking each written variable matters because the next call may reuse this same
                // open document. Without it, a variable left out of the next table would print
                // this call's value.
                foreach (var key in hTable.Keys)
                {
                    var _key = (string)key;
                    try
                    {
                        lbl.ActiveDocument.Variables.FormVariables.Item(_key).Value = "";
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("key:" + _key + "," + ex.Message + ",此错误通常都是模板没有此变量:" + _key + "造成！");
                    }
                }

            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("错误:" + e.Message, "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 后续使用的方法可以使用此方法--没有弹出框--（速度会快一点点）
        /// 打印标签
        /// </summary>
        /// <param name="lblPath">完整的模版路径</param>
        /// <param name="hTable">格式 标签变量名，及其对应的值
        /// 此键与值一一对应</param>
        /// <param name="PrintQty">标签份数</param>
        /// <param name="_打印机名称"></param>
        /// <param name="msg">返回信息</param>
        /// <returns></returns>
        public bool PrintLabel(string lblPath, System.Collections.Hashtable hTable, int PrintQty, string _打印机名称,out string msg)
        {
            // msg starts empty, so a true return always comes with an empty msg.
            msg = "";
            // This overload does not check for an empty printer name, so such a name goes on to
            // the comparison and to SwitchTo.
            if (String.IsNullOrEmpty(lblPath))
            {
                msg = "模版路径为空或不存在";
                return false;
            }
            else if (hTable == null || hTable.Count <= 0)
            {
                msg = "没有可打印数据";
                return false;
            }
            try
            {
                //打开标签的操作全是消耗资源和打印速度的操作
                //增加缓存判断标签--明显提高打印速度
                if (lbl.ActiveDocument == null ||  //还没有初始化的时候
                    lbl.ActiveDocument.Printer.Name != _打印机名称 || //打印机切换的时候
                    lbl.ActiveDocument.FullName != lblPath )//标签模板切换的时候
                {
                    // The same recycle as in the first overload: close every document, quit,
                    // create a new instance and reopen the template.
                    lbl.Documents.CloseAll(true);
                    lbl.Quit();

                    lbl = new LabelManager2.ApplicationClass();
                    //open是是消耗资源和打印速度的操作
                    lbl.Documents.Open(lblPath);

                    //switch也是消耗资源和打印速度的操作
                    //切换到指定的打印机,此时已经设置了点击确定就直接切换到指定的打印机
                    if (lbl.ActiveDocument.Printer.SwitchTo(_打印机名称, "", false))
                    {
                    }
                    else
                    {
                        // The switch failure goes back in msg instead of a dialog, and the
                        // template stays open.
                        msg = "指定打印机:" + _打印机名称 + "失败！";
                        return false;
                    }
                }

                //3,写入导出变量值
                foreach (var key in hTable.Keys)
                {
                    var _key = (string)key;
                    try
                    {
                        Console.WriteLine(_key + ":" + hTable[_key].ToString());
                        lbl.ActiveDocument.Variables.FormVariables.Item(_key).Value = hTable[_key].ToString();
                    }
                    catch (Exception ex)
                    {
                        // A failed write returns at once with msg instead of throwing, so
                        // variables set earlier in this call keep their values and nothing prints.
                        msg = "key:" + _key + "," + ex.Message + ",此错误通常都是模板没有此变量:" + _key + "造成！";
                        return false;
                    }
                }
                lbl.ActiveDocument.PrintDocument(PrintQty);

                foreach (var key in hTable.Keys)
                {
                    var _key = (string)key;
                    try
                    {
                        lbl.ActiveDocument.Variables.FormVariables.Item(_key).Value = "";
                    }
                    catch (Exception ex)
                    {
                        // A failure while blanking happens after printing has already run, so a
                        // false result here does not mean no labels were printed.
                        msg = "key:" + _key + "," + ex.Message + ",此错误通常都是模板没有此变量:" + _key + "造成！";
                        return false;
                    }
                }

            }
            catch (Exception e)
            {
                // Only exceptions outside the inner try blocks reach here, such as the key cast or
                // errors from opening, switching or printing.
                msg = "错误:" + e.Message;
                return false;
            }
            return true;
        }
    }
}
