namespace Entity
{
    /// <summary>
    /// 登录用户（Context.登录用户）
    /// </summary>
    public class ADMMA
    {
    }
}
