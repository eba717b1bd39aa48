/*
 * Exposes the Sklad repository that the Sklads handlers are injected with.
 */
namespace LorvaTec.Application.Interfaces
{
    public interface IUnitofWork
    {
        ISkladsRepository Sklads { get; }
    }
}
