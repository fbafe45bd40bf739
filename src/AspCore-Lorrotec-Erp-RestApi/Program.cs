/*
 * Sets up controllers, a SQLite context from the LorrotecErp connection string, IUnitOfWork mapped
 * to that context, and cookie authentication.
 */
using Entities;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.EntityFrameworkCore;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();
builder.Services.AddDbContext<LorrotecErpContext>(o => o.UseSqlite(builder.Configuration.GetConnectionString("LorrotecErp")));
builder.Services.AddScoped<IUnitOfWork>(s => s.GetRequiredService<LorrotecErpContext>());
builder.Services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme).AddCookie();

var app = builder.Build();
// Builds the schema from the model if the database is missing, before the first request.
using (var scope = app.Services.CreateScope())
    scope.ServiceProvider.GetRequiredService<LorrotecErpContext>().Database.EnsureCreated();
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.Run();
