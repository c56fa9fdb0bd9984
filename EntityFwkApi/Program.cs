/*
 * Configures the MVC app, gives every context the NorthwindOriginal connection string, creates the
 * database with its seed rows when it is missing, and routes requests to the product controller by
 * default.
 */
using EntityFwkApi.Context;
using EntityFwkApi.Helpers;
using Microsoft.AspNetCore.Mvc.ViewFeatures.Infrastructure;
using Microsoft.EntityFrameworkCore;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllersWithViews();
// The product controller leaves a Message object in TempData, which the default serializer refuses.
builder.Services.AddSingleton<TempDataSerializer, NewtonsoftTempDataSerializer>();

var app = builder.Build();

// Must come before the context is made, since CreateContext reads this property.
UnitOfWorkBuilder.ConnectionString = app.Configuration.GetConnectionString("NorthwindOriginal");
using (var context = UnitOfWorkBuilder.CreateContext(QueryTrackingBehavior.TrackAll))
    context.Database.EnsureCreated();

app.UseStaticFiles();
app.UseRouting();
app.MapControllerRoute("default", "{controller=Product}/{action=Index}/{id?}");

app.Run();
