namespace GalviTor.Base.Model
{
    /// <summary>
    /// Products that carry a licence. The licence file is named after the member: WelraVo.lic.
    /// </summary>
    public enum Software
    {
        WelraVo,
    }
}
