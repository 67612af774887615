/*
 * Exposes a settable Model of reference type T for a class that wraps it.
 */
namespace WelraVo.Data.Wrapper
{
    public interface IWrapper<T> where T : class
    {
        T Model { get; set; }
    }
}
