/*
 * Holds in user the system user name the program runs under.
 */
using System;

namespace Public
{
    /// <summary>
    /// 当前用户：本程序没有登录，取运行程序的系统用户名
    /// </summary>
    public class Class1
    {
        public string user = Environment.UserName;
    }
}
