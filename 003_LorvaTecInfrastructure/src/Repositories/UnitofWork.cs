using LorvaTec.Application.Interfaces;

namespace LorvaTec.Infrastructure.Repositories
{
    /// <summary>
    /// Hands the Sklads handlers the stock repository that DependencyInjection registered.
    /// </summary>
    public class UnitofWork : IUnitofWork
    {
        public UnitofWork(ISkladsRepository sklads) => Sklads = sklads;

        public ISkladsRepository Sklads { get; }
    }
}
