namespace God
{
    /// <summary>
    /// 商城
    /// </summary>
    public enum MallType
    {
        JD,//京东
        SN,//苏宁
    }
}
