/*
 * Checks that CouponData.valueOf reads a successful answer with its item list and a failed answer
 * with its numeric error code.
 */
using Xunit;

public class CouponDataTests
{
    [Fact]
    public void ReadsSuccessAndFailureAnswers()
    {
        CouponData ok = CouponData.valueOf("{\"result\":true,\"items\":[{\"item_code\":\"Coupon3\"},{\"item_code\":\"Coupon1\"}]}");
        Assert.True(ok.result);
        Assert.Equal("Coupon3", ok.items[0].item_code);

        CouponData fail = CouponData.valueOf("{\"result\":false,\"error_code\":-302}");
        Assert.False(fail.result);
        Assert.Equal(-302, fail.error_code);
    }
}
