namespace GalviTor.Base.Model
{
    /// <summary>
    /// Licence data of one product.
    /// </summary>
    public interface ILicense
    {
        Software Software { get; }
    }
}
