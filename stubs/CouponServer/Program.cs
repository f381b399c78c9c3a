// Stand-in for the coupon web service that SettingController calls (GET /api/UseCoupon.php?key=&coupon=&id=).
// It answers from coupons.json beside it (known API keys; coupons with the item code they grant, whether
// enabled, the dates they may be used between) and remembers, while it runs, which id used which coupon.
// Start: dotnet run --project stubs/CouponServer -- --urls http://127.0.0.1:PORT
using System.Text.Json;

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
WebApplication app = builder.Build();

JsonElement data = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "coupons.json"))).RootElement;
HashSet<string> used = new HashSet<string>();

app.MapGet("/api/UseCoupon.php", (HttpRequest request) =>
{
    string key = request.Query["key"], coupon = request.Query["coupon"], id = request.Query["id"];
    object answer = Answer(key, coupon, id);
    Console.WriteLine($"[coupon] key={key} coupon={coupon} id={id} -> {JsonSerializer.Serialize(answer)}");
    return Results.Json(answer);
});

app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("[coupon] ready"));
app.Run();

object Answer(string key, string coupon, string id)
{
    int error = string.IsNullOrEmpty(id) ? -102 : string.IsNullOrEmpty(coupon) ? -101 : string.IsNullOrEmpty(key) ? -100
        : !data.GetProperty("keys").EnumerateArray().Any(k => k.GetString() == key) ? -200 : 0;
    JsonElement entry = data.GetProperty("coupons").EnumerateArray().FirstOrDefault(c => c.GetProperty("coupon").GetString() == coupon);
    if (error == 0 && entry.ValueKind == JsonValueKind.Undefined) error = -201;
    else if (error == 0 && !entry.GetProperty("enabled").GetBoolean()) error = -301;
    else if (error == 0 && (DateTime.Today < entry.GetProperty("from").GetDateTime() || DateTime.Today > entry.GetProperty("to").GetDateTime())) error = -300;
    if (error != 0) return new { result = false, error_code = error };
    lock (used)
    {
        if (!used.Add(coupon + "/" + id)) return new { result = false, error_code = -302 };
    }
    return new { result = true, items = new[] { new { item_code = entry.GetProperty("item_code").GetString() } } };
}
