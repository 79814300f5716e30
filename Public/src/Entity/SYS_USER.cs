namespace Entity
{
    /// <summary>
    /// 登录用户（Context.LoginUser）
    /// </summary>
    public class SYS_USER
    {
    }
}
