/*
 * Builds the interactive Blazor Server host, with cookie sign-in from AddSignInStandIn and one
 * AppState per circuit.
 */
using DigitalPollingStation_RO_Frontend;
using DigitalPollingStation_RO_Frontend.State;
using DigitalPollingStation_RO_Frontend.Stubs;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddRazorComponents()
    .AddInteractiveServerComponents();
builder.Services.AddCascadingAuthenticationState();
builder.Services.AddSignInStandIn();
builder.Services.AddAuthorization();
builder.Services.AddLocalization();
builder.Services.AddScoped<AppState>();

var app = builder.Build();

// Authentication runs first, so each request carries its user when authorization is checked.
app.UseAuthentication();
app.UseAuthorization();
app.UseAntiforgery();

app.MapStaticAssets();
app.MapSignInStandIn();
app.MapRazorComponents<App>()
    .AddInteractiveServerRenderMode();

app.Run();
