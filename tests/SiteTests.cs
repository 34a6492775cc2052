using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace hotel_managment_system.Tests
{
    public class SiteTests
    {
        static readonly Uri Site = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/");

        [Fact]
        public async Task HomePageOpens()
        {
            using var client = new HttpClient { BaseAddress = Site };
            var page = await client.GetAsync("/");
            Assert.True(page.IsSuccessStatusCode);
            Assert.Contains("<h1>", await page.Content.ReadAsStringAsync());
        }
    }
}
