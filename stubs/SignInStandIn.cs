// A stand-in for the organisation's sign-in service, which cannot be reached from here. It is a
// plain cookie sign-in: GET /signin shows a form for a name and an email, and POST /signin signs
// that person in with no password and no check against any directory. Not for production use.
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;

namespace DigitalPollingStation_RO_Frontend.Stubs
{
    public static class SignInStandIn
    {
        private const string SignInForm = """
            <!DOCTYPE html>
            <html lang="en">
            <head><meta charset="utf-8"><title>Sign in</title><link rel="stylesheet" href="lib/bootstrap/css/bootstrap.min.css"></head>
            <body class="container py-5">
              <h1 class="h3 mb-3">Sign in</h1>
              <form method="post" class="col-md-4">
                <div class="mb-3"><label for="name" class="form-label">Name</label><input id="name" name="name" class="form-control" required></div>
                <div class="mb-3"><label for="email" class="form-label">Email</label><input id="email" name="email" type="email" class="form-control" required></div>
                <button type="submit" class="btn btn-primary">Sign in</button>
              </form>
            </body>
            </html>
            """;

        /// <summary>
        /// Cookie authentication that sends a visitor to /signin whenever a page needs a user.
        /// </summary>
        public static IServiceCollection AddSignInStandIn(this IServiceCollection services)
        {
            services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme)
                .AddCookie(options => options.LoginPath = "/signin");
            return services;
        }

        /// <summary>
        /// The form posts back to its own address, so the ReturnUrl in the query string is kept.
        /// </summary>
        public static IEndpointRouteBuilder MapSignInStandIn(this IEndpointRouteBuilder endpoints)
        {
            endpoints.MapGet("/signin", () => Results.Content(SignInForm, "text/html"));
            endpoints.MapPost("/signin", async (HttpContext context) =>
            {
                var form = await context.Request.ReadFormAsync();
                var identity = new ClaimsIdentity(new[]
                {
                    new Claim(ClaimTypes.Name, form["name"].ToString()),
                    new Claim(ClaimTypes.Email, form["email"].ToString()),
                }, CookieAuthenticationDefaults.AuthenticationScheme);
                await context.SignInAsync(new ClaimsPrincipal(identity));
                string? returnUrl = context.Request.Query["ReturnUrl"];
                return Results.LocalRedirect(string.IsNullOrEmpty(returnUrl) ? "/" : returnUrl);
            });
            return endpoints;
        }
    }
}
