/*
 * Wires up and runs the ASP.NET Core site: a SQLite DemonstrInValEntities from the connection
 * string of that name, a scoped NorthwindService, and two endpoints under the path that
 * HttpDomainClient appends its query and submit names to.
 */
namespace ValidationSystem.Web
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Http;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;

    /// <summary>
    /// The web site: serves NorthwindService at the address that NorthwindContext names.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Builds the site; the database is created with its rows if missing.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Services.AddDbContext<DemonstrInValEntities>(options => options.UseSqlite(builder.Configuration.GetConnectionString("DemonstrInValEntities")));
            builder.Services.AddScoped<NorthwindService>();
            WebApplication app = builder.Build();
            using (IServiceScope scope = app.Services.CreateScope())
            {
                // The context is registered scoped, so it is resolved from a scope made only for
                // this step and disposed with it.
                scope.ServiceProvider.GetRequiredService<DemonstrInValEntities>().Database.EnsureCreated();
            }

            const string Service = "/DataService.axd/ValidationSystem-Web-NorthwindService/";
            // DomainContext.Load picks the entity list by the type name and reads the rows from
            // entities.
            app.MapGet(Service + "GetProducts", (NorthwindService service) => new { type = nameof(Products), entities = service.GetProducts().ToList() });
            app.MapPost(Service + "SubmitChanges", (NorthwindService service, List<ChangeSetEntry> changeSet) =>
            {
                try
                {
                    service.Submit(changeSet);
                    // After SaveChanges the same entity objects carry any keys the database
                    // generated, and the client copies these back into its own entities.
                    return Results.Ok(changeSet.Select(entry => entry.Entity));
                }
                catch (ValidationException exception)
                {
                    // Only ValidationException becomes a 400, carrying the first broken rule's
                    // message; other failures are not caught here.
                    return Results.Text(exception.Message, statusCode: 400);
                }
            });
            return app;
        }
    }
}
