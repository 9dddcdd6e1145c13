/*
 * Starts the real application in memory through WebApplicationFactory and walks one client through
 * the whole sign-in flow: anonymous landing page, redirect away from a protected page, a form post
 * to sign in, and then the signed-in dashboard. The class fixture shares one factory, and so one
 * running host, across the tests in this class.
 */
using System.Net;
using Microsoft.AspNetCore.Mvc.Testing;

namespace DigitalPollingStation_RO_Frontend.Tests
{
    /// <summary>
    /// Runs the program's own start, with the sign-in stand-in in place of the organisation's
    /// sign-in service.
    /// </summary>
    public class ProgramTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private readonly WebApplicationFactory<Program> _factory;

        public ProgramTests(WebApplicationFactory<Program> factory)
        {
            _factory = factory;
        }

        [Fact]
        public async Task VisitorSeesLandingPageAndIsSentToSignInUntilSignedIn()
        {
            // Auto-redirect is off so the test can read each redirect and its Location header
            // itself. The client keeps cookies between calls by default, which is how the sign-in
            // carries over to the later requests.
            var client = _factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

            var landing = await client.GetStringAsync("/");
            Assert.Contains("href=\"signin\"", landing);
            Assert.DoesNotContain("User Management", landing);

            var denied = await client.GetAsync("/UserManagement");
            Assert.Equal(HttpStatusCode.Redirect, denied.StatusCode);
            Assert.StartsWith("/signin", denied.Headers.Location!.PathAndQuery);

            // The post goes to the exact Location from the redirect, query string included. The
            // next assertion expects that post to lead back to /UserManagement rather than to the
            // root.
            var signIn = await client.PostAsync(denied.Headers.Location, new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["name"] = "Ada Lovelace",
                ["email"] = "ada@council.example",
            }));
            Assert.Equal(HttpStatusCode.Redirect, signIn.StatusCode);
            Assert.Equal("/UserManagement", signIn.Headers.Location!.OriginalString);

            var dashboard = await client.GetStringAsync("/");
            Assert.Contains("Ada Lovelace", dashboard);
            Assert.Contains("href=\"/UserManagement\"", dashboard);
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/UserManagement")).StatusCode);
        }
    }
}
