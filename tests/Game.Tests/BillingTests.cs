using Allanex.Service;
using UnityEngine.StandIn;
using Xunit;

// IAPSystem on the billing stand-in: every purchase fails as unpaid unless the test itself marks it paid.
public class BillingTests
{
    [Fact]
    public void APurchaseFailsAsUnpaidUnlessMarkedPaid()
    {
        if (OwnProcess.Started()) return;
        GameStart.App();
        var iap = new IAPSystem();
        // The callback is left empty; only IsConnected is checked.
        iap.Initialize(id => { });
        iap.Connect();
        Engine.RunFrames(2);
        Assert.True(iap.IsConnected);

        bool? result = null;
        iap.BuyProduct("com.wbw.candy.price2000", ok => result = ok);
        Engine.RunFrames(2);
        // False, not null: the callback ran and reported the unpaid purchase.
        Assert.False(result);

        result = null;
        // Marked paid before the second try, so the same product now succeeds.
        Billing.MarkPaid("com.wbw.candy.price2000");
        iap.BuyProduct("com.wbw.candy.price2000", ok => result = ok);
        Engine.RunFrames(2);
        Assert.True(result);
    }
}
