/*
 * Registers the infrastructure repositories against their application interfaces, each as
 * transient, so every resolution builds a new instance. The ISkladsRepository implementation is
 * picked from configuration: SkladRepositoryThirdParty when a ThirdPart section has Enabled set to
 * true, otherwise SkladRepository.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Infrastructure.Repositories;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace LorvaTec.Infrastructure
{
    public static class DependencyInjection
    {
        public static IServiceCollection AddInfrastructure(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddTransient<ICustomer, CustomerRepository>();
            services.AddTransient<IInvetory, InventoryRepository>();
            services.AddTransient<IProofReading, ProofReadingRepository>();
            services.AddTransient<IShoppingList, ShoppingListRepository>();
            services.AddTransient<ILicenceId, LicenceRepository>();
            services.AddTransient<IUser, UserRepository>();
            services.AddTransient<IUnitofWork, UnitofWork>();
            var section = configuration?.GetSection("ThirdPart");
            // A missing Enabled value converts to false and falls through to SkladRepository,
            // while text other than true or false (in any case) makes Convert.ToBoolean throw
            // FormatException.
            if (section != null && System.Convert.ToBoolean(section["Enabled"]))
            {
                services.AddTransient<ISkladsRepository, SkladRepositoryThirdParty>();
                return services;
            }
            services.AddTransient<ISkladsRepository, SkladRepository>();
            return services;
        }
    }
}
