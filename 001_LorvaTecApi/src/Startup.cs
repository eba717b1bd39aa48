/*
 * Registers application and infrastructure services, controllers and an OpenAPI document, then
 * builds the request pipeline: the developer error page in development, OpenAPI and Swagger UI,
 * HTTPS redirection, routing, authorization and controller endpoints.
 */
using LorvaTec.Application;
using LorvaTec.Infrastructure;

namespace LorvaTec.Api;
public class Startup {
    public Startup(IConfiguration configuration) {
        Configuration = configuration;
    }
    public IConfiguration Configuration { get; }

    public void ConfigureServices(IServiceCollection services) {
        // SkladRepository reads the skladsetting ids with code page 1250.
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        services.AddApplication();
        services.AddInfrastructure(Configuration);

        services.AddControllers();
        services.AddOpenApiDocument(config => {
			config.Title = "LorvaTec API ";
		});
    }
    public void Configure(IApplicationBuilder app, IWebHostEnvironment env) {
        if (env.IsDevelopment()) {
            app.UseDeveloperExceptionPage();
        }

        app.UseOpenApi();
        app.UseSwaggerUi();

        app.UseHttpsRedirection();

        app.UseRouting();

        // UseAuthorization must sit between UseRouting and UseEndpoints so it can see the selected
        // endpoint.
        app.UseAuthorization();

        app.UseEndpoints(endpoints => {
            endpoints.MapControllers();
        });
    }
}
