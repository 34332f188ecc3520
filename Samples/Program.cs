var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllersWithViews();

var app = builder.Build();

app.UseStaticFiles();
app.UseRouting();

app.MapControllerRoute(
    name: "default",
    pattern: "{controller=Appearance}/{action=StandardAppearance}/{id?}");

app.Run();

/// <summary>
/// Declared so the tests' web host can find the program's entry point.
/// </summary>
public partial class Program
{
}
