/*
 * Integration tests that run the whole app in memory, each against its own SQLite file. Every test
 * instance gets a fresh database and a client signed in by cookie. The tests then call the invoice
 * and menu item endpoints over HTTP, seeding data either through the context or through the Create
 * endpoint.
 */
using System.Net;
using System.Text.Json.Nodes;
using Entities;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace AspCore_Lorrotec_Erp_RestApi.Tests
{
    public class ApiTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test has its own file. The first
        /// item created in a test therefore gets Id 1.
        /// </summary>
        private readonly string DbPath = Path.GetTempFileName();
        private readonly WebApplicationFactory<Program> Factory;
        private readonly HttpClient Client;

        public ApiTests()
        {
            // Overrides the connection string that Program.cs reads, which points the app at the
            // temporary file.
            Factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b => b.UseSetting("ConnectionStrings:LorrotecErp", "Data Source=" + DbPath));
            Client = Factory.CreateClient();
            // The client keeps the auth cookie from this sign-in, so later requests count as
            // signed in.
            Client.PostAsync("Account/Login?userName=ana", null).Result.EnsureSuccessStatusCode();
        }

        public void Dispose()
        {
            Factory.Dispose();
            File.Delete(DbPath);
        }

        private async Task<JsonArray> Get(string url) => JsonNode.Parse(await Client.GetStringAsync(url)).AsArray();

        private Task<HttpResponseMessage> Post(string url, string form) => Client.PostAsync(url, new StringContent(form, null, "application/x-www-form-urlencoded"));

        [Fact]
        public async Task GetPurchaseInvoiceListsInvoicesInRangeWithTheirInMovements()
        {
            using var scope = Factory.Services.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<LorrotecErpContext>();
            var vendor = new Vendor { Name = "Acme" };
            var invoice = new PurchaseInvoice { Name = "INV-1", Vendor = vendor, FakeDate = new DateTime(2026, 3, 1) };
            db.AddRange(invoice, new PurchaseInvoice { Name = "INV-2", Vendor = vendor, FakeDate = new DateTime(2025, 3, 1) });
            // Saved first so invoice.Id is filled in before it is copied into the movements' plain
            // PurchaseInvoiceId.
            db.SaveChanges();
            foreach (var type in new[] { "In", "Out" })
                db.Add(new InventoryMovement { PurchaseInvoiceId = invoice.Id, TypeMove = type, Items = new Item { Name = "Flour" }, InventoryItem = new Inventory { Name = "Main" } });
            db.SaveChanges();
            // The 2026 range takes INV-1 (2026-03-01) and leaves out INV-2 (2025-03-01). The name
            // is expected as vendor name, " - ", then invoice name.
            var found = Assert.Single(await Get("PurchaseInvoice/GetPurchaseInvoice?DateFrom=2026-01-01&DateTo=2026-12-31"));
            Assert.Equal("Acme - INV-1", (string)found["name"]);
            // Two movements were seeded, but only the "In" one is expected back.
            var move = Assert.Single(found["inventoryMovements"].AsArray());
            Assert.Equal(("Flour", "Main"), ((string)move["name"], (string)move["inventoryName"]));
        }

        [Fact]
        public async Task GetMenuItemListsEveryItemForASignedInUserOnly()
        {
            await Post("MenuItem/Create", "Name=Tea&IsPrime=true&Status=1");
            var item = Assert.Single(await Get("MenuItem/GetMenuItem"));
            Assert.Equal(("Tea", true, 1), ((string)item["name"], (bool)item["isPrime"], (int)item["status"]));
            // This client has no cookie, and redirects are not followed, so the challenge shows up
            // as a 302 and not as the followed page.
            var anonymous = Factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
            Assert.Equal(HttpStatusCode.Redirect, (await anonymous.GetAsync("MenuItem/GetMenuItem")).StatusCode);
        }

        [Fact]
        public async Task GetActiveMenuItemListsStatusZeroAsValueLabel()
        {
            await Post("MenuItem/Create", "Name=Tea&Status=0");
            await Post("MenuItem/Create", "Name=Old&Status=1");
            // Only the Status 0 item is expected, and its name fills both value and label.
            var option = Assert.Single(await Get("MenuItem/GetActiveMenuItem"));
            Assert.Equal(("Tea", "Tea"), ((string)option["value"], (string)option["label"]));
        }

        [Fact]
        public async Task CreateStoresTheItemAndRefusesAFormThatDoesNotBind()
        {
            var created = await Post("MenuItem/Create", "Name=Tea&Status=0");
            Assert.Equal("Tea", (string)JsonNode.Parse(await created.Content.ReadAsStringAsync())["name"]);
            // "abc" cannot bind to the int Status; the test expects 404 for such a form.
            Assert.Equal(HttpStatusCode.NotFound, (await Post("MenuItem/Create", "Name=Bad&Status=abc")).StatusCode);
        }

        [Fact]
        public async Task EditChangesNameAndDescriptionOfAKnownItemOnly()
        {
            await Post("MenuItem/Create", "Name=Tea&Description=Hot&Status=0");
            // Id 1 is the item created just above, because this test's database is fresh.
            await Post("MenuItem/Edit", "Id=1&Name=Green&Description=Warm");
            Assert.Equal(HttpStatusCode.NotFound, (await Post("MenuItem/Edit", "Id=99&Name=X")).StatusCode);
            var item = Assert.Single(await Get("MenuItem/GetMenuItem"));
            Assert.Equal(("Green", "Warm"), ((string)item["name"], (string)item["description"]));
        }
    }
}
