/*
 * Gives an entity a readable and writable long Id key.
 */
namespace WelraVo.Data.Repositories.Interfaces
{
    public interface IEntityId
    {
        long Id { get; set; }
    }
}
